/*
 * Drags the object with the mouse, keeping the grab offset taken in OnMouseDown so the object does
 * not jump to the cursor.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour
{
    private Vector3 offset;

    private void OnMouseDown()
    {
        offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnMouseDrag()
    {
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
    }

}
