using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioClip[] sounds;
    /// <summary>
    /// Fetched on each access; a missing AudioSource makes every play call throw.
    /// </summary>
    private AudioSource audioSrc
    {
        get
        {
            return GetComponent<AudioSource>();
        }
    }

    /// <summary>
    /// p1 and p2 bound the random pitch; with destroyed true the pitch is still set but the
    /// detached clip ignores it.
    /// </summary>
    public void PlaySound(AudioClip clip, float volume = 1f, bool destroyed = false, float p1=0.85f, float p2=1.2f)
    {
        audioSrc.pitch = Random.Range(p1, p2); // Вариация частоты
        if (destroyed)
        {
            // Ignores volume and plays at full level at this position, surviving destruction of
            // this object.
            AudioSource.PlayClipAtPoint(clip, transform.position); // Воспроизведение звука независимо от объекта
        }
        else
        {
            audioSrc.PlayOneShot(clip, volume); // Воспроизведение звука
        }
    }
    /// <summary>
    /// Leaves pitch as set by the last PlaySound call.
    /// </summary>
    public void PlaySoundNoPitch(AudioClip clip, float volume = 1f, bool destroyed = false)
    {
        if (destroyed)
        {
            AudioSource.PlayClipAtPoint(clip, transform.position); // Воспроизведение звука независимо от объекта
        }
        else
        {
            audioSrc.PlayOneShot(clip, volume); // Воспроизведение звука
        }
    }
}
