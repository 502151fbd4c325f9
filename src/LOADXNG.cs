/*
 * Waits until no object tagged Meteor remains, then plays audioSource and loads the next scene in
 * build order after the clip; hasPlayed keeps later physics steps from triggering it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXNG : MonoBehaviour
{
    public AudioSource audioSource;

    private bool hasPlayed = false;

    void Start()
    {
        Time.timeScale = 1;
    }

    void FixedUpdate()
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
