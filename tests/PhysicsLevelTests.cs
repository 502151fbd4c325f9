/*
 * Level tests that build a scene through Game's static helpers, then drive it with simulated mouse
 * input and Host.Step frames. Each Level call takes a number and a setup callback that places the
 * camera, the level object, its win sound and any colliders. Assertions check transforms, tagged
 * objects, clips recorded in Host.played, and Scene moving on to the next number. Until polls a
 * condition, so it is used for outcomes that take several frames. Several tests rebuild a level
 * and treat a new component instance as proof of a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PhysicsLevelTests
{
    [Fact]
    public void Level3HandleDraggedToTheRightEdgeWins()
    {
        LOADIIING handle = null;
        Level(3, () =>
        {
            Camera();
            handle = Add<LOADIIING>(-3.875f);
            handle.gameObject.AddComponent<BoxCollider>();
            handle.audioSource = Win(handle);
        });
        Mouse(2, 2, true);
        Host.Step();
        Mouse(4, 2, true);
        Host.Step();
        Click(4, 2);
        Assert.Equal(-3.875f, X(handle));
        Mouse(-3.875f, 0, true);
        Host.Step();
        Mouse(-3, 0, true);
        Host.Step();
        // -3.4375 is halfway between the start -3.875 and the cursor at -3, so the handle trails
        // the drag instead of jumping to it.
        Assert.Equal(-3.4375f, X(handle), 4);
        Mouse(5, 0, true);
        Host.Step();
        // The cursor is at 5, but the handle stops at -0.125, which the test treats as the right
        // edge.
        Assert.Equal(-0.125f, X(handle));
        Assert.True(Until(() => Scene == 4, 10));
    }

    [Fact]
    public void Level4MeteorsFallAreClickedAndResetTheGrowingBar()
    {
        LOADIVNG bar = null;
        MeteorSpawner spawner = null;
        // The prefab carries the "Meteor" tag, so FindGameObjectsWithTag counts both spawned and
        // hand-placed meteors.
        var meteor = Host.Prefab("Meteor", typeof(BoxCollider), typeof(Rigidbody), typeof(Meteor));
        meteor.tag = "Meteor";
        meteor.GetComponent<Meteor>().explosion = Host.Prefab("Boom");
        Sounds(meteor.GetComponent<Meteor>());
        Level(4, () =>
        {
            Camera();
            bar = Add<LOADIVNG>();
            bar.transform.position = new Vector3(-1.875f, 0, 4.4f);
            bar.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            bar.audioSource = Win(bar);
            spawner = Add<MeteorSpawner>();
            spawner.transform.position = new Vector3(0, 30, 4.4f);
            spawner.meteorPrefab = meteor;
            spawner.spawnRate = 0.5f;
        });
        // Right after loading, exactly one meteor exists, and its x lies within ±1.9.
        Assert.InRange(X(GameObject.FindGameObjectsWithTag("Meteor").Single().transform), -1.9f, 1.9f);
        for (int i = 0; i < 25; i++) Host.Step();
        var meteors = GameObject.FindGameObjectsWithTag("Meteor");
        // With spawnRate 0.5, 25 frames give one more meteor, and the first has dropped below its
        // spawn height of 30.
        Assert.Equal(2, meteors.Length);
        Assert.True(Y(meteors[0].transform) < 29);
        // The spawner is destroyed so no new meteor can change the counts the clicks check.
        Object.Destroy(spawner.gameObject);
        var at = meteors[0].transform.position;
        Click(at.x, at.y);
        // The explosion clone appears at the clicked meteor's height, and the meteor's first sound
        // is recorded.
        Assert.Equal(Y(meteors[0].transform), Y(GameObject.Find("Boom(Clone)").transform));
        Assert.Contains(meteor.GetComponent<Meteor>().sounds[0], Host.played);
        Assert.Single(GameObject.FindGameObjectsWithTag("Meteor"));
        Click(X(meteors[1].transform), Y(meteors[1].transform));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Meteor"));

        // The bar has grown past 0.5 on x while the meteors fell.
        Assert.True(bar.transform.localScale.x > 0.5f);
        // The meteor is placed one unit above the bar, so it falls into the bar's trigger and
        // resets its width to 0.1.
        var hit = Object.Instantiate(meteor, bar.transform.position + Vector3.up, Quaternion.identity);
        Assert.True(Until(() => bar.transform.localScale.x == 0.1f));
        Host.Step();
        // One frame after the reset, the whole scale is fixed at (0.1, 0.35, -0.16).
        Assert.Equal(new Vector3(0.1f, 0.35f, -0.16f), bar.transform.localScale);
        Assert.True(Until(() => GameObject.FindGameObjectsWithTag("Meteor").Length == 0));
        Assert.True(Until(() => Scene == 5));
    }

    LOADVNG runner;
    /// <summary>
    /// Builds a runner level with two Ground boxes centred at pitX - 2 and pitX + 2.5, leaving the
    /// gap the test calls the pit.
    /// </summary>
    void Runner(int level, float pitX) => Level(level, () =>
    {
        runner = Sounds(Add<LOADVNG>(-2, 0.125f));
        Body(runner, 0.25f);
        runner.blockPrefab = Host.Prefab("Block");
        runner.audioSource = Win(runner);
        Box("G1", pitX - 2, -0.5f, 4, tag: "Ground");
        Box("G2", pitX + 2.5f, -0.5f, 4, tag: "Ground");
    });

    [Fact]
    public void Level5JumpsThePitOrFallsAndRestarts()
    {
        Runner(5, -0.6f);
        // The first click leaves the runner at its start height, so it does not jump.
        Click();
        Assert.Equal(0.125f, Y(runner), 2);
        Assert.True(Until(() => X(runner) >= -1.2f));
        Click();
        Assert.True(Y(runner) > 0.2f && !runner.canJump);
        Click();
        Assert.True(Until(() => runner.canJump));
        Assert.Single(Host.played.Where(c => c == runner.sounds[0]));
        Assert.True(Until(() => Scene == 6));

        // Rebuilt with no input, the level must restart, which shows up as a new runner instance.
        Runner(5, -0.6f);
        var first = runner;
        Assert.True(Until(() => runner != first));
    }

    [Fact]
    public void Level8TallBarTipsOntoFinishShortOneRestarts()
    {
        LOADVIIING bar = null;
        void Build() => Level(8, () =>
        {
            bar = Add<LOADVIIING>(-2);
            Body(bar, 1, true);
            bar.audioSource = Win(bar);
            Box("End", 0.5f, 0, 1, 1, true, "Finish");
        });
        Build();
        Mouse(0, 0, true);
        // Holding the button for 40 frames grows the bar to a height of 5.
        for (int i = 0; i < 40; i++) Host.Step();
        Assert.Equal(5, bar.transform.localScale.y, 3);
        Mouse(0, 0, false);
        Assert.True(Until(() => Scene == 9));

        // A short click grows the bar too little to reach the Finish box, so the level restarts.
        Build();
        var first = bar;
        Click();
        Assert.True(Until(() => bar != first));
    }

    [Fact]
    public void Level9CreepsOnlyOverADraggedPlatform()
    {
        LOADIXNG bar = null;
        GameObject platform = null;
        Level(9, () =>
        {
            Camera();
            bar = Add<LOADIXNG>(-1);
            Body(bar, 1, true);
            bar.audioSource = Win(bar);
            platform = Box("Platform", 2, -2, 3, 1, true);
            platform.AddComponent<MovePlatform>();
        });
        // Without the platform under it, the bar stays at -1.
        Host.Step();
        Assert.Equal(-1, X(bar));
        Mouse(2.2f, -2, true);
        Host.Step();
        Mouse(-0.8f, 0, true);
        Host.Step();
        // The drag moves the cursor by (-3, +2), so the platform's centre moves from (2, -2) to
        // (-1, 0).
        Assert.Equal(-1, X(platform.transform), 4);
        Assert.Equal(0, Y(platform.transform), 4);
        Mouse(-0.8f, 0, false);
        Assert.True(Until(() => Scene == 10));
    }

    [Fact]
    public void Level10WinsWhenAllRocksAreClicked()
    {
        LOADXNG level = null;
        Level(10, () =>
        {
            Camera();
            level = Add<LOADXNG>();
            level.audioSource = Win(level);
            foreach (var x in new[] { -1, 1 }) Box("Rock", x, 0, tag: "Meteor").AddComponent<DestroyOnClick>();
        });
        // A click on empty space removes nothing.
        Click(3, 3);
        Click(-1, 0);
        Assert.Single(GameObject.FindGameObjectsWithTag("Meteor"));
        Assert.DoesNotContain(level.audioSource.clip, Host.played);
        Click(1, 0);
        Assert.True(Until(() => Scene == 11, 10));
    }

    [Fact]
    public void Level12JumpsFromGroundCameraFollowsAndFallRestarts()
    {
        LOADXIING runner = null;
        Camera camera = null;
        // The ground is centred at groundEnd - 5, so groundEnd places its right end relative to
        // the runner's start x of 47.5.
        void Build(float groundEnd) => Level(12, () =>
        {
            camera = Camera();
            var follow = camera.gameObject.AddComponent<CameraMove>();
            runner = Sounds(Add<LOADXIING>(47.5f, 0.125f));
            follow.target = runner.transform;
            Body(runner, 0.25f);
            runner.blockPrefab = Host.Prefab("Block");
            runner.audioSource = Win(runner);
            Box("Ground", groundEnd - 5, -0.5f, 10, tag: "Ground");
        });
        Build(53);
        Click();
        Assert.True(Y(runner) > 0.2f && !runner.canJump);
        Click();
        Assert.True(Until(() => runner.canJump));
        Assert.Single(Host.played.Where(c => c == runner.sounds[0]));
        // The win clip is recorded by the time the camera has followed the runner to x 48.9–49.
        Assert.True(Until(() => Host.played.Contains(runner.audioSource.clip)));
        Assert.InRange(X(camera), 48.9f, 49);
        Assert.True(Until(() => Scene == 13));

        // With the ground ending at 48, the runner falls below y 0, and the click then plays no
        // jump sound.
        Build(48);
        var first = runner;
        Assert.True(Until(() => Y(runner) < 0));
        Click();
        Assert.Empty(Host.played.Where(c => c == runner.sounds[0]));
        Assert.True(Until(() => runner != first));
    }
}
