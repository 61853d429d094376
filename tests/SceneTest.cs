using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for each test: an empty scene to start, objects built as a scene holds them,
/// input fed and frames stepped. The scenes that load are kept in loaded.
/// </summary>
public abstract class SceneTest
{
    protected const float Frame = 0.125f;
    protected readonly List<string> loaded = new List<string>();

    protected SceneTest()
    {
        Host.Reset();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
    }

    protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    protected static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new() =>
        Make(name, x, y, z).AddComponent<T>();

    protected static T Box<T>(string name, float x, float y, float z, bool trigger = false) where T : Component, new()
    {
        var gameObject = Make(name, x, y, z);
        gameObject.AddComponent<BoxCollider>().isTrigger = trigger;
        return gameObject.AddComponent<T>();
    }

    /// <summary>The player (PlayerScript, CharacterController), a cursor controller and the main camera at eye height.</summary>
    protected static PlayerScript Player()
    {
        Add<CursorController>("Cursor");
        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        var camera = Add<Camera>("Main Camera", 0, 1, 0);
        camera.tag = "MainCamera";
        var script = player.AddComponent<PlayerScript>();
        script.CameraTrans = camera.transform;
        return script;
    }

    protected static void Click()
    {
        Input.PressMouse(0);
        Host.Step(Frame);
        Input.ReleaseMouse(0);
    }

    /// <summary>Turns the main camera toward target and clicks.</summary>
    protected static void ClickAt(Component target)
    {
        Camera.main.transform.LookAt(target.transform.position, Vector3.up);
        Click();
    }

    protected static void Tap(KeyCode key)
    {
        Input.Press(key);
        Host.Step(Frame);
        Input.Release(key);
    }

    protected static AudioClip Clip(float length) => new AudioClip { length = length };

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f);
}
