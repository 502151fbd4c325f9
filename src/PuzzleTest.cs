/*
 * Makes a puzzle piece draggable and pairs it with the scene object named after it plus Place.
 * Touching that object sets Check and plays a sound, and the next drag snaps the piece onto it.
 * Separately, when no Meteor-tagged object remains, audioSource plays once and the next scene
 * loads after the clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleTest : Sounds
{
    private Vector3 offset;
    public Transform LP;
    private Rigidbody rb;

    public AudioSource audioSource;

    public bool Check;

    private bool hasPlayed = false;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // The lookup is by name, so a piece named A needs an object named APlace present at start.
        LP = GameObject.Find(this.gameObject.name+"Place").transform;
        Time.timeScale = 1;
    }

    void OnMouseDown()
    {
        // Keeping the grab offset stops the piece from jumping so its center sits on the cursor.
        offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseDrag()
    {
        // The snap happens on the first drag update after Check is set. The piece moves onto the
        // place, turns kinematic, and the place object is destroyed; after that, drags leave it there.
        if (LP == null) return;
        if (Check)
        {
            transform.position = LP.transform.position;
            rb.isKinematic = true;
            Destroy(GameObject.Find(this.gameObject.name + "Place"));
        }
        else
        {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == this.gameObject.name + "Place")
        {
            Check = true;
            PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
        }
    }
    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Meteor").Length == 0)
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
