/*
 * Drives the click-, key-, microphone- and slider-controlled levels through the Game helpers. Each
 * test hands Level a builder that wires up the scene's objects. It then feeds in clicks, key
 * presses, audio buffers or slider values and steps frames, asserting positions, played clips and
 * the active scene index. The builder is registered for its scene index, so a reload of that scene
 * runs it again and the captured locals then point at the new objects; comparing against a saved
 * reference is how a restart is detected. Sounds gives two distinct clips, so sounds[0] and
 * sounds[1] can be told apart in Host.played.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ClickLevelTests
{
    [Fact]
    public void Level6StepsRightZoomsOutAndWins()
    {
        LOADVING bar = null;
        Level(6, () =>
        {
            bar = Sounds(Add<LOADVING>(-8.875f));
            bar.audioSource = Win(bar);
            bar.targetCamera = Camera();
            bar.bg = new GameObject("Bg");
        });
        // One frame after loading, before any click, the camera still has its starting size of 5.
        Host.Step();
        Assert.Equal(5, bar.targetCamera.orthographicSize);
        Click();
        // The first click moves the bar 0.5 right, from -8.875 to -8.375.
        Assert.Equal(-8.375f, X(bar));
        // After that click the camera is expected to ease out to size 15.5, centred at x = 5, with
        // the background carried past x = 6.
        Assert.True(Until(() => bar.targetCamera.orthographicSize == 15.5f && X(bar.targetCamera) == 5));
        Assert.True(X(bar.bg.transform) > 6);
        for (int i = 0; i < 25; i++) Click();
        // 25 more steps of 0.5 give -8.375 + 12.5 = 4.125.
        Assert.Equal(4.125f, X(bar));
        // 26 step sounds: the first click plus the 25 in the loop.
        Assert.Equal(26, Host.played.Count(c => c == bar.sounds[0]));
        Assert.True(Until(() => Scene == 7, 10));
    }

    [Fact]
    public void Level7LeavesBlocksSteppingLeftAndWins()
    {
        LOADVIING bar = null;
        var block = Host.Prefab("Block");
        block.tag = "Block";
        Level(7, () =>
        {
            bar = Add<LOADVIING>(-0.5f);
            bar.blockPrefab = block;
            bar.audioSource = Win(bar);
        });
        // Five clicks leave the bar one unit left of its start at -0.5. They also leave four
        // blocks spaced 0.25 apart, from -0.5 down to -1.25, in the order the tag lookup returns
        // them.
        for (int i = 0; i < 5; i++) Click();
        Assert.Equal(-1.5f, X(bar));
        Assert.Equal(new[] { -0.5f, -0.75f, -1f, -1.25f }, GameObject.FindGameObjectsWithTag("Block").Select(b => X(b.transform)));
        Assert.True(Until(() => Scene == 8, 10));
    }

    /// <summary>
    /// Solves an example of the form "a + b" or "a - b", split on single spaces. Any operator other
    /// than "+" is taken as subtraction, so "7 - 3" gives 4.
    /// </summary>
    static int Answer(string example)
    {
        var p = example.Split(' ');
        return p[1] == "+" ? int.Parse(p[0]) + int.Parse(p[2]) : int.Parse(p[0]) - int.Parse(p[2]);
    }

    [Fact]
    public void Level11AnswersPushAndPullTheDriftingBar()
    {
        LOADXING load = null;
        TextScript example = null;
        Buttons[] keys = null;
        Level(11, () =>
        {
            load = Sounds(Add<LOADXING>(-2.5f));
            load.audioSource = Win(load);
            example = Add<TextScript>();
            example.textComponent = Add<TextMeshProUGUI>();
            example.load = load;
            // Ten keys named "0" to "9", so keys[n] is the key for digit n.
            keys = Enumerable.Range(0, 10).Select(i => Add<Buttons>(name: i.ToString())).ToArray();
            foreach (var key in keys) key.textScript = example;
        });
        // The answer must be a single digit, or no key could give it.
        Assert.InRange(Answer(example.textComponent.text), 0, 9);
        // One frame after loading, the load has drifted 0.002 left of -2.5.
        Assert.Equal(-2.502f, X(load), 4);
        // (answer + 1) % 10 is always a wrong digit. It pulls the load 0.5 left to -3.002 and
        // plays sounds[0].
        keys[(Answer(example.textComponent.text) + 1) % 10].LogButtonName();
        Assert.Equal(-3.002f, X(load), 4);
        Assert.Same(load.sounds[0], Host.played.Last());
        // The right digit pushes the load 0.7 right (-3.002 + 0.7 = -2.302), plays sounds[1] and
        // changes the pitch of the bar's AudioSource.
        keys[Answer(example.textComponent.text)].LogButtonName();
        Assert.Equal(-2.302f, X(load), 4);
        Assert.Same(load.sounds[1], Host.played.Last());
        Assert.NotEqual(1, load.GetComponent<AudioSource>().pitch);
        // Three more right answers finish the level.
        for (int i = 0; i < 3; i++) keys[Answer(example.textComponent.text)].LogButtonName();
        Assert.True(Until(() => Scene == 12, 10));
    }

    [Fact]
    public void Level15MovesOnlyWhileTheMicrophoneHearsLoudSound()
    {
        MicrophoneTest bar = null;
        Level(15, () =>
        {
            bar = Add<MicrophoneTest>(-1);
            Win(bar);
            bar.detector = Add<AudioLoudnessDetection>();
        });
        for (int i = 0; i < 10; i++)
        {
            // Ten frames of 882 silent samples leave the bar at -1.
            Host.Hear(new float[882]);
            Host.Step();
        }
        Assert.Equal(-1, X(bar));
        // A full buffer of -0.5 moves the bar 0.05 right in one frame, so negative samples count
        // as loud.
        Host.Hear(Enumerable.Repeat(-0.5f, 882).ToArray());
        Host.Step();
        Assert.Equal(-0.95f, X(bar), 4);
        // Loud input is fed again before every frame until scene 16 loads, which must happen
        // within 20 frames.
        Assert.True(Until(() => { Host.Hear(Enumerable.Repeat(0.5f, 882).ToArray()); return Scene == 16; }, 20));
    }

    [Fact]
    public void Level16MarkerSlowsOnMissesAndWinsAtZero()
    {
        LOADXVING marker = null;
        Level(16, () =>
        {
            marker = Sounds(Add<LOADXVING>(-1.75f));
            marker.audioSource = Win(marker);
            marker.timerLock = 1;
        });
        float x = X(marker);
        Host.Step();
        Host.Step();
        // At timerLock 1, two frames move the marker 0.25.
        Assert.Equal(0.25f, X(marker) - x);
        // Five clicks away from 0 each play sounds[1] and leave timerLock at 4.
        for (int i = 0; i < 5; i++) Click();
        Assert.Equal(4, marker.timerLock);
        Assert.Equal(5, Host.played.Count(c => c == marker.sounds[1]));
        x = X(marker);
        // After those misses, the marker needs five frames to cover the same 0.25.
        for (int i = 0; i < 5; i++) Host.Step();
        Assert.Equal(0.25f, X(marker) - x);
        // From 1.75, the next five frames bring it back to 1.5, so it now travels left.
        Assert.True(Until(() => X(marker) == 1.75f));
        for (int i = 0; i < 5; i++) Host.Step();
        Assert.Equal(1.5f, X(marker));
        Assert.True(Until(() => X(marker) == 0));
        // A click with the marker exactly at 0 clears game, plays sounds[0] and wins.
        Click();
        Assert.False(marker.game);
        Assert.Contains(marker.sounds[0], Host.played);
        Assert.True(Until(() => Scene == 17, 10));
    }

    [Fact]
    public void Level19ErrorsHoldTheLoadUntilClosed()
    {
        ErrorSpawn spawn = null;
        var error = Host.Prefab("Error", typeof(RectTransform), typeof(Image), typeof(Buttons));
        error.tag = "Meteor";
        Level(19, () =>
        {
            spawn = Sounds(Add<ErrorSpawn>());
            spawn.audioSource = Win(spawn);
            // 3000 samples at 1000 Hz make this win clip 3 s long.
            spawn.audioSource.clip = AudioClip.Create("win", 3000, 1, 1000, false);
            spawn.images = new() { new Sprite(), new Sprite() };
            spawn.panel = Add<RectTransform>().gameObject;
            // An 800 × 600 panel, so spawned errors must sit within ±400 and ±300 of its centre.
            spawn.panel.GetComponent<RectTransform>().rect = new Rect(800, 600);
            spawn.imagePrefab = error;
            spawn.load = Add<Transform>(-2).gameObject;
        });
        Assert.True(Until(() => GameObject.Find("Error(Clone)") != null));
        var shown = GameObject.Find("Error(Clone)").GetComponent<RectTransform>();
        Assert.Same(spawn.panel.transform, shown.parent);
        Assert.Contains(shown.GetComponent<Image>().sprite, spawn.images);
        Assert.True(Math.Abs(shown.anchoredPosition.x) <= 400 && Math.Abs(shown.anchoredPosition.y) <= 300);
        Assert.Equal(spawn.sounds[0], Host.played.Last());
        // While an error is open, a frame leaves the load where it is.
        float x = X(spawn.load.transform);
        Host.Step();
        Assert.Equal(x, X(spawn.load.transform));
        // Closing the error lets the load run until the win clip plays, ending near -0.125.
        shown.GetComponent<Buttons>().Destroy_();
        Assert.True(Until(() => Host.played.Contains(spawn.audioSource.clip)));
        Assert.Equal(-0.125f, spawn.load.transform.localPosition.x, 2);
        int errors = Host.played.Count(c => c == spawn.sounds[0]);
        // A 2 s step after the win spawns no further errors.
        Host.Step(2);
        Assert.Equal(errors, Host.played.Count(c => c == spawn.sounds[0]));
        Assert.True(Until(() => Scene == 20));
    }

    [Fact]
    public void Level20RivalFirstRestartsAndPlayerFirstWins()
    {
        LOADXXNG rival = null;
        LOADIING player = null;
        // Player at -0.885 and the rival at the given start; the builder reruns on each reload and
        // reassigns both.
        void Race(float start) => Level(20, () =>
        {
            player = Sounds(Add<LOADIING>(-0.885f));
            player.audioSource = Win(player);
            rival = Add<LOADXXNG>(start);
        });
        // From -0.9, with no click from the player, the rival finishes first. The scene reloads,
        // so rival is replaced while the index stays 20.
        Race(-0.9f);
        var first = rival;
        Assert.True(Until(() => rival != first));
        Assert.Equal(20, Scene);
        // With the rival back at -2, a single click lets the player win.
        Race(-2);
        Click();
        Assert.True(Until(() => Scene == 21, 10));
    }

    [Fact]
    public void Level24LettersFillSlotsAndBackUndoes()
    {
        LOADXXIVNG game = null;
        Buttons key = null;
        Level(24, () =>
        {
            game = Sounds(Add<LOADXXIVNG>());
            game.audioSource = Win(game);
            game.load = new GameObject("load");
            game.allTMPTexts = "LOADXXIVN".Select(c => Add<TextMeshProUGUI>(name: c + "slot")).ToArray();
            key = Add<Buttons>();
            key.LOADXXIVNG = game;
        });
        // Press renames the one key to the letter and fires its string handler, so one Buttons
        // object stands in for every letter key.
        void Press(string name) { key.name = name; key.LogButtonNameString(); }
        Color32 green = new Color32(80, 219, 94, 255), red = new Color32(219, 80, 83, 255);
        // Back on empty slots comes first and must not disturb the letters that follow.
        Press("Back");
        Press("L");
        Press("Q");
        Press("A");
        // L in the first slot is green, while Q and then A are both red, and only one point is
        // scored.
        Assert.True(game.allTMPTexts[0].color == green && game.allTMPTexts[1].color == red && game.allTMPTexts[2].color == red);
        Assert.Equal(1, game.score);
        // One point puts the load at 0.42.
        Assert.Equal(0.42f, X(game.load.transform));
        // Three Backs clear all three slots to grey and return score and load to 0.
        for (int i = 0; i < 3; i++) Press("Back");
        Assert.True(game.allTMPTexts[0].color == new Color32(130, 130, 130, 255));
        Assert.Equal(0, game.score);
        Assert.Equal(0, X(game.load.transform), 4);
        // Typing the whole word scores 9 and wins.
        foreach (char c in "LOADXXIVN") Press(c.ToString());
        Assert.Equal(9, game.score);
        Assert.True(Until(() => Scene == 25, 10));
    }

    [Fact]
    public void Level25ReleasesTheBlocksThenGoesToTheMenu()
    {
        FinalLvl final = null;
        var block = Host.Prefab("Block", typeof(Rigidbody));
        block.GetComponent<Rigidbody>().useGravity = false;
        // Each copy starts with no gravity and this fixed constraint mask, which the level clears
        // when it releases the block.
        block.GetComponent<Rigidbody>().constraints = (RigidbodyConstraints)126;
        Level(25, () =>
        {
            final = Sounds(Add<FinalLvl>());
            final.audioSource = Win(final);
            final.load = Add<Transform>(1).gameObject;
            final.canvas = new GameObject("Canvas");
            final.canvas.SetActive(false);
            final.blockPrefab = block;
        });
        // The canvas appears and the load is hidden once the blocks exist.
        Assert.True(Until(() => final.canvas.activeSelf));
        Assert.False(final.load.activeSelf);
        var blocks = final.blocks.Select(b => b.GetComponent<Rigidbody>()).ToArray();
        // Three blocks, released one at a time. A frame after the first gets gravity, its
        // constraints are cleared and it moves down and towards negative z, while the second is
        // still held.
        Assert.Equal(3, blocks.Length);
        Assert.True(Until(() => blocks[0].useGravity));
        Host.Step();
        Assert.True(blocks[0].constraints == 0 && blocks[0].velocity.y < 0 && blocks[0].velocity.z < 0);
        Assert.False(blocks[1].useGravity);
        Assert.Contains(final.sounds[0], Host.played);
        Assert.True(Until(() => blocks[2].useGravity));
        Assert.True(Until(() => Host.played.Contains(final.audioSource.clip)));
        Assert.True(Until(() => Scene == 0, 10));
        // One sounds[0] per released block.
        Assert.Equal(blocks.Length, Host.played.Count(c => c == final.sounds[0]));
    }

    [Fact]
    public void SliderMovesThePanel()
    {
        SliderControlPanel control = null;
        Level(17, () =>
        {
            control = Add<SliderControlPanel>();
            control.slider = Add<Slider>();
            control.panel = Add<RectTransform>(5);
        });
        // 0.955 gives an anchored y of -780 (to one decimal) and leaves x at its starting 5.
        control.slider.value = 0.955f;
        Host.Step();
        Assert.Equal(-780, control.panel.anchoredPosition.y, 1);
        Assert.Equal(5, control.panel.anchoredPosition.x);
        // A value of 2, outside a slider's default 0 to 1 range, gives -650.
        control.slider.value = 2;
        Host.Step();
        Assert.Equal(-650, control.panel.anchoredPosition.y);
    }
}
