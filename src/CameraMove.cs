/*
 * Makes the camera trail target every frame, keeping its own z and holding x within minX to maxX.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public float smoothSpeed = 0.1f;

    [SerializeField]
    private float minX = 0;

    [SerializeField]
    private float maxX = 49f;

    void LateUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        desiredPosition.x = Mathf.Clamp(desiredPosition.x, minX, maxX);

        // At 0.1 the camera closes a tenth of the remaining gap each frame, so it slows as it
        // nears the goal.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        transform.position = new Vector3(smoothedPosition.x, smoothedPosition.y, transform.position.z);
    }
}
