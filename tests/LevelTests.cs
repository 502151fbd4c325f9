/*
 * Plays the first two levels end to end: a bar that moves by itself and lays blocks, and a bar
 * moved by clicks while a tap effect spawns under the pointer and fades. Each test waits for the
 * win clip, then for the next scene index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void Level1MovesLayingBlocksAndWins()
    {
        LOADING bar = null;
        var block = Host.Prefab("Block");
        block.tag = "Block";
        Level(1, () =>
        {
            bar = Add<LOADING>(1.6f);
            bar.blockPrefab = block;
            bar.audioSource = Win(bar);
        });
        // The win clip plays only after the bar passes 1.755, by which point it has left three
        // blocks.
        Assert.True(Until(() => Host.played.Contains(bar.audioSource.clip)));
        Assert.True(bar.transform.position.x > 1.755f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Block").Length);
        // One frame after the win the scene is still 1; it must change within 10 more.
        Host.Step();
        Assert.Equal(1, Scene);
        Assert.True(Until(() => Scene == 2, 10));
    }

    [Fact]
    public void Level2ClicksMoveTheBarAndTapEffectsFade()
    {
        LOADIING bar = null;
        Tap tap = null;
        var effect = Host.Prefab("Effect", typeof(RectTransform), typeof(Image));
        Level(2, () =>
        {
            bar = Sounds(Add<LOADIING>(-0.9f));
            bar.audioSource = Win(bar);
            tap = Add<Tap>();
            tap.panel = new GameObject("Panel", typeof(RectTransform));
            tap.tapEffectPrefab = effect;
            tap.effectDuration = 0.1f;
        });
        Click(2, 1);
        var spawned = GameObject.Find("Effect(Clone)");
        Assert.Same(tap.panel.transform, spawned.transform.parent);
        // Click(2, 1) is pixel (500 + 200, 500 + 100) = (700, 600), which becomes the effect's
        // local position under the panel.
        Assert.Equal(new Vector3(700, 600), spawned.transform.localPosition);
        Assert.True(spawned.transform.localScale.x > 1 && spawned.GetComponent<Image>().color.a < 1);
        Click();
        // Two clicks move the bar from -0.9 to -0.88, 0.01 each, with a sound each and no win yet.
        Assert.Equal(-0.88f, bar.transform.position.x, 4);
        Assert.Equal(2, Host.played.Count(c => c == bar.sounds[0]));
        Assert.DoesNotContain(bar.audioSource.clip, Host.played);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Effect(Clone)"));
        // A step of effectDuration (0.1 s) plus one more frame removes both effects.
        Host.Step(0.1f);
        Host.Step();
        Assert.Null(GameObject.Find("Effect(Clone)"));

        Click();
        Assert.Contains(bar.audioSource.clip, Host.played);
        Assert.True(Until(() => Scene == 3, 10));
    }
}
