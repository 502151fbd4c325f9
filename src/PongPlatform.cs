/*
 * Derives from PongBall, so it carries that class's callbacks, and adds paddle control: while the
 * button is held, x follows the cursor's world x, clamped to minX and maxX.
 */
using UnityEngine;

public class PongPlatform : PongBall
{
    public float minX = -1.75f;
    public float maxX = 1.75f;
    private float targetX;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            targetX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }
        else
        {
            targetX = transform.position.x;
        }

        targetX = Mathf.Clamp(targetX, minX, maxX);

        transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
    }
}
