using UnityEngine;

/// <summary>
/// Records from the microphone and measures the loudness of the newest samples.
/// </summary>
public class AudioLoudnessDetection : MonoBehaviour
{
    public int sampleWindow = 64;
    private AudioClip microphoneClip;

    void Start()
    {
        // Микрофон по умолчанию, запись по кругу
        microphoneClip = Microphone.Start(null, true, 20, 44100);
    }

    public float GetLoudnessFromMicrophone()
    {
        int startPosition = Microphone.GetPosition(null) - sampleWindow;
        if (startPosition < 0)
        {
            return 0;
        }

        float[] waveData = new float[sampleWindow];
        microphoneClip.GetData(waveData, startPosition);

        // Средняя громкость по окну последних сэмплов
        float totalLoudness = 0;
        for (int i = 0; i < sampleWindow; i++)
        {
            totalLoudness += Mathf.Abs(waveData[i]);
        }
        return totalLoudness / sampleWindow;
    }
}
