/*
 * Slides this object right by moveSpeed each physics step until its local x passes 1.755, dropping
 * copies of blockPrefab at its position along the way. After that it plays audioSource once and
 * loads the next scene when the clip ends.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class LOADING : MonoBehaviour
{
    private Transform parentTransform;
    private Rigidbody rb;

    public GameObject blockPrefab;

    public float moveSpeed = 0.02f;

    private float timeBetweenBlocks = 2;

    public AudioSource audioSource;

    private bool hasPlayed = false;

    void Start()
    {
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        if (transform.localPosition.x <= 1.755)
        {
            transform.Translate(Vector3.right * moveSpeed);
            // timeBetweenBlocks counts fixed steps: it spawns at 2, resets to 0, then counts 1 and
            // 2 again, so a block appears on steps 1, 4, 7 and so on.
            if (timeBetweenBlocks == 2)
            {
                Vector3 spawnPosition = transform.position;
                Instantiate(blockPrefab, spawnPosition, Quaternion.identity, parentTransform);

                timeBetweenBlocks = 0;
            }
            else
            {
                timeBetweenBlocks++;
            }
        } 
        else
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
