// Stand-in for the Unity engine: time, input, screen, camera, log, application and scenes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here; in Unity it defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.mousePosition;
        public static bool GetMouseButton(int button) => button == 0 && Host.mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseHeld && !Host.mouseWasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !Host.mouseHeld && Host.mouseWasHeld;
    }

    public static class Screen
    {
        public static int width => Host.screenWidth;
        public static int height => Host.screenHeight;
    }

    // Orthographic, looking along +z; orthographicSize is half the view's height.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main =>
            Array.Find(GameObject.FindGameObjectsWithTag("MainCamera"), o => o.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (2 * p.x / Screen.width - 1) * w, c.y + (2 * p.y / Screen.height - 1) * h, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name => Host.scenes[buildIndex].name;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Host.scenes.Count;

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };

        // Takes effect before the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.scenes.Count)
                Debug.Log($"Error: Scene with build index {sceneBuildIndex} is not in the build settings");
            else
                Host.pendingScene = sceneBuildIndex;
        }
    }
}
