/*
 * Holding the mouse starts the run. After that, the object moves along its own right axis and
 * turns one way while the mouse is held and the other way when released, leaving tail copies along
 * its path. Any collision restarts the scene, and entering any trigger finishes the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXXIIING : MonoBehaviour
{
    public AudioSource audioSource;

    private bool hasPlayed = false;
    public GameObject tail;

    void Start()
    {
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        if (live == 1)
        {
            // Перемещение объекта вправо
            transform.Translate(Vector3.right * speed * Time.deltaTime);

            // Вращение объекта
            if (Input.GetMouseButton(0))
            {
                // Turns by rotateAngle * 0.7 each physics step, which is 7 degrees with the
                // default 10. Because Translate works in local space, this rotation steers the
                // heading.
                transform.Rotate(Vector3.forward, rotateAngle * 0.7f);
            }
            else
            {
                transform.Rotate(Vector3.forward, -rotateAngle * 0.7f);
            }
            // With timer starting at 3, the first step adds two tail copies, and after that steps
            // alternate between one and two copies.
            if (timer >= 2)
            {
                TailList.Add(Instantiate(tail, transform.position, transform.rotation)); // Instantiate the GameObject
                timer = 0;
            }
            timer++;
            TailList.Add(Instantiate(tail, transform.position, transform.rotation)); // Instantiate the GameObject
        }
        else
        {
            if (live == 0 && Input.GetMouseButton(0))
            {
                live = 1;
            }
        }
    }
    void OnCollisionEnter()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // При прохождении уровня
    void OnTriggerEnter()
    {
        live = 2;
        LoadNextLevel();
    }


    public float speed = 5f; // Скорость перемещения

    public float rotateAngle = 10f; // Угол поворота в градусах
    public int timer = 3;
    List<GameObject> TailList = new List<GameObject>();

    private int live = 0; // 0 - не пошел; 1 - пошел; 2 - закончил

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
