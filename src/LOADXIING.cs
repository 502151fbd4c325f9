/*
 * Runs a side-scrolling jump level: the object moves right by moveSpeed each physics step, leaving
 * blockPrefab copies behind, and a click makes it jump while canJump is set. Touching a
 * Ground-tagged collider re-enables jumping and leaving one disables it. Passing local x 50.83
 * plays audioSource once and loads the next scene after the clip; falling to local y -1 reloads
 * the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXIING : Sounds
{
    private Transform parentTransform;
    private Rigidbody rb;

    public GameObject blockPrefab;

    public float moveSpeed = 0.02f;
    public float jumpForce = 5f;
    public bool canJump = true;

    private float timeBetweenBlocks = 1;

    public AudioSource audioSource;

    private bool hasPlayed = false;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Time.timeScale = 1;
    }
    void FixedUpdate()
    {
        if (transform.localPosition.x <= 50.83)
        {
            transform.Translate(Vector3.right * moveSpeed);
            // Starting at 1 and resetting to 0, the counter spawns a block on every second step.
            if (timeBetweenBlocks == 1)
            {
                Vector3 spawnPosition = transform.position;
                Instantiate(blockPrefab, spawnPosition, Quaternion.identity, parentTransform);

                timeBetweenBlocks = 0;
            }
            else
            {
                timeBetweenBlocks++;
            }
        }
        else
        {
            LoadNextLevel();
        }
        
        if (transform.localPosition.y <= -1)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && canJump)
        {
            PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
            // canJump is cleared here as well as on leaving the ground, so a second click before
            // the exit event adds no extra impulse.
            rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
            canJump = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            canJump = true;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            canJump = false;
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
