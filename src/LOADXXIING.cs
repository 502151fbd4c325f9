/*
 * A first click turns on gravity and starts the run, and each click before the level ends sets the
 * upward speed to jumpForce. While running, the object moves right by moveSpeed and leaves a block
 * on every physics step until local X 30. At that point its height freezes and the next scene
 * loads after the success sound. Any collision restarts the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXXIING : Sounds
{
    public float moveSpeed = 0.02f;
    public float jumpForce = 5f;
    public bool isGame;
    private Rigidbody rb;

    private bool hasPlayed = false;

    public GameObject blockPrefab;
    private Transform parentTransform;

    public AudioSource audioSource;

    void Start()
    {
        Time.timeScale = 1;
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks are ignored once the level end has started.
            if (!hasPlayed)
            {
                if (isGame == false)
                {
                    rb.useGravity = true;
                    isGame = true;
                }
                Flap();
            }
        }
    }

    void FixedUpdate()
    {
        if (transform.localPosition.x <= 30f && isGame == true)
        {
            transform.Translate(Vector3.right * moveSpeed);
            Vector3 spawnPosition = transform.position;
            Instantiate(blockPrefab, spawnPosition, Quaternion.identity, parentTransform);
        }
        else if (transform.localPosition.x >= 30f)
        {
            LoadNextLevel();
        }
    }

    void OnCollisionEnter() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    void Flap()
    {
        PlaySound(sounds[0], 1f, false, .85f, 1.2f);
        // The two-argument Vector3 keeps the X velocity, replaces Y with jumpForce and sets Z to
        // zero.
        rb.velocity = new Vector3(rb.velocity.x, jumpForce);
    }

    private void OnTriggerExit()
    {
        // Leaving any trigger plays the second clip.
        PlaySoundNoPitch(sounds[1], 1f, false);
    }

    public void LoadNextLevel()
    {
        if (!hasPlayed)
        {
            rb.constraints = RigidbodyConstraints.FreezePositionY;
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
