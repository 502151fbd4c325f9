using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drag-a-handle level. Horizontal drag moves the object between minX and maxX, and hitting the
/// right edge wins.
/// </summary>
public class LOADIIING : MonoBehaviour
{
    private float minX = -3.875f; // минимальное значение X (левая граница)
    private float maxX = -0.125f;  // максимальное значение X (правая граница)
    public AudioSource audioSource;

    private bool hasPlayed = false;

    private Vector3 lastMousePosition;
    private bool isDragging = false;

    void Start()
    {
        Time.timeScale = 1;
    }
    void Update()
    {
        // Проверка, было ли начато перетаскивание
        if (Input.GetMouseButtonDown(0))
        {
            // Если курсор находится над объектом, то начать перетаскивание
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                // Dragging starts only when the click lands on this object's own collider.
                if (hit.collider.gameObject == this.GetComponent<Collider>().gameObject)
                {
                    isDragging = true;
                    lastMousePosition = Input.mousePosition;
                }
            }
        }

        // Если перетаскивание активно, то произвести перемещение
        if (isDragging)
        {
            // Получить текущие координаты курсора
            Vector3 mousePosition = Input.mousePosition;

            // Вычислить смещение курсора
            float dx = (mousePosition.x - lastMousePosition.x) / Screen.width;

            // Переместить объект на смещение, ограниченное минимальными и максимальными значениями
            float horizontalSpeed = 5; // установите желаемую скорость перемещения
            Vector3 newPosition = transform.position + new Vector3(dx * horizontalSpeed, 0, 0);

            // Ограничить смещение объекта минимальными и максимальными значениями
            if (newPosition.x < minX)
                newPosition.x = minX;
            else if (newPosition.x > maxX)
            {
                // Reaching the right boundary completes the level. LoadNextLevel ignores the
                // repeat calls from later drag frames.
                newPosition.x = maxX;
                LoadNextLevel();
            }

            // Присвоить новые координаты объекту
            transform.position = newPosition;

            // Сохранить текущие координаты курсора
            lastMousePosition = mousePosition;
        }

        // Если отпущена кнопка мыши, то закончить перетаскивание
        if (Input.GetMouseButtonUp(0))
        {
            // This is checked every frame, so releasing anywhere ends the drag.
            isDragging = false;
        }
    }

    public void LoadNextLevel()
    {
        if (!hasPlayed)
        {
            audioSource.Play();
            hasPlayed = true;
            Invoke("LoadLevel", audioSource.clip.length);
        }
    }

    void LoadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
