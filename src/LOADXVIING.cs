/*
 * Lets the player drag this object up and down within minY to maxY, while a separate load marker
 * drifts left between x -4.75 and -0.87. Each trigger entry on this object pushes load 0.3 right
 * and plays a sound; once load reaches -0.87, audioSource plays once and the next scene loads
 * after the clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXVIING : Sounds
{
    public float speed = 0.1f;

    public float minY = 0.961715f; 
    public float maxY = 1.461715f;

    public AudioSource audioSource;

    private bool hasPlayed = false;

    private Vector3 lastMousePosition;
    private bool isDragging;
    public GameObject load;

    private float startY;

    void Start()
    {
        Time.timeScale = 1;

        startY = transform.position.y;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                // Dragging starts only when the click ray's first hit is this object's own
                // collider.
                if (hit.collider.gameObject == GetComponent<Collider>().gameObject)
                {
                    isDragging = true;
                    lastMousePosition = Input.mousePosition;
                }
            }
        }


        if (isDragging)
        {
            Vector3 currentMousePosition = Input.mousePosition;

            // Mouse movement is taken as a fraction of screen height times 5; e.g. dragging 108
            // pixels on a 1080-pixel screen moves 0.5 units, the whole minY to maxY span.
            float deltaY = (currentMousePosition.y - lastMousePosition.y) / Screen.height;

            float sensitivity = 5f;
            float newY = transform.position.y + (deltaY * sensitivity);

            if (newY < minY)
            {
                newY = minY;
            }
            else if (newY > maxY)
            {
                newY = maxY;
            }

            transform.position = new Vector3(transform.position.x, newY, transform.position.z);

            // Storing the current position each frame means each step applies only that frame's
            // mouse movement.
            lastMousePosition = currentMousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        load.transform.position += new Vector3(0.3f, 0, 0);
        PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
    }

    void FixedUpdate()
    {
        if (load.transform.position.x > -4.75 && load.transform.position.x <= -0.87)
        {
            load.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        }

        if (load.transform.position.x >= -0.87)
        {
            LoadNextLevel();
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
