// Stand-in for the Unity engine: audio clips, sources and the microphone. There is no sound
// device: what is played is listed in Host.played, and what the microphone hears is fed by the host.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float[] data;
        internal int frequency;
        public float length => (float)data.Length / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, data = new float[lengthSamples], frequency = frequency };

        public bool GetData(float[] samples, int offsetSamples)
        {
            for (int i = 0; i < samples.Length; i++) samples[i] = data[(offsetSamples + i) % data.Length];
            return true;
        }

        internal void SetData(float[] samples, int offsetSamples)
        {
            for (int i = 0; i < samples.Length; i++) data[(offsetSamples + i) % data.Length] = samples[i];
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public void Play() => Host.played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Host.played.Add(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) => Host.played.Add(clip);
    }

    public static class Microphone
    {
        static AudioClip recording;
        static int position;

        /// <summary>
        /// The loop flag is ignored here and the recording always wraps; Unity stops recording at
        /// the end when loop is false.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            position = 0;
            return recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        }

        public static int GetPosition(string deviceName) => position;

        internal static void Hear(float[] samples)
        {
            if (recording == null) return;
            recording.SetData(samples, position);
            position = (position + samples.Length) % recording.data.Length;
        }
    }
}
