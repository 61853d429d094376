// The host's part, as Unity does it, for the game's own path: the name screen, the menu, the
// generators minigame, the win screen and on to the lobby. Engine scenes are not written, so each
// scene's objects are built here when it loads (blank materials where the art is missing); the
// host feeds keys and clicks and steps frames, and all else is the scripts in src/ running in the
// Unity stand-in (stubs/). Run: dotnet run --project example -- Ann
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

string playerName = args.Length > 0 ? args[0] : "Ann";
var shown = new Dictionary<Func<string>, string>();
int sceneFrames = 0;

SceneManager.sceneLoaded += (scene, mode) =>
{
    Console.WriteLine("Scene loaded: " + scene.name);
    shown.Clear();
    sceneFrames = 0;
    if (scene.name == "NameScreen") NameScreen();
    if (scene.name == "MainMenu") Menu();
    if (scene.name == "GenoGame") Generators();
    if (scene.name == "Win") Win();
};

SceneManager.LoadScene("NameScreen");
for (int frame = 0; SceneManager.GetActiveScene().name != "Lobby" && frame < 10000; frame++)
{
    string scene = SceneManager.GetActiveScene().name;
    if (scene == "NameScreen" && sceneFrames == 1)
    {
        Object.FindObjectOfType<TMP_InputField>().text = playerName;
        Input.Press(KeyCode.Return);
    }
    if (scene == "MainMenu" && sceneFrames == 1)
    {
        Object.FindObjectOfType<Button>().onClick.Invoke();
    }
    var generator = Object.FindObjectsOfType<GenoScript>().FirstOrDefault(g => g.GetComponent<Collider>().enabled);
    if (generator)
    {
        Camera.main.transform.LookAt(generator.transform.position, Vector3.up);
        Input.PressMouse(0);
    }
    sceneFrames++;
    Host.Step(0.05f);
    Input.Release(KeyCode.Return);
    Input.ReleaseMouse(0);
    foreach (var text in shown.Keys.ToList())
    {
        if (text() != shown[text]) Console.WriteLine("  " + (shown[text] = text()));
    }
}

GameObject Make(string name, float x = 0, float y = 0, float z = 0)
{
    var gameObject = new GameObject(name);
    gameObject.transform.position = new Vector3(x, y, z);
    return gameObject;
}

T Text<T>(string name) where T : TMP_Text, new()
{
    var text = Make(name).AddComponent<T>();
    shown[() => text.text] = "";
    return text;
}

void NameScreen()
{
    var field = Make("Name Field").AddComponent<TMP_InputField>();
    shown[() => field.text] = "";
    Make("Name Screen").AddComponent<EnterNameScript>().inputField = field;
}

void Menu()
{
    var loadScreen = Make("Load Screen");
    loadScreen.SetActive(false);
    loadScreen.AddComponent<LoadHeadRotate>();
    var start = Make("Start");
    start.AddComponent<Button>();
    var button = start.AddComponent<StartButton>();
    (button.LoadScreen, button.SceneToLoad) = (loadScreen, "GenoGame");
}

void Generators()
{
    Make("Cursor").AddComponent<CursorController>();
    var player = Make("Player");
    player.tag = "Player";
    player.AddComponent<CharacterController>();
    player.AddComponent<PlayerScript>().GenoGame = true;
    var camera = Make("Main Camera", 0, 1, 0);
    camera.tag = "MainCamera";
    camera.AddComponent<Camera>();
    var controller = Make("Geno Game").AddComponent<GenoGameController>();
    (controller.TimeText, controller.GenoText) = (Text<TMP_Text>("Time"), Text<TMP_Text>("Count"));
    for (int i = 0; i < 5; i++)
    {
        var generator = Make("Generator " + i, i * 3 - 6, 1, 6);
        generator.AddComponent<BoxCollider>();
        generator.AddComponent<MeshRenderer>();
        var script = generator.AddComponent<GenoScript>();
        (script.GGC, script.GoodGenMat) = (controller, new Material());
    }
}

void Win() => Make("Win").AddComponent<WinScript>().winText = Text<TextMeshPro>("Greeting");
