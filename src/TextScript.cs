/*
 * Shows a random single-digit addition or subtraction and checks answers passed to ChangeText,
 * calling ToWin or ToLose on load and then showing a new example either way.
 */
using TMPro;
using UnityEngine;

public class TextScript : MonoBehaviour
{
    public TextMeshProUGUI textComponent;
    public LOADXING load;

    private int currentOperand1;
    private int currentOperand2;
    private int currentAnswer;

    void Start()
    {
        GenerateExample();
    }

    public void ChangeText(int answer)
    {
        if (answer == currentAnswer)
        {
            Debug.Log("Правильный ответ!");
            load.ToWin();
            GenerateExample();
        }
        else
        {
            Debug.Log("Ошибка");
            load.ToLose();
            GenerateExample();
        }
    }

    void GenerateExample()
    {
        currentOperand1 = Random.Range(0, 10);
        currentOperand2 = Random.Range(0, 10);
        bool isAddition = Random.Range(0, 2) == 0;

        currentAnswer = isAddition ? currentOperand1 + currentOperand2 : currentOperand1 - currentOperand2;
        // Draws repeat until the answer lies in 0 to 9; e.g. 7 + 5 = 12 and 3 - 8 = -5 are
        // redrawn, while 9 - 4 = 5 is kept.
        while(currentAnswer < 0 || currentAnswer > 9)
        {
            currentOperand1 = Random.Range(0, 10);
            currentOperand2 = Random.Range(0, 10);
            isAddition = Random.Range(0, 2) == 0;

            currentAnswer = isAddition ? currentOperand1 + currentOperand2 : currentOperand1 - currentOperand2;
        }
        

        // isAddition still holds the accepted draw's choice, so the shown sign matches
        // currentAnswer.
        string operation = isAddition ? "+" : "-";
        string example = $"{currentOperand1} {operation} {currentOperand2}";

        textComponent.text = example;
    }
}
