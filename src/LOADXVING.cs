/*
 * Moves this object in 0.25 steps between x -1.75 and 1.75, turning at each end; a click while it
 * sits at x 0 parks it, stops the motion and loads the next scene after audioSource plays. A click
 * anywhere else plays a miss sound and, while timerLock is below 4, raises it by one, which slows
 * the stepping.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class LOADXVING : Sounds
{
    public bool game = true;
    private float step = 0.25f;
    private bool movingPositive = true;

    public AudioSource audioSource;

    private bool hasPlayed = false;

    private float timer = 0;
    public float timerLock;

    void Start()
    {
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        // timer counts physics steps between moves: with timerLock 2 the object moves on every
        // third fixed step, since a move also resets timer to 0.
        if(timer == timerLock && game)
        {
            transform.position = new Vector3(Mathf.Clamp(transform.position.x + (movingPositive ? step : -step), -1.75f, 1.75f), transform.position.y, transform.position.z);
            timer = 0;
        } 
        else
        {
            timer++;
        }


        if (transform.position.x >= 1.75f)
        {
            movingPositive = false;
        }
        else if (transform.position.x <= -1.75f)
        {
            movingPositive = true;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && transform.position.x == 0)
        {
            PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
            transform.position = new Vector3(0, 0, 4.4f);
            game = false;

            LoadNextLevel();
        }
        else if(Input.GetMouseButtonDown(0) && transform.position.x != 0)
        {
            if (timerLock < 4)
            {
                timerLock += 1;
            }
            PlaySound(sounds[1], 1f, false, 0.85f, 1.2f);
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
