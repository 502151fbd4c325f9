/*
 * Spawns the tap-effect prefab inside the panel at the cursor on each left mouse press. It then
 * runs a coroutine that grows the effect from scale 1 to maxScale and fades its alpha from 1 to 0
 * over effectDuration seconds, then destroys it. Each click gets its own coroutine, so effects
 * overlap freely.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tap : MonoBehaviour
{
    public GameObject panel; // Панель для спавна объектов
    public GameObject tapEffectPrefab; // Префаб для визуального эффекта
    public float effectDuration = 1.0f; // Продолжительность эффекта
    public float maxScale = 2.0f; // Максимальный масштаб объекта

    void Start()
    {
        // The animation advances by Time.deltaTime, which is 0 when the time scale is 0, so this
        // keeps effects from stalling forever.
        Time.timeScale = 1;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // Проверка нажатия левой кнопки мыши
        {
            SpawnTapEffect();
        }
    }

    void SpawnTapEffect()
    {
        GameObject tapEffect = Instantiate(tapEffectPrefab, panel.transform);
        RectTransform panelRectTransform = panel.GetComponent<RectTransform>();
        RectTransform tapEffectRectTransform = tapEffect.GetComponent<RectTransform>();
        // The cursor's screen pixel position is treated as a world point. This matches the panel's
        // space when the canvas renders in screen-space overlay.
        Vector2 localPosition = panelRectTransform.InverseTransformPoint(Input.mousePosition);
        tapEffectRectTransform.anchoredPosition = localPosition;
        StartCoroutine(AnimateTapEffect(tapEffect));
    }

    IEnumerator AnimateTapEffect(GameObject tapEffect)
    {
        Image tapEffectImage = tapEffect.GetComponent<Image>();
        RectTransform tapEffectRectTransform = tapEffect.GetComponent<RectTransform>();

        float elapsedTime = 0.0f;
        // Only the RGB is kept. Alpha always starts from 1, whatever the prefab's alpha is.
        Color initialColor = tapEffectImage.color;

        while (elapsedTime < effectDuration)
        {
            elapsedTime += Time.deltaTime;
            // With effectDuration 1 and maxScale 2, at 0.5 s the scale is 1.5 and alpha is 0.5. On
            // the last frame t can pass 1, but Lerp clamps it.
            float t = elapsedTime / effectDuration;

            // Анимация масштаба
            tapEffectRectTransform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * maxScale, t);

            // Анимация прозрачности
            tapEffectImage.color = new Color(initialColor.r, initialColor.g, initialColor.b, Mathf.Lerp(1, 0, t));

            yield return null;
        }

        Destroy(tapEffect);
    }
}
