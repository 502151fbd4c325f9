/*
 * Slides objects one unit at a time: a click on an object tagged X or Y selects it, and on release
 * a swipe along that object's axis moves it one unit if CanMoveInDirection allows.
 * CanMoveInDirection raycasts one unit ahead for solid colliders and applies per-name height
 * limits for the purple, orange and red objects. Update polls the load object each frame and
 * finishes the level once its X is exactly 4.5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXXING : Sounds
{
    private GameObject selectedObject; // объект, который выбран для перетаскивания
    private string selectedAxis; // ось для перетаскивания ("X" или "Y")
    private Vector2 startTouchPosition; // начальная позиция на экране
    private bool isSwiping; // определяет, выполняется ли свайп

    public GameObject load;

    private bool hasPlayed = false;

    public AudioSource audioSource;

    void Start()
    {
        Time.timeScale = 1;
    }

    void Update()
    {
        // Если был клик
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                // RaycastHit.transform belongs to the hit rigidbody if there is one, so a click on
                // a child collider selects the rigidbody's object.
                selectedObject = hit.transform.gameObject;

                if (selectedObject.CompareTag("X"))
                {
                    selectedAxis = "X"; // Для X двигаем по горизонтали
                }
                else if (selectedObject.CompareTag("Y"))
                {
                    selectedAxis = "Y"; // Для Y двигаем по вертикали
                }
                else
                {
                    // Untagged hits clear the selection, so no swipe starts.
                    selectedObject = null; // Если объект не подходит
                    selectedAxis = null;
                }

                if (selectedObject != null)
                {
                    startTouchPosition = Input.mousePosition; // Сохраняем начальную позицию свайпа
                    isSwiping = true; // Начинаем свайп
                }
            }
        }

        // Если свайп завершен
        if (isSwiping && Input.GetMouseButtonUp(0))
        {
            // Only the press and release points matter; the path of the drag is ignored.
            Vector2 touchDistance = (Vector2)Input.mousePosition - startTouchPosition;

            if (selectedObject != null && selectedAxis != null)
            {
                Vector3 newPosition = selectedObject.transform.position;

                // Двигаем объект только в выбранной оси
                if (selectedAxis == "X")
                {
                    // The swipe must be mostly horizontal for an X object, so an exactly diagonal
                    // or zero-length swipe moves nothing.
                    if (Mathf.Abs(touchDistance.x) > Mathf.Abs(touchDistance.y)) // Если свайп в горизонтальном направлении
                    {
                        Vector3 xDirection = touchDistance.x > 0 ? Vector3.right : Vector3.left; // Вправо или влево

                        if (CanMoveInDirection(selectedObject.transform.position, xDirection))
                        {
                            PlaySound(sounds[0], 1f, false, .85f, 1.2f);
                            newPosition += xDirection;
                        }
                    }
                }
                else if (selectedAxis == "Y")
                {
                    if (Mathf.Abs(touchDistance.y) > Mathf.Abs(touchDistance.x)) // Если свайп в вертикальном направлении
                    {
                        Vector3 yDirection = touchDistance.y > 0 ? Vector3.up : Vector3.down; // Вверх или вниз

                        if (CanMoveInDirection(selectedObject.transform.position, yDirection))
                        {
                            PlaySound(sounds[0], 1f, false, .85f, 1.2f);
                            newPosition += yDirection;
                        }
                    }
                }

                // Проверяем возможность передвижения в выбранном направлении
                if (CanMoveInDirection(selectedObject.transform.position, newPosition - selectedObject.transform.position))
                {
                    selectedObject.transform.position = newPosition; // Двигаем объект
                }
            }

            isSwiping = false; // Заканчиваем свайп
            selectedObject = null; // Сбрасываем выбранный объект
            selectedAxis = null; // Сбрасываем выбранную ось
        }
        // The exact comparison works because moves are whole units, so a block starting on the
        // half-unit grid lands exactly on 4.5. LoadNextLevel guards against the repeated calls on
        // later frames.
        if (load.transform.position.x == 4.5f)
        {
            LoadNextLevel();
        }
    }

    private bool CanMoveInDirection(Vector3 currentPosition, Vector3 direction)
    {
        int layerMask = Physics.DefaultRaycastLayers;

        // All colliders within one unit along direction are checked. Any non-trigger collider
        // other than the selected object blocks the move, while triggers are passed over.
        RaycastHit[] hits = Physics.RaycastAll(currentPosition, direction, 1f, layerMask);
        foreach (var hit in hits)
        {
            Debug.Log("Stuck with: " + hit.collider.gameObject.name);
            if (hit.collider.gameObject != selectedObject)
            {
                if (hit.collider.isTrigger == false)
                {
                    return false;
                }
                else
                {
                    continue;
                }
            }
        }

        // The limits below test the target height currentPosition.y + direction.y. Purple may not
        // go below -2.5, so a step down from -2 to -3 is refused.
        if (selectedObject != null)
        {
            if (selectedObject.name == "purple")
            {
                if (currentPosition.y + direction.y < -2.5f)
                {
                    return false;
                }
            }
        }

        if (selectedObject != null)
        {
            if (selectedObject.name == "orange")
            {
                // Orange must stay between -2 and 1 inclusive.
                if (currentPosition.y + direction.y < -2f || currentPosition.y + direction.y > 1f)
                {
                    return false;
                }
            }
        }

        if (selectedObject != null)
        {
            if (selectedObject.name == "red")
            {
                // Red may not rise above 1.5.
                if (currentPosition.y + direction.y > 1.5f)
                {
                    return false;
                }
            }
        }

        if (selectedObject != null)
        {
            if (selectedObject.name == "orange")
            {
                if (direction.y < 0)
                {
                    // Orange also cannot step down from Y 0 while the object named black sits at X
                    // -0.5 or 0.5. Find looks black up by name on every call.
                    if (GameObject.Find("black").transform.position.x == -0.5f || GameObject.Find("black").transform.position.x == 0.5f)
                    {
                        if (currentPosition.y == 0)
                        {
                            return false;
                        }
                    }
                }
            }
        }

        return true; // Движение возможно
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
