/*
 * Drives a progress marker for a quiz: it drifts left while between x -4.75 and -0.87, ToWin
 * pushes it 0.7 right and ToLose pulls it 0.5 left. Reaching -0.87 through ToWin plays audioSource
 * once and loads the next scene after the clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXING : Sounds
{
    public float speed = 0.1f;
    public AudioSource audioSource;

    private bool hasPlayed = false;
    void Start()
    {
        Time.timeScale = 1;
    }
    void FixedUpdate()
    {
        if(transform.position.x > -4.75 && transform.position.x <= -0.87)
        {
            // Time.deltaTime inside FixedUpdate equals the fixed step, so the drift is speed units
            // per second.
            transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        }
    }
    public void ToWin()
    {   
            transform.position += new Vector3(0.7f, 0, 0);
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);

        if (transform.position.x >= -0.87 && !hasPlayed)
        {
            LoadNextLevel();
            hasPlayed = true;
        }
    }
    public void ToLose()
    {
        PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
        if (transform.position.x > -4.5)
        {
            transform.position -= new Vector3(0.5f, 0, 0);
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
