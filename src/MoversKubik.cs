/*
 * LOADIVNG stretches and slides the object right until its X scale reaches 3.85, which plays the
 * success sound and loads the next scene. Touching a Meteor trigger snaps it back to a fixed start
 * and holds it there until that meteor leaves, which destroys the meteor. Meteor falls under its
 * own gravity, tumbles randomly, removes itself below Y -10 and explodes with a sound when
 * clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADIVNG : MonoBehaviour
{
    public AudioSource audioSource;

    private bool hasPlayed = false;

    private Vector3 initialPosition;
    private Vector3 initialScale;

    public float speed = 0.5f;
    public float scale = 1f;

    private bool touchingMeteor = false;

    void Start()
    {
        initialPosition = new Vector3(-1.875f, 0f, 4.4f);
        initialScale = new Vector3(0.1f, 0.35f, -0.16f);
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        if (!touchingMeteor && transform.localScale.x < 3.85)
        {
            transform.position += new Vector3(speed, 0f, 0f) * Time.deltaTime;
            // Scale grows by scale per second, so from X scale 0.1 with the default 1 it reaches
            // 3.85 after 3.75 s while moving 1.875 units.
            transform.localScale += new Vector3(scale, 0f, 0f) * Time.deltaTime;
        }
        else if (!touchingMeteor)
        {
            LoadNextLevel();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Meteor"))
        {
            touchingMeteor = true;
            ResetPositionAndScale();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Meteor"))
        {
            touchingMeteor = false;
            Destroy(other.gameObject); // удаление метеорита
        }
    }

    public void ResetPositionAndScale()
    {
        transform.position = initialPosition;
        transform.localScale = initialScale;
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

public class Meteor : Sounds
{
    public float gravityScale = 1f;
    public float tumble;
    public static float globalGravity = -9.81f;

    private Rigidbody m_rb;

    public AudioSource audioSource;
    public Object explosion;

    void Start()
    {
        transform.rotation = Random.rotation;
        GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;
    }

    void OnEnable()
    {
        m_rb = GetComponent<Rigidbody>();
        // Built-in gravity is off, so only the scaled force in FixedUpdate pulls the meteor down;
        // with gravityScale 1 that is 9.81 per second squared.
        m_rb.useGravity = false;
    }

    void FixedUpdate()
    {
        Vector3 gravity = globalGravity * gravityScale * Vector3.up;
        m_rb.AddForce(gravity, ForceMode.Acceleration);

        if (transform.position.y < -10f)
        {
            Destroy(gameObject);
        }
    }

    void OnMouseDown()
    {
        Destroy_();
    }

    void Destroy_()
    {
        var explosionObject = Instantiate(explosion) as GameObject;
        explosionObject.transform.position = transform.position;
        // The sound is played on a temporary object because this one is destroyed on the next
        // line.
        PlaySound(sounds[0], 1f, true, .85f, 1.2f);
        Destroy(gameObject);
    }
}
