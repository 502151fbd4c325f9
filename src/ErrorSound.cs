using UnityEngine;

public class ErrorSound : Sounds
{
    public AudioSource audioSource;

    /// <summary>
    /// Plays detached from this object, so the sound outlives it if it is destroyed.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Воспроизведение звука с вариацией громкости и частоты
        PlaySound(sounds[0], 1f, true, 0.85f, 1.2f);
        
    }
}
