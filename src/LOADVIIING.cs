/*
 * Holding the mouse stretches the object upward, and releasing it tips the object over by 90
 * degrees over one second. If it touches a trigger tagged Finish, the next scene loads after the
 * success sound. If the tip-over ends first, the current scene restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADVIIING : MonoBehaviour
{
    public AudioSource audioSource;

    public float growRate = 5f; // Скорость изменения размера
    public float rotationSpeed = 90f;
    private bool hasPlayed = false;
    /// <summary>
    /// Growing and tipping happen only at 0, so one release starts a single attempt. The value 2
    /// also skips the restart at the end of the rotation.
    /// </summary>
    public float live = 0; // 0 - не пошел; 1 - пошел; 2 - закончил

    void Start()
    {
        Time.timeScale = 1;

    }

    void Update()
    {
        if (Input.GetMouseButton(0) && (live == 0))
        {
            // Изменяем размер объекта
            transform.localScale += new Vector3(0, growRate * Time.deltaTime, 0);
        }
        else if (Input.GetMouseButtonUp(0) && (live == 0))
        {
            StartCoroutine(RotateOverTime(Quaternion.Euler(0, 0, -90), 1f));
            live = 1;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Finish")
        {
            LoadNextLevel();
        }
    }

    IEnumerator RotateOverTime(Quaternion endRotation, float duration)
    {
        Quaternion startRotation = transform.rotation;
        float time = 0;
        while (time < duration)
        {
            // endRotation * startRotation applies the -90 degree Z turn on top of the start, while
            // t runs from 0 toward 1 over duration. The line after the loop snaps to the exact
            // end.
            transform.rotation = Quaternion.Lerp(startRotation, endRotation * startRotation, time / duration);
            time += Time.deltaTime;
            yield return null;
        }
        transform.rotation = endRotation * startRotation;
        if (live == 1)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void LoadNextLevel()
    {
        Debug.Log("lvl");
        live = 2;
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
