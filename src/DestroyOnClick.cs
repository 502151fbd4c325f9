using UnityEngine;

/// <summary>
/// Needs a Collider on the object for OnMouseDown to fire.
/// </summary>
public class DestroyOnClick : MonoBehaviour
{
    void OnMouseDown()
    {
        Destroy_(); // Вызываем метод уничтожения объекта
    }

    void Destroy_()
    {
        Destroy(gameObject); // Уничтожаем текущий объект
    }
}
