using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    // Метод, который будет вызваться при нажатии кнопки PLAY
    public void PlayPressed()
    {
        // Загрузка сцены с index 1
        SceneManager.LoadScene(1);
    }
}
