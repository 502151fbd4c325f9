/*
 * Covers the menu and the in-level HUD buttons. Each HUD test builds a scene holding the Buttons
 * canvas with its texts and panels, plus a self-moving LOADING bar whose motion shows whether the
 * game is paused. Hud stores the built objects in fields, so after a reload they refer to the new
 * scene's objects.
 */
using TMPro;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void PlayLoadsLevel1()
    {
        SceneLoader menu = null;
        Level(0, () => menu = Add<SceneLoader>());
        menu.PlayPressed();
        Host.Step();
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void MoveToPositionSetsWorldPosition()
    {
        ObjectMover mover = null;
        // With the parent at (1, 1, 0), setting world (2, 3, 4) gives local (2 - 1, 3 - 1, 4) =
        // (1, 2, 4).
        Level(1, () => (mover = Add<ObjectMover>()).transform.parent = Add<Transform>(1, 1));
        mover.MoveToPosition(new Vector3(2, 3, 4));
        Assert.Equal(new Vector3(2, 3, 4), mover.transform.position);
        Assert.Equal(new Vector3(1, 2, 4), mover.transform.localPosition);
    }

    Buttons hud;
    LOADING bar;

    void Hud(int index) => Level(index, () =>
    {
        hud = Add<Buttons>(name: "Canvas");
        hud.lvlName = Add<TextMeshProUGUI>();
        hud.helpTxt = Add<TextMeshProUGUI>();
        hud.menu = new GameObject("Menu");
        hud.menu.SetActive(false);
        hud.helpWindow = new GameObject("Help");
        hud.pause = new GameObject("Pause");
        bar = Add<LOADING>(-1);
        bar.blockPrefab = Host.Prefab("Block");
    });

    [Fact]
    public void HudShowsNameAndHintAndPauses()
    {
        Hud(3);
        // The level name is the scene's name from the build list, Scene3 here.
        Assert.Equal("Scene3", hud.lvlName.text);
        Assert.StartsWith("Дерни полоску", hud.helpTxt.text);
        hud.helpOff();
        Assert.False(hud.helpWindow.activeSelf);
        hud.helpOn();
        Assert.True(hud.helpWindow.activeSelf);

        // Opening the menu hides the pause button and freezes the bar for a frame; closing it
        // shows the button again and the bar moves on.
        hud.menuOn();
        float x = bar.transform.position.x;
        Host.Step();
        Assert.True(hud.menu.activeSelf && !hud.pause.activeSelf);
        Assert.Equal(x, bar.transform.position.x);
        hud.menuOff();
        Host.Step();
        Assert.True(!hud.menu.activeSelf && hud.pause.activeSelf);
        Assert.True(bar.transform.position.x > x);
    }

    [Fact]
    public void HudButtonsLoadScenesQuitAndDestroy()
    {
        Hud(4);
        var first = hud;
        hud.RestartLevel();
        Host.Step();
        Assert.Equal(4, Scene);
        // Restart reloads scene 4, and the rerun builder makes a new hud.
        Assert.NotSame(first, hud);

        hud.LevelChose();
        Host.Step();
        Assert.Equal(26, Scene);
        Hud(4);
        hud.MainMenu();
        Host.Step();
        Assert.Equal(0, Scene);

        Hud(4);
        hud.name = "7";
        // LoadLevel reads the button object's name, "7", as the scene index.
        hud.LoadLevel();
        Host.Step();
        Assert.Equal(7, Scene);

        Hud(4);
        hud.ExitGame();
        // ExitGame sets Host.quit, and Destroy_ removes the whole Canvas object.
        Assert.True(Host.quit);
        hud.Destroy_();
        Assert.Null(GameObject.Find("Canvas"));
    }
}
