/*
 * Runs a three-step launch: os1 swings between 0 and 90 degrees, a click freezes that angle and
 * starts os1 sliding back and forth along its right axis to set power, and a second click fires
 * this body along the angle with that power. After firing, a blockPrefab copy spawns here every
 * frame and os1 is hidden. A trigger named Finish loads the next scene after audioSource plays;
 * any other trigger, or falling to y -0.5, reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXVIIING : Sounds
{
    public float speedRotation = 2f;
    public float speedMove = 2f;
    public float moveDistance = 0.5f;
    private bool movingPositive = true;

    public GameObject os1;

    public AudioSource audioSource;

    public GameObject blockPrefab;

    private Transform parentTransform;
    private Rigidbody rb;

    private bool hasPlayed = false;

    private float rotationAngle;
    private float powerFire;

    /// <summary>
    /// stage: 0 aiming, 1 setting power, 2 firing on the next Update, 3 launched.
    /// </summary>
    private int stage;
    private float currentMove;

    void Start()
    {
        Time.timeScale = 1;
        os1.SetActive(true);
        rb = GetComponent<Rigidbody>();

        parentTransform = os1.transform.parent;
    }

    void FixedUpdate()
    {
        if (stage == 0)
        {
            RotateOscillatingObject();
        }
        else if (stage == 1)
        {
            MoveOscillatingObject();
        }

        CheckPositionAndReload();
    }

    void Update()
    {
        HandleInput();
    }

    void RotateOscillatingObject()
    {
        float rotationAmount = (movingPositive ? speedRotation : -speedRotation);
        float newRotationZ = os1.transform.eulerAngles.z + rotationAmount;
        // Clamping makes the swing land exactly on 0 or 90, so the equality tests below reliably
        // flip the direction.
        newRotationZ = Mathf.Clamp(newRotationZ, 0, 90);
        os1.transform.rotation = Quaternion.Euler(0, 0, newRotationZ);

        if (newRotationZ == 90)
        {
            movingPositive = false;
        }
        else if (newRotationZ == 0)
        {
            movingPositive = true;
        }
    }

    void MoveOscillatingObject()
    {
        Vector3 forwardDir = os1.transform.right;
        float moveAmount = speedMove * Time.fixedDeltaTime;

        // currentMove counts distance in the current direction while powerFire keeps the signed
        // total, so power rises and falls repeatedly; at speedMove 2 and a 0.02 s step it changes
        // 0.04 per step and reverses after 13 steps, at 0.52.
        currentMove += moveAmount;

        os1.transform.position += forwardDir * (movingPositive ? moveAmount : -moveAmount);
        powerFire += (movingPositive ? moveAmount : -moveAmount);

        if (currentMove >= moveDistance)
        {
            movingPositive = !movingPositive;
            currentMove = 0f;
        }
    }

    void CheckPositionAndReload()
    {
        if (transform.position.y <= -0.5f)
        {
            ReloadScene();
        }
    }

    void HandleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (stage == 0)
            {
                // The angle is captured before stage changes, so the power phase's movement does
                // not alter the aim used for firing.
                rotationAngle = os1.transform.eulerAngles.z;
                stage = 1;
                currentMove = 0f;
                movingPositive = true;
            }
            else if (stage == 1)
            {
                stage = 2;
            }
        }

        if (stage == 2)
        {
            FireObject();
        }
        else if (stage == 3)
        {
            InstantiateBlock();
        }
    }

    void FireObject()
    {
        PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
        // Direction is the unit vector at rotationAngle in the x-y plane; e.g. 45 degrees with
        // powerFire 0.5 gives an impulse of about (0.35, 0.35, 0).
        rb.AddForce(new Vector3(Mathf.Cos(rotationAngle * Mathf.Deg2Rad), Mathf.Sin(rotationAngle * Mathf.Deg2Rad), 0) * powerFire, ForceMode.Impulse);
        stage = 3;
    }

    void InstantiateBlock()
    {
        Vector3 spawnPosition = transform.position;
        Instantiate(blockPrefab, spawnPosition, Quaternion.identity, parentTransform);
        os1.SetActive(false);
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Finish")
        {
            rb.useGravity = false;
            LoadNextLevel();
        } else
        {
            rb.useGravity = false;
            ReloadScene();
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

    void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
