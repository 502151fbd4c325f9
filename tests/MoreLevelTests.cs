/*
 * Plays the physics- and pointer-driven levels (Pong, a drag puzzle, a pump, a cannon, a swipe
 * puzzle, a flyer and a snake), plus the error sound that outlives its object. Builders place
 * solid or trigger boxes with Game.Box and bodies with Game.Body in world units, and Mouse turns
 * world points into pixels. Several tests run a level twice, once to a win and once to a failure.
 * The failure shows as the builder's field pointing at a new object after the reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MoreLevelTests
{
    PongBall ball;
    Rigidbody body;
    PongPlatform platform;

    /// <summary>
    /// Walls 0.2 wide stand at x = ±2.6, a top bar at y = 4, a kinematic 1.5-wide platform at y =
    /// -4 and one trigger brick tagged Meteor at (2, 2). The ball is 0.2 across and has no gravity.
    /// </summary>
    void Pong() => Level(13, () =>
    {
        Camera();
        ball = Sounds(Add<PongBall>());
        body = Body(ball, 0.2f);
        body.useGravity = false;
        ball.audioSource = Win(ball);
        Box("WallL", -2.6f, 0, 0.2f, 10);
        Box("WallR", 2.6f, 0, 0.2f, 10);
        Box("LoadBackground", 0, 4, 5, 0.2f);
        platform = Add<PongPlatform>(0, -4, "Platform");
        Body(platform, 1, true);
        platform.transform.localScale = new Vector3(1.5f, 0.2f, 1);
        Box("Brick", 2, 2, 0.5f, 0.5f, true, "Meteor");
    });

    /// <summary>
    /// Places the ball with the given velocity and waits up to 100 frames for any new played clip,
    /// taken as the sign of a hit.
    /// </summary>
    void Throw(float x, float y, float vx, float vy)
    {
        ball.transform.position = new Vector3(x, y, 0);
        body.velocity = new Vector3(vx, vy, 0);
        int bounces = Host.played.Count;
        Assert.True(Until(() => Host.played.Count > bounces, 100));
    }

    [Fact]
    public void Level13BallBouncesBreaksBricksAndIsLost()
    {
        Pong();
        // At the start the ball heads up at speed 5.
        Assert.True(body.velocity.y > 0);
        Assert.Equal(5, body.velocity.magnitude, 3);
        // Off the left wall it leaves at 45 degrees up and to the right, (1, 1) scaled to length
        // 5; the right wall mirrors this.
        Throw(-2, 0, -5, 0);
        Assert.Equal(new Vector3(1, 1, 0).normalized * 5, body.velocity);
        Throw(2, 0, 5, 0);
        Assert.Equal(new Vector3(-1, 1, 0).normalized * 5, body.velocity);
        // The top bar sends the ball down, and the platform under x = 0 sends it up.
        Throw(0, 3, 0, 5);
        Assert.True(body.velocity.y < 0);
        Throw(0, -3, 0, -5);
        Assert.True(body.velocity.y > 0);
        // Holding at x = 4 stops the platform at 1.75, where its half width of 0.75 meets the
        // wall's inner face (2.6 - 0.1 = 2.5).
        Mouse(4, 0, true);
        Host.Step();
        Assert.Equal(1.75f, X(platform));
        // Moving without the button held leaves the platform in place.
        Mouse(-1, 0, false);
        Host.Step();
        Assert.Equal(1.75f, X(platform));
        // Hitting the brick at (2, 2) plays sounds[0] and wins.
        Throw(2, 1, 0, 5);
        Assert.Same(ball.sounds[0], Host.played.Last());
        Assert.True(Until(() => Scene == 14, 10));

        Pong();
        var first = ball;
        // Second run: the platform is held far left while the ball falls straight down at x = 0,
        // so the ball is missed and the level restarts.
        Mouse(-1.75f, 0, true);
        body.velocity = new Vector3(0, -5, 0);
        Assert.True(Until(() => ball != first, 200));
    }

    [Fact]
    public void Level14PieceDraggedOntoItsPlaceSnapsAndWins()
    {
        PuzzleTest piece = null;
        Level(14, () =>
        {
            Camera();
            piece = Sounds(Add<PuzzleTest>(-2, 0, "A"));
            Body(piece).useGravity = false;
            piece.audioSource = Win(piece);
            Box("APlace", 2, 0, 1, 1, false, "Meteor");
        });
        // Grabbing 0.2 left of the piece's centre and dragging to x = 1 puts it at 1.2, keeping
        // the grab offset.
        Mouse(-2.2f, 0, true);
        Host.Step();
        Mouse(1, 0.3f, true);
        Host.Step();
        Assert.Equal(1.2f, X(piece), 4);
        Assert.False(piece.Check);
        // On the next frame the piece, now overlapping APlace at (2, 0), snaps onto it, turns
        // kinematic, plays sounds[0] and removes the place.
        Host.Step();
        Assert.True(piece.Check && piece.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains(piece.sounds[0], Host.played);
        Assert.Equal(new Vector3(2, 0, 0), piece.transform.position);
        Assert.Null(GameObject.Find("APlace"));
        Assert.True(Until(() => Scene == 15, 10));
    }

    [Fact]
    public void Level17PumpPushesTheDriftingLoad()
    {
        LOADXVIING pump = null;
        Level(17, () =>
        {
            Camera();
            pump = Sounds(Add<LOADXVIING>(0, 0.961715f));
            Body(pump, 1, true);
            pump.audioSource = Win(pump);
            pump.load = Add<Transform>(-1.6f).gameObject;
            Box("Air", 0, 2.2f, 0.5f, 0.5f, true);
        });
        // The load drifts 0.002 left on the first frame.
        Assert.Equal(-1.602f, X(pump.load.transform), 4);
        // A click at (3, 0), off the pump, leaves it at its start height.
        Click(3, 0);
        Assert.Equal(0.961715f, Y(pump));
        // Each cycle presses on the pump at y = 1, drags up so it clamps at maxY, releases low so
        // it drops to minY, then steps a frame. Three cycles give three sounds[0] and the win.
        for (int i = 0; i < 3; i++)
        {
            Mouse(0, 1, true);
            Host.Step();
            Mouse(0, 3, true);
            Host.Step();
            Assert.Equal(pump.maxY, Y(pump));
            Mouse(0, -3, false);
            Host.Step();
            Assert.Equal(pump.minY, Y(pump));
            Host.Step();
        }
        Assert.Equal(3, Host.played.Count(c => c == pump.sounds[0]));
        Assert.True(Until(() => Scene == 18, 10));
    }

    LOADXVIIING gun;

    /// <summary>
    /// The gun sits on Ground at x = -3; Finish is a trigger up and to the right, and the Wall
    /// trigger lies between them.
    /// </summary>
    void Gun() => Level(18, () =>
    {
        gun = Sounds(Add<LOADXVIIING>(-3));
        Body(gun, 0.5f);
        gun.audioSource = Win(gun);
        gun.os1 = new GameObject("os1");
        gun.blockPrefab = Host.Prefab("Block");
        gun.moveDistance = 8;
        gun.speedMove = 20;
        Box("Ground", -3, -0.75f);
        Box("Finish", 0.26f, 1.6f, 1, 1, true);
        Box("Wall", -1.5f, 0.5f, 0.5f, 0.5f, true);
    });

    [Fact]
    public void Level18AngleAndPowerShootIntoFinishOrRestart()
    {
        Gun();
        // With the wall disabled, the angle of os1 is allowed to pass 43.9 degrees before the
        // first click fixes it.
        GameObject.Find("Wall").SetActive(false);
        Assert.True(Until(() => gun.os1.transform.eulerAngles.z > 43.9f));
        Click();
        float angle = gun.os1.transform.eulerAngles.z;
        // Eighteen frames later a second click fires. The launch x speed must be 8 · cos(angle),
        // about 5.75 at 44 degrees.
        for (int i = 0; i < 18; i++) Host.Step();
        Click();
        Assert.Equal(8 * Mathf.Cos(angle * Mathf.Deg2Rad), gun.GetComponent<Rigidbody>().velocity.x, 2);
        // Firing hides os1 and spawns a block.
        Assert.False(gun.os1.activeSelf);
        Assert.NotNull(GameObject.Find("Block(Clone)"));
        Assert.True(Until(() => Scene == 19));

        // Second run: two clicks straight away, with the wall in place, must lead to a restart
        // within 200 frames.
        Gun();
        var first = gun;
        Click();
        Click();
        Assert.True(Until(() => gun != first, 200));
    }

    [Fact]
    public void ErrorSoundOutlivesItsObject()
    {
        ErrorSound error = null;
        Level(19, () =>
        {
            error = Sounds(Add<ErrorSound>());
            error.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Box("Cursor", 3, 0).AddComponent<Rigidbody>().useGravity = false;
        });
        // Moving the cursor box from x = 3 onto the error's trigger plays sounds[0].
        GameObject.Find("Cursor").transform.position = Vector3.zero;
        Host.Step();
        Assert.Contains(error.sounds[0], Host.played);
        // After the error object is destroyed, a tempAudio object is left behind, and it is gone
        // after a 0.3 s step.
        Object.Destroy(error.gameObject);
        Host.Step();
        Assert.NotNull(GameObject.Find("tempAudio"));
        Host.Step(0.3f);
        Assert.Null(GameObject.Find("tempAudio"));
    }

    [Fact]
    public void Level21SwipesMoveBlocksAlongTheirAxis()
    {
        LOADXXING puzzle = null;
        Level(21, () =>
        {
            Camera();
            puzzle = Sounds(Add<LOADXXING>());
            puzzle.audioSource = Win(puzzle);
            // load is tagged X and red is tagged Y; the asserts show X blocks moving sideways and
            // Y blocks up and down.
            puzzle.load = Box("load", 2.5f, 0, tag: "X");
            Box("red", 3.5f, 0, tag: "Y");
        });
        void Swipe(float x, float y, float dx, float dy)
        {
            Mouse(x, y, true);
            Host.Step();
            Mouse(x + dx, y + dy, false);
            Host.Step();
        }
        var red = GameObject.Find("red").transform;
        // load cannot move right while red sits next to it at 3.5.
        Swipe(2.5f, 0, 1, 0);
        Assert.Equal(2.5f, X(puzzle.load.transform));
        // A mostly sideways swipe followed by an upward swipe leaves red at (3.5, 1); a further
        // upward swipe keeps it at 1.
        Swipe(3.5f, 0, 1, 0.2f);
        Swipe(3.5f, 0, 0, 1);
        Assert.Equal(new Vector3(3.5f, 1, 0), red.position);
        Swipe(3.5f, 1, 0, 1);
        Assert.Equal(1, Y(red));
        // With the way clear, two rightward swipes, the second from load's new spot at 3.5, bring
        // it to 4.5 and win.
        Swipe(2.5f, 0, 1, 0);
        Swipe(3.5f, 0, 1, 0);
        Assert.Equal(4.5f, X(puzzle.load.transform));
        Assert.True(Until(() => Scene == 22, 10));
    }

    [Fact]
    public void Level22FliesThroughGapsWinsOrCrashes()
    {
        LOADXXIING bird = null;
        // The bird starts at x = 27 with no gravity; Gap is a trigger at x = 28, and Pipe is a
        // solid box at the given x.
        void Build(float wall) => Level(22, () =>
        {
            bird = Sounds(Add<LOADXXIING>(27));
            Body(bird, 0.25f).useGravity = false;
            bird.blockPrefab = Host.Prefab("Block");
            bird.audioSource = Win(bird);
            Box("Gap", 28, 0, 0.5f, 3, true);
            Box("Pipe", wall, 0);
        });
        // With the pipe far away at 40, the bird waits in place through the first frame.
        Build(40);
        Host.Step();
        Assert.Equal(new Vector3(27, 0, 0), bird.transform.position);
        // A click lifts the bird and turns gravity on. Passing plays sounds[1], then the win clip,
        // after which the bird holds still and more than 100 blocks are left.
        Click();
        Assert.True(Y(bird) > 0 && bird.GetComponent<Rigidbody>().useGravity);
        Assert.True(Until(() => Host.played.Contains(bird.sounds[1])));
        Assert.True(Until(() => Host.played.Contains(bird.audioSource.clip)));
        float y = Y(bird);
        Host.Step();
        Assert.Equal(y, Y(bird));
        Assert.True(GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Block(Clone)") > 100);
        Assert.True(Until(() => Scene == 23, 10));

        // With the pipe at 27.5, its box overlaps the bird's path at once, so a click ends in a
        // restart within 50 frames.
        Build(27.5f);
        var first = bird;
        Click();
        Assert.True(Until(() => bird != first, 50));
    }

    [Fact]
    public void Level23TurnsLeftHeldRightReleasedCrashesOrWins()
    {
        LOADXXIIING snake = null;
        // The snake starts at the origin, kinematic and 0.2 across; Wall is solid at (0.8, -0.8)
        // and Exit is a trigger at (0.8, 0.8).
        void Build() => Level(23, () =>
        {
            snake = Add<LOADXXIIING>();
            Body(snake, 0.2f, true);
            snake.tail = Host.Prefab("Tail");
            snake.audioSource = Win(snake);
            Box("Wall", 0.8f, -0.8f, 0.3f, 0.3f);
            Box("Exit", 0.8f, 0.8f, 0.3f, 0.3f, true);
        });
        Build();
        Host.Step();
        Assert.Equal(Vector3.zero, snake.transform.position);
        // Holding the button turns the snake left: after five frames it points more than 20
        // degrees up, has climbed above 0 and has left over four tail pieces, and it goes on to
        // reach Exit.
        Mouse(0, 0, true);
        for (int i = 0; i < 5; i++) Host.Step();
        Assert.True(snake.transform.eulerAngles.z > 20 && Y(snake) > 0);
        Assert.True(GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Tail(Clone)") > 4);
        Assert.True(Until(() => Scene == 24, 100));

        Build();
        var first = snake;
        // A click ends with the button released, so the snake turns right towards Wall and the
        // level restarts.
        Click();
        Assert.True(Until(() => snake != first, 100));
    }
}
