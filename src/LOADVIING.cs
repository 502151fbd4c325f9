/*
 * Each click spawns a block at the object's position and then steps the object 0.25 left. When the
 * object sits exactly at X -1.5, the success sound plays and the next scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADVIING : MonoBehaviour
{
    public AudioSource audioSource;

    private bool hasPlayed = false;

    private Transform parentTransform;
    public GameObject blockPrefab;

    private float speed = -0.25f; // Скорость перемещения

    void Start()
    {
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // The exact float comparison holds only if the start X lies on the 0.25 grid above -1.5.
        // From 0, six clicks land on -1.5 exactly, since 0.25 is exact in binary.
        if (Input.GetMouseButtonDown(0) && transform.position.x != -1.5)
        {
            Vector3 spawnPosition = transform.position;
            Instantiate(blockPrefab, spawnPosition, Quaternion.identity, parentTransform);

            transform.position += new Vector3(speed, 0f, 0f);
        }
        else
        {
            if (transform.position.x == -1.5 && !hasPlayed)
            {
                LoadNextLevel();
                hasPlayed = true;
            }
        }
    }

    #region load next level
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
    #endregion
}
