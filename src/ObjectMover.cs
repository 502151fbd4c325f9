using UnityEngine;

/// <summary>
/// Sets world position, not local.
/// </summary>
public class ObjectMover : MonoBehaviour
{
    // Метод, который перемещает объект на указанную позицию
    public void MoveToPosition(Vector3 position)
    {
        transform.position = position;
    }
}
