/*
 * Moves a ball at speed bounceStrength, starting upward at a random angle, and picks its new
 * velocity by the name of what it hits. Meteor-tagged triggers are destroyed on contact; when none
 * remain, bounceStrength is zeroed and the next scene loads after audioSource plays once. Dropping
 * below y -6 reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PongBall : Sounds
{
    public float bounceStrength = 5f;
    private Rigidbody rb;

    private bool hasPlayed = false;
    public AudioSource audioSource;

    /// <summary>
    /// Starts true to match the upward launch; Platform hits set it true and LoadBackground hits
    /// set it false.
    /// </summary>
    public bool up = true;
    public void Start()
    {
        rb = GetComponent<Rigidbody>();
        // x is random in -1 to 1 with y 1, so after normalizing the launch is within 45 degrees of
        // straight up; e.g. x 1 gives about (3.54, 3.54, 0) at strength 5.
        rb.velocity = new Vector3(Random.Range(-1f, 1f), 1f, 0f).normalized * bounceStrength;
        Time.timeScale = 1;
    }

    void OnCollisionEnter(Collision collision)
    {
        // A wall hit sends the ball away from that wall at 45° and keeps its vertical sign, so up
        // stays as it was.
        if (collision.gameObject.name.Equals("WallL") && up)
        {
            rb.velocity = new Vector3(1f, 1f, 0f).normalized * bounceStrength;
            up = true;
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);
        }
        else if (collision.gameObject.name.Equals("WallL") && !up)
        {
            rb.velocity = new Vector3(1f, -1f, 0f).normalized * bounceStrength;
            up = false;
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);
        }

        if(collision.gameObject.name.Equals("WallR") && up)
        {
            rb.velocity = new Vector3(-1f, 1f, 0f).normalized * bounceStrength;
            up = true;
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);
        }
        else if (collision.gameObject.name.Equals("WallR") && !up)
        {
            rb.velocity = new Vector3(-1f, -1f, 0f).normalized * bounceStrength;
            up = false;
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);
        }

        if(collision.gameObject.name.Equals("LoadBackground"))
        {
            // A hit on LoadBackground sends the ball downward at a random angle, mirroring the
            // launch.
            rb.velocity = new Vector3(Random.Range(-1f, 1f), -1f, 0f).normalized * bounceStrength;
            up = false;
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);
        }
        if (collision.gameObject.name.Equals("Platform"))
        {
            rb.velocity = new Vector3(Random.Range(-1f, 1f), 1f, 0f).normalized * bounceStrength;
            up = true;
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Meteor"))
        {
            PlaySound(sounds[0], 1f, true, 0.85f, 1.2f);
            Destroy(other.gameObject);
        }
    }
    void FixedUpdate()
    {
        if (transform.position.y < -6)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (GameObject.FindGameObjectsWithTag("Meteor").Length == 0)
        {
            // Zeroing bounceStrength affects only velocities set by later collisions; the current
            // velocity is left as it is.
            bounceStrength = 0f;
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
