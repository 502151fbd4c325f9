/*
 * Pushes this object right each physics step by microphone loudness scaled by loudnessSensibility
 * and speed, logging the scaled value; reaching maxPositionX plays audioSource once and loads the
 * next scene after the clip.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class MicrophoneTest : MonoBehaviour
{
    public float minPositionX = -4.5f;
    public float maxPositionX = -0.75f;
    public float speed = 0.001f;

    public float loudnessSensibility = 100f;
    public float threshold = 0.1f;

    public AudioSource audioSource;
    public AudioLoudnessDetection detector;

    private bool hasPlayed = false;

    void Start()
    {
        // audioSource is replaced by this object's own AudioSource at start, overriding any
        // inspector assignment.
        audioSource = GetComponent<AudioSource>();
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        float loudness = detector.GetLoudnessFromMicrophone() * loudnessSensibility;
        // With loudness 0.05, sensibility 100 and speed 0.001, the object moves 0.005 per step.
        transform.position += new Vector3(loudness * speed, 0, 0);

        Debug.Log(Math.Round(loudness, 2));

        if (transform.position.x >= maxPositionX && !hasPlayed)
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
