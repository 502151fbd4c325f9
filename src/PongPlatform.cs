using UnityEngine;

/// <summary>
/// This inherits PongBall, so the platform also runs that class's Start, collision, trigger and
/// FixedUpdate handlers.
/// </summary>
public class PongPlatform : PongBall
{
    public float minX = -1.75f;
    public float maxX = 1.75f;
    private float offsetX;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            offsetX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }
        else
        {
            offsetX = transform.position.x;
        }

        // x stays within ±1.75 whether it is dragged or not.
        offsetX = Mathf.Clamp(offsetX, minX, maxX);

        transform.position = new Vector3(offsetX, transform.position.y, transform.position.z);
    }
}
