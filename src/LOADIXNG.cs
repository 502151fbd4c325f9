/*
 * Pushes the object right by speed on every physics step while it overlaps a trigger. Once its X
 * reaches -0.05, it plays the audio source and loads the next scene in build order when the clip
 * ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADIXNG : MonoBehaviour
{
    public AudioSource audioSource;

    public float speed = 0.01f;
    private bool hasPlayed = false;

    public bool Check;

    void Start()
    {
        Time.timeScale = 1;
    }

    private void FixedUpdate()
    {
        if (transform.position.x >= -0.05f)
        {
            if (!hasPlayed)
            {
                LoadNextLevel();
                hasPlayed = true;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (transform.position.x < -0.05f)
        {
            transform.position += new Vector3(speed, 0f, 0f);
        }
    }

    #region load next level

    public void LoadNextLevel()
    {
        if (!hasPlayed)
        {
            audioSource.Play();
            hasPlayed = true;
            // The load is delayed by the clip length so the sound finishes before the scene
            // changes. The hasPlayed guard keeps repeat calls from queuing more loads.
            Invoke("LoadLevel", audioSource.clip.length);
        }
    }

    void LoadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    #endregion
}
