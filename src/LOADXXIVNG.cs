/*
 * Fills a row of letter slots one answer at a time. Each answer colors the next slot green when it
 * matches the first character of that slot's object name and red otherwise. A green slot adds a
 * point and moves the load bar 0.42 right. Going back grays the last slot and undoes its point,
 * and nine points load the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class LOADXXIVNG : Sounds
{
    public TMP_Text[] allTMPTexts;

    private Color32 green = new Color32(80, 219, 94, 255);
    private Color32 red = new Color32(219, 80, 83, 255);
    private Color32 gray = new Color32(130, 130, 130, 255);
    public GameObject load;
    public int score = 0;

    public AudioSource audioSource;
    private int currentIndex = 0; // Индекс для отслеживания текущей позиции в массиве

    private bool hasPlayed = false;
    void Start()
    {
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        if (score >= 9)
        {
            LoadNextLevel();
        }
    }

    public void ChangeLetter(string answer)
    {
        PlaySoundNoPitch(sounds[1], 1f, false);

        // Увеличиваем индекс текущей позиции
        if (currentIndex < allTMPTexts.Length)
        {
            // Once every slot is filled the index stops growing, so further answers re-evaluate
            // the last slot instead of advancing.
            currentIndex++;
        }

        // Проверяем, содержит ли текущий объект ответ
        if (answer == allTMPTexts[currentIndex - 1].name[0].ToString())
        {
            // A red slot makes every later slot red, even a correct one, until the player goes
            // back past it. For slots named C, A, T, answering X then A gives red, red.
            if ((currentIndex - 2 >= 0) && ((allTMPTexts[currentIndex - 2].color == red)))
            {
                allTMPTexts[currentIndex - 1].color = red;
            }
            else
            {
                allTMPTexts[currentIndex - 1].color = green;
                score += 1;
                load.transform.position += new Vector3(0.42f, 0f, 0f);
            }

            // Если текст содержит ответ, он автоматически станет зеленым
        }
        else
        {
            // Если текст не содержит ответ, он становится красным и счетчики не увеличиваются
            allTMPTexts[currentIndex - 1].color = red;
        }
    }

    public void FuckGoBack()
    {
        PlaySoundNoPitch(sounds[0], 1f, false);
        // At index 0 nothing is filled, so only the click sound plays.
        if (currentIndex <= 0)
        {
            return;
        }
        if (allTMPTexts[currentIndex - 1].color == green)
        {
            score -= 1;
            load.transform.position -= new Vector3(0.42f, 0f, 0f);
        }
        allTMPTexts[currentIndex - 1].color = gray;
        currentIndex -= 1;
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
