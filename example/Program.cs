// The start: does the host's part and no more. It sets the build settings, builds the main menu and
// level 1 as their scenes would be, presses Play and runs level 1 to its win.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

SceneLoader play = null;
LOADING load = null;
Buttons hud = null;
var block = Host.Prefab("Block");
block.tag = "Block";
var win = AudioClip.Create("win", 22050, 1, 44100, false);

// The order of adding gives the build index: the main menu is 0 and level 1, LOADING, is 1.
Host.scenes.Add(("MainMenu", () => play = new GameObject("Play").AddComponent<SceneLoader>()));
Host.scenes.Add(("LOADING", () =>
{
    load = new GameObject("Load").AddComponent<LOADING>();
    load.transform.position = new Vector3(-1.875f, 0, 0);
    load.blockPrefab = block;
    load.audioSource = load.gameObject.AddComponent<AudioSource>();
    load.audioSource.clip = win;
    hud = new GameObject("Canvas").AddComponent<Buttons>();
    hud.lvlName = new GameObject("LvlName").AddComponent<TextMeshProUGUI>();
    hud.helpTxt = new GameObject("HelpTxt").AddComponent<TextMeshProUGUI>();
}));
// Level i gets build index i, so the scene after level 1 exists; LoadScene only logs an error for
// an index outside the list.
for (int i = 2; i <= 25; i++) Host.scenes.Add(("Level " + i, () => { }));
Host.scenes.Add(("LevelSelect", () => { }));

// A load takes effect only in the next Host.Step, so play stays null until that step has run.
SceneManager.LoadScene(0);
Host.Step();
Console.WriteLine($"Scene {SceneManager.GetActiveScene().buildIndex}: {SceneManager.GetActiveScene().name}; Play pressed");
play.PlayPressed();
Host.Step();
Console.WriteLine($"Scene {SceneManager.GetActiveScene().buildIndex}: {hud.lvlName.text}, hint \"{hud.helpTxt.text}\"");
Console.WriteLine($"Bar at x {load.transform.position.x:0.###}");

// Counts from 1 for the step that loaded level 1.
int frames = 1;
while (!Host.played.Contains(win)) { Host.Step(); frames++; }
Console.WriteLine($"Won after {frames} frames: bar at x {load.transform.position.x:0.###}, " +
    $"{GameObject.FindGameObjectsWithTag("Block").Length} blocks laid, win clip of {win.length} s playing");
// Build index 1 is level 1, so this waits for the load that follows the win.
while (SceneManager.GetActiveScene().buildIndex == 1) { Host.Step(); frames++; }
Console.WriteLine($"After {frames} frames the next scene was loaded: {SceneManager.GetActiveScene().buildIndex} ({SceneManager.GetActiveScene().name})");
