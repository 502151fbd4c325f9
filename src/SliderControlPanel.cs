using UnityEngine;
using UnityEngine.UI;

public class SliderControlPanel : MonoBehaviour
{
    public Slider slider; // Ссылка на слайдер
    public RectTransform panel; // Ссылка на панель, которую будем перемещать

    private float sliderMin = 0.91f; // Минимальное значение слайдера
    private float sliderMax = 1f; // Максимальное значение слайдера
    private float panelMinY = -910f; // Минимальная позиция панели по y
    private float panelMaxY = -650f; // Максимальная позиция панели по y

    void Update()
    {
        // Обновляем позицию панели на основе значения слайдера
        UpdatePanelPosition(slider.value);
    }

    /// <summary>
    /// Only y changes; x keeps its current anchored value.
    /// </summary>
    private void UpdatePanelPosition(float sliderValue)
    {
        // Линейная интерполяция для определения позиции панели
        float newY = Mathf.Lerp(panelMinY, panelMaxY, Mathf.InverseLerp(sliderMin, sliderMax, sliderValue));

        // Обновляем позицию панели
        panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, newY);
    }
}
