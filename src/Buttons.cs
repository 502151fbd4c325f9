/*
 * Holds the click handlers that UI buttons call to load scenes (restart, level by button name,
 * level chooser, main menu), to open and close the pause menu and help window, and to forward key
 * presses to LOADXXIVNG or textScript. On start it shows the active scene's name and a hint string
 * picked by build index. Scene 0 is the main menu and the last scene in the build is the level
 * chooser. The levels sit between them. Several handlers rely on the button's GameObject name
 * being a number or a letter.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    public TextMeshProUGUI lvlName;
    public TextMeshProUGUI helpTxt;
    public GameObject menu;
    public GameObject helpWindow;
    public GameObject pause;
    public ObjectMover objectMover;
    public TextScript textScript;
    public LOADXXIVNG LOADXXIVNG;
    /// <summary>
    /// One hint per level, indexed by build index minus one, so the list's 25 entries cover levels
    /// at build indices 1 to 25.
    /// </summary>
    private List<string> helps = new List<string>
    {
        "Просто подожди...",                 // Level 1
        "Тап Тап Тап, покликай",  // Level 2
        "Дерни полоску, как будто заводишь газонокосилку!",  // Level 3
        "!!!АААААА МЕТЕОРИТЫ!!! Сломай их, пока они не сломали тебя",      // Level 4
        "Кажется, яму нужно перепрыгнуть",       // Level 5
        "Не так просто, как кажется",  // Level 6
        "йакилкоп ,паТ паТ паТ",    // Level 7
        "Ого, полоска растет вверх, получится ли вырастить её такой же длины, как и горизонтальная", // Level 8
        "А ты бы сам пошел прямо в пропасть? Залатай дырки!!!",  // Level 9
        "Кто-то набросал камней, кажется время уборки",   // Level 10
        "О, нет. Математика, я так устал от нее в школе", // Level 11
        "Прыгай Прыгай Прыгай и не расслабляйся...", // Level 12
        "Интересный факт: Pong — одна из ранних аркадных видеоигр. Неужели ты не знаешь как играть в Pong???",  // Level 13
        "Нееееет. Кто-то разбил мой любимый уровень, собери его пожалуйста",    // Level 14
        "Представь, что этот уровень наступил на твои новые белые кроссовки и ГРОМКО выскажи ему, все, что о нем думаешь",   // Level 15
        "Кажется, нужно помочь ему найти свое место",   // Level 16
        "Кто-то подложил гвоздь и теперь она сдувается, помоги накачать", // Level 17
        "Выбери угол, выбери силу, выбери свой путь и стреляй, смотри не промахнись!", // Level 18
        "Да кому какая разница, что там за ошибки, просто закрой их",    // Level 19
        "Я поставил на тебя все деньги, не подведи меня, обгони их всех",   // Level 20
        "ч→→ о↓↓ з→ к↑↑↑ з← о↑↑ ч←←← о↓↓ к↓ г↓ ф↓",   // Level 21
        "Как говорят, этот уровень запретили 10 февраля 2014 года. Старайся ничего не задевать",   // Level 22
        "О, ползешь направо, круто, нажми чтобы поползти налево",  // Level 23
        "Помнишь как списывал домашку в школе? Тут примерно тоже самое", // Level 24
        "Спасибо, что поиграли в мою игру, вы крутые!!!!!!!"  // Level 25
    };


    /// <summary>
    /// The level at build index 3 shows helps[2]. Any scene outside indices 1 to 25 that has this
    /// component would index outside the list and throw.
    /// </summary>
    void Start()
    {
        // Current name
        lvlName.text = SceneManager.GetActiveScene().name;

        // Current help string
        helpTxt.text = helps[SceneManager.GetActiveScene().buildIndex-1];
    }

    // Restart
    public void RestartLevel()
    {
        // Reloads the same build index. Time.timeScale is not touched here.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        
    }

    // Load level
    public void LoadLevel()
    {
        // The button's name must parse as an integer or Convert.ToInt32 throws. A button named "7"
        // loads build index 7.
        SceneManager.LoadScene(System.Convert.ToInt32(gameObject.name));
    }

    // Exit to chose level
    public void LevelChose()
    {
        // With 27 scenes in the build settings this loads index 26.
        SceneManager.LoadScene(SceneManager.sceneCountInBuildSettings - 1);
    }

    public void LogButtonName()
    {
        // Passes the button name as a number, so it must be numeric, as in LoadLevel.
        textScript.ChangeText(System.Convert.ToInt32(gameObject.name));
    }
    public void LogButtonNameString()
    {
        // A button named "Back" calls FuckGoBack. Every other name is passed as-is to
        // ChangeLetter.
        if (gameObject.name == "Back")
        {
            LOADXXIVNG.FuckGoBack();
        }
        else
        {
            LOADXXIVNG.ChangeLetter(gameObject.name);
        }
        
    }

    // Menu out
    public void menuOff()
    {
        menu.gameObject.SetActive(false);
        pause.gameObject.SetActive(true);
        // Restores normal time so physics and time-scaled updates resume.
        Time.timeScale = 1;
    }

    // Menu on
    public void menuOn()
    {
        menu.gameObject.SetActive(true);
        pause.gameObject.SetActive(false);
        // A time scale of 0 stops FixedUpdate and makes Time.deltaTime 0 while the menu is open.
        Time.timeScale = 0;
    }

    // Помощь
    public void helpOn()
    {
        helpWindow.gameObject.SetActive(true);
        // Rewrites the level name from the active scene each time help opens.
        lvlName.text = SceneManager.GetActiveScene().name;
    }

    // No Помощь
    public void helpOff()
    {
        helpWindow.gameObject.SetActive(false);
    }

    // Menu
    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void Destroy_()
    {
        // Destroys the GameObject this component is attached to, not just the component.
        Destroy(gameObject);
    }

    public void ExitGame()
    {
        Application.Quit();
        
    }
}
