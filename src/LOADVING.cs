/*
 * Each click plays a step sound and moves the object right by step until X passes 4.125, which
 * triggers the next level. Once the object is past X -8.625, the camera zooms out and pans toward
 * its targets while the background pans toward X 12, each eased every physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADVING : Sounds
{
    public AudioSource audioSource;

    private bool hasPlayed = false;
    public float step = 0.5f;
    public Camera targetCamera; // Камера, которую нужно изменить
    public float targetSize = 15.5f; // Целевое значение размера камеры
    public float targetX = 5f; // Целевое значение координаты X камеры
    public float speed = 2f; // Скорость изменения размера камеры и координаты X
    public GameObject bg;

    void Start()
    {
        Time.timeScale = 1;

    }

    private void FixedUpdate()
    {
        // Each Lerp below moves a fixed fraction t = speed * Time.deltaTime of the remaining gap
        // per step, so values only approach their targets. With speed 2 and a 0.02 s step, t is
        // 0.04, taking size 5 to 5.42 first.
        if (transform.position.x >= -8.625f && targetCamera != null)
        {
            // Проверяем, достигла ли камера целевых значений
            if (targetCamera.orthographicSize != targetSize)
            {
                // Изменяем размер камеры
                targetCamera.orthographicSize = Mathf.Lerp(targetCamera.orthographicSize, targetSize, speed * Time.deltaTime);
            }
            if (targetCamera.transform.position.x != targetX)
            {
                // Изменяем координаты X камеры
                targetCamera.transform.position = new Vector3(Mathf.Lerp(targetCamera.transform.position.x, targetX, speed * Time.deltaTime),
                                                              targetCamera.transform.position.y,
                                                              targetCamera.transform.position.z);

                // The background moves only while the camera X is still off target, and unlike the
                // camera it gets no final snap.
                bg.transform.position = new Vector3(Mathf.Lerp(bg.transform.position.x, 12, speed * Time.deltaTime),
                bg.transform.position.y,
                bg.transform.position.z);
            }

            // Проверяем, достигли ли значения целевых значений с некоторым допуском
            if (Mathf.Abs(targetCamera.orthographicSize - targetSize) < 0.01f &&
                Mathf.Abs(targetCamera.transform.position.x - targetX) < 0.01f)
            {
                // Устанавливаем размер камеры и координаты X в целевые значения
                targetCamera.orthographicSize = targetSize;
                // Without this snap the eased values would never equal the targets exactly, and
                // the != checks above would keep easing.
                targetCamera.transform.position = new Vector3(targetX, targetCamera.transform.position.y, targetCamera.transform.position.z);
            }
        }
    }
    void Update()
    {
        // A click at exactly 4.125 still steps, ending at 4.625. On any frame without a click, the
        // else branch checks for the finish.
        if (Input.GetMouseButtonDown(0) && transform.position.x <= 4.125)
        {
            PlaySoundNoPitch(sounds[0], 1f, false);
            transform.position += new Vector3(step, 0f, 0f);
        }
        else
        {
            if (transform.position.x >= 4.125 && !hasPlayed)
            {
                LoadNextLevel();
                hasPlayed = true;
            }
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
