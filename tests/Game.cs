using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds scenes as the level's scene would, and plays them with the stand-in's mouse and frames.
// The camera sits at the origin with size 5 on a 1000 x 1000 screen: world (x, y) is pixel
// (500 + 100x, 500 + 100y).
static class Game
{
    // Build settings of 27 scenes with this builder at index; loads it and runs a frame.
    public static void Level(int index, Action build)
    {
        Host.Reset();
        for (int i = 0; i < 27; i++) Host.scenes.Add(("Scene" + i, i == index ? build : () => { }));
        SceneManager.LoadScene(index);
        Host.Step();
    }

    public static int Scene => SceneManager.GetActiveScene().buildIndex;
    public static float X(Component c) => c.transform.position.x;
    public static float Y(Component c) => c.transform.position.y;

    public static T Add<T>(float x = 0, float y = 0, string name = "obj") where T : Component
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        return o.AddComponent<T>();
    }

    // A solid or trigger box of the given size.
    public static GameObject Box(string name, float x, float y, float w = 1, float h = 1, bool trigger = false, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.transform.localScale = new Vector3(w, h, 1);
        o.AddComponent<BoxCollider>().isTrigger = trigger;
        return o;
    }

    // A box collider and a rigid body on the script's object.
    public static Rigidbody Body(Component c, float size = 1, bool kinematic = false)
    {
        c.transform.localScale = new Vector3(size, size, 1);
        c.gameObject.AddComponent<BoxCollider>();
        var body = c.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        return body;
    }

    public static Camera Camera()
    {
        var c = new GameObject("Main Camera") { tag = "MainCamera" };
        c.transform.position = new Vector3(0, 0, -10);
        return c.AddComponent<Camera>();
    }

    public static AudioClip Clip() => AudioClip.Create("clip", 100, 1, 1000, false);

    // The win clip, 0.1 s long, on the script's own AudioSource.
    public static AudioSource Win(Component c)
    {
        var s = c.gameObject.AddComponent<AudioSource>();
        s.clip = Clip();
        return s;
    }

    public static T Sounds<T>(T s) where T : Sounds
    {
        s.sounds = new[] { Clip(), Clip() };
        return s;
    }

    // Steps frames until the condition holds.
    public static bool Until(Func<bool> condition, int frames = 5000)
    {
        for (int i = 0; i < frames && !condition(); i++) Host.Step();
        return condition();
    }

    public static void Mouse(float x, float y, bool held)
    {
        Host.mousePosition = new Vector3(500 + 100 * x, 500 + 100 * y);
        Host.mouseHeld = held;
    }

    public static void Click(float x = 0, float y = 0)
    {
        Mouse(x, y, true);
        Host.Step();
        Mouse(x, y, false);
        Host.Step();
    }
}
