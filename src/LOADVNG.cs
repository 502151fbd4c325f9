/*
 * The object runs right by moveSpeed every physics step, leaving a block behind on every second
 * step, and a click makes it jump when allowed. Passing local X 1.755 plays the success sound and
 * loads the next scene, while dropping below local Y -1 restarts the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADVNG : Sounds
{
    public float moveSpeed = 0.02f;
    public float jumpForce = 6f;
    public bool canJump = true;
    private Rigidbody rb;
    /// <summary>
    /// Acts as a toggle between 1 and 0: at 1 a block spawns and the value resets to 0, and at 0 it
    /// increments back to 1.
    /// </summary>
    private float timeBetweenBlocks = 1f;
    private bool hasPlayed = false;

    private Transform parentTransform;
    public GameObject blockPrefab;

    public AudioSource audioSource;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Time.timeScale = 1;
    }

    private void FixedUpdate()
    {
        if (transform.localPosition.x <= 1.755)
        {
            transform.Translate(Vector3.right * moveSpeed);
            if (timeBetweenBlocks == 1f)
            {
                Vector3 spawnPosition = transform.position;
                Instantiate(blockPrefab, spawnPosition, Quaternion.identity, parentTransform);
                timeBetweenBlocks = 0f;
            }
            else
            {
                timeBetweenBlocks++;
            }
        }
        else
        {
            // Reached on every step past the bound; the hasPlayed guard inside limits the sound
            // and load to one.
            LoadNextLevel();
        }

        if (transform.localPosition.y <= -1)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A jump needs a prior landing on a Ground-tagged collider and is refused left of
            // local X -1.4.
            if (canJump == true && transform.localPosition.x >= -1.4)
            {
                PlaySound(sounds[0], 1f, false, .85f, 1.2f);
                rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
                canJump = false;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            canJump = true;
        }
    }

    #region load next level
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
    #endregion
}
