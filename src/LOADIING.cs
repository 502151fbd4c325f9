/*
 * Moves this object right by speed times frame time on each click while x is at most 3.85, and
 * once x reaches -0.875 plays audioSource and loads the next scene after the clip ends.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class LOADIING : Sounds
{
    public float speed = 0.5f;
    public AudioSource audioSource;

    private bool hasPlayed = false;

    void Start()
    {
        Time.timeScale = 1;
    }

    void Update()
    {
        // The else branch runs on any frame without this click, so crossing -0.875 is caught on
        // the next idle frame.
        if(Input.GetMouseButtonDown(0) && transform.position.x <= 3.85)
        {
            PlaySoundNoPitch(sounds[0], 1f, false);
            transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
        } else if (transform.position.x >= -0.875 && !hasPlayed)
        {
            LoadNextLevel();
            hasPlayed = true;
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
