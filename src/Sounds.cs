/*
 * Base class for components that play clips from the sounds array. Clips play either on the
 * AudioSource of the same object, fetched in Awake, or at the object's position, with an optional
 * random pitch.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioClip[] sounds;

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySoundNoPitch(AudioClip sound, float volume, bool isObject)
    {
        if (isObject == true)
        {
            AudioSource.PlayClipAtPoint(sound, transform.position, volume);
        }
        else
        {
            audioSource.PlayOneShot(sound, volume);
        }
    }

    public void PlaySound(AudioClip sound, float volume, bool isObject, float minPitch, float maxPitch)
    {
        // Both ends are included, so the callers' .85 and 1.2 bounds give a pitch from 0.85 to
        // 1.2.
        var randomPitch = Random.Range(minPitch, maxPitch);

        if (isObject == true)
        {
            // A separate root object keeps playing after the caller is destroyed. It is removed
            // after 0.3 s, which cuts longer clips short.
            var tempAudio = new GameObject("tempAudio");

            AudioSource audioSource = tempAudio.AddComponent<AudioSource>();
            tempAudio.transform.position = transform.position;

            audioSource.clip = sound;
            audioSource.Play();
            audioSource.volume = volume;
            audioSource.pitch = randomPitch;

            Destroy(tempAudio, .3f);
        }
        else
        {
            audioSource.pitch = randomPitch; // Вариация частоты
            audioSource.PlayOneShot(sound, volume);
        }    
    }
}
