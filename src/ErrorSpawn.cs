/*
 * Runs a level where a random sprite appears on a UI panel every 1.5 seconds while the load object
 * slides right, but only while no object tagged Meteor exists. When load reaches local x -0.125,
 * LoadNextLevel plays audioSource, sets hasPlayed to stop further spawning, and loads the next
 * scene in build order once the clip ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ErrorSpawn : Sounds
{
    public List<Sprite> images;
    public GameObject panel;
    public GameObject imagePrefab;

    public float moveSpeed = 0.02f;

    public GameObject load;

    private bool hasPlayed = false;

    public AudioSource audioSource;

    void Start()
    {
        InvokeRepeating("SpawnRandomImage", 1.5f, 1.5f);
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        // Progress pauses whenever any Meteor-tagged object exists; the slide is moveSpeed units
        // per physics step, not per second.
        if (load.transform.localPosition.x < -0.125 && GameObject.FindGameObjectsWithTag("Meteor").Length == 0)
        {
            load.transform.Translate(Vector3.right * moveSpeed);
        }
        else if (load.transform.localPosition.x >= -0.125)
        {
            LoadNextLevel();
        }
    }

    void SpawnRandomImage()
    {
        if (!hasPlayed)
        {
            Sprite randomSprite = images[Random.Range(0, images.Count)];
            GameObject newImage = Instantiate(imagePrefab, panel.transform);
            newImage.GetComponent<Image>().sprite = randomSprite;

            RectTransform panelRect = panel.GetComponent<RectTransform>();
            RectTransform imageRect = newImage.GetComponent<RectTransform>();


            // A random point in the panel is shifted back by half its size, so it spreads around
            // the panel's middle; e.g. width 400 gives x in -200 to 200, which covers the panel
            // when the image is anchored at its center.
            float randomX = Random.Range(0, panelRect.rect.width);
            float randomY = Random.Range(0, panelRect.rect.height);

            imageRect.anchoredPosition = new Vector2(randomX - panelRect.rect.width / 2, randomY - panelRect.rect.height / 2);
            PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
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
