/*
 * Builds small scenes for the player and world scripts, then drives keys, mouse movement, clicks
 * and player placement across frames, checking positions, materials, sounds, prefs and the scenes
 * in loaded. Trigger tests move the player's box into a trigger and rely on the entry sent when
 * the boxes start to overlap. Several first add a non-player box with a Rigidbody to show that the
 * script reacts only to the player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Walking and looking, doors, scene doors and the smaller scripts of the world.</summary>
public class WorldTests : SceneTest
{
    [Fact]
    public void PlayerWalksAlongItsFacingSprintsTurnsWithTheMouseAndEscapes()
    {
        // The look script reads sensitivity 2 from prefs.
        PlayerPrefs.SetFloat("Sensitivity", 2);
        var player = Player();
        var look = Add<CameraScript>("Look");
        look.playerTransform = player.transform;
        Host.Step(Frame);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // A mouse move of 360 on x turns the player a quarter turn, from facing +z to facing +x.
        Input.MoveMouse(360, 0);
        Host.Step(Frame);
        Near(Vector3.right, player.transform.forward);
        Input.Press(KeyCode.W);
        // Holding W for 1 s moves 12 units along the new facing, the walk speed of 12.
        Host.Run(1);
        Input.Release(KeyCode.W);
        Near(new Vector3(12, 0, 0), player.transform.position);

        Input.Press(KeyCode.LeftShift);
        Host.Step(Frame);
        Assert.Equal(20, player.WalkSpeed);
        Input.Release(KeyCode.LeftShift);
        Host.Step(Frame);
        Assert.Equal(12, player.WalkSpeed);
        // With GenoGame set, the speed is 15 while Shift is held and 10 once it is released,
        // instead of 20 and 12.
        player.GenoGame = true;
        Tap(KeyCode.LeftShift);
        Assert.Equal(15, player.WalkSpeed);
        Host.Step(Frame);
        Assert.Equal(10, player.WalkSpeed);

        // TestMode stops Escape from leaving for the menu.
        player.TestMode = true;
        Tap(KeyCode.Escape);
        Assert.Empty(loaded);
        player.TestMode = false;
        Tap(KeyCode.Escape);
        Assert.Equal(new[] { "MainMenu" }, loaded);
    }

    [Fact]
    public void RunnerMovesForwardStrafesAndQuitsToTheMenu()
    {
        var runner = Add<PlayerBaldi>("Runner");
        runner.FowardSpeed = 10;
        runner.StrafeSpeed = 4;
        // The runner moves forward at FowardSpeed 10 with no input: 10 units in 1 s.
        Host.Run(1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Near(new Vector3(0, 0, 10), runner.transform.position);
        // A strafes left at StrafeSpeed 4 while forward motion goes on, reaching (-4,0,20) after
        // two seconds; RightArrow brings x back to 0.
        Input.Press(KeyCode.A);
        Host.Run(1);
        Input.Release(KeyCode.A);
        Near(new Vector3(-4, 0, 20), runner.transform.position);
        Input.Press(KeyCode.RightArrow);
        Host.Run(1);
        Input.Release(KeyCode.RightArrow);
        Near(new Vector3(0, 0, 30), runner.transform.position);
        Tap(KeyCode.Q);
        Assert.Equal(new[] { "MainMenu" }, loaded);
    }

    [Fact]
    public void ClassroomDoorOpensOnAClickAndClosesFiveSecondsAfterTheLast()
    {
        Player();
        var door = Box<AudioSource>("Door", 0, 1, 5).gameObject.AddComponent<RegDoor>();
        door.Side1 = Add<MeshRenderer>("Side 1");
        door.Side2 = Add<MeshRenderer>("Side 2");
        door.OpenMat = new Material();
        door.CloseMat = new Material();
        door.OpenAud = Clip(1);
        door.CloseAud = Clip(1);
        var sound = door.GetComponent<AudioSource>();
        // Opening switches both sides to OpenMat.
        ClickAt(door);
        Assert.Same(door.OpenMat, door.Side1.material);
        Assert.Same(door.OpenMat, door.Side2.material);
        Host.Run(3);
        // A second click at 3 s, with the camera still aimed, restarts the 5 s timer, so the door
        // is open just before 8.25 s and closes on that frame.
        Click();
        Host.Run(5 - Frame);
        Assert.True(door.IsOpen);
        Host.Step(Frame);
        Assert.Same(door.CloseMat, door.Side1.material);
        Assert.Same(door.CloseMat, door.Side2.material);
        // Each click plays the open sound, and closing plays the close sound once.
        Assert.Equal(new[] { door.OpenAud, door.OpenAud, door.CloseAud }, sound.played);
    }

    [Fact]
    public void SwingDoorOpensForThePlayerOnlyAndClosesThreeSecondsLater()
    {
        var door = Box<AudioSource>("Swing", 0, 0, 5, trigger: true);
        door.clip = Clip(1);
        var swing = door.gameObject.AddComponent<SwingDoor>();
        swing.Side1 = Add<MeshRenderer>("Side 1");
        swing.Side2 = Add<MeshRenderer>("Side 2");
        swing.Open = new Material();
        swing.Closed = new Material();
        // A crate box inside the trigger also sends the door an entry, which must not open it.
        var crate = Box<Rigidbody>("Crate", 0, 0, 5);
        Host.Step(Frame);
        Assert.False(swing.IsOpen);
        Assert.Empty(door.played);

        // The player arrives a frame later; that entry opens the door and plays the clip once.
        var player = Player();
        player.transform.position = new Vector3(0, 0, 5);
        Host.Step(Frame);
        Assert.Same(swing.Open, swing.Side1.material);
        Assert.Equal(new[] { door.clip }, door.played);
        // The door stays open until 3 s after the player's entry and closes on that frame.
        Host.Run(3 - Frame);
        Assert.True(swing.IsOpen);
        Host.Step(Frame);
        Assert.Same(swing.Closed, swing.Side2.material);
    }

    /// <summary>
    /// Builds a scene door as a trigger box at (0,0,5), puts the player inside it and steps once so
    /// the entry is sent.
    /// </summary>
    static LoadSceneOnTrigger WalkIntoDoor(string name)
    {
        var door = Box<LoadSceneOnTrigger>(name, 0, 0, 5, trigger: true);
        (door.SceneToLoad, door.LoadingScreen) = ("WaterGame", Make("Loading"));
        door.LoadingScreen.SetActive(false);
        Player().transform.position = door.transform.position;
        Host.Step(Frame);
        return door;
    }

    [Fact]
    public void NamedDoorShowsTheLoadingScreenAndLoadsItsScene()
    {
        // A door named Door loads its SceneToLoad and disables its own collider.
        var door = WalkIntoDoor("Door");
        Assert.True(door.LoadingScreen.activeSelf);
        Assert.False(door.GetComponent<Collider>().enabled);
        Assert.Equal(new[] { "WaterGame" }, loaded);
    }

    [Fact]
    public void RandomDoorLoadsOneBuildIndexFromFourToNineAndNothingElse()
    {
        // A door named Random loads exactly one scene, whose build index is from 4 to 9.
        Assert.True(WalkIntoDoor("Random").LoadingScreen.activeSelf);
        Assert.Single(loaded);
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 4, 9);
    }

    [Fact]
    public void BackroomsExitOpensOnlyAfterTheKnockOver()
    {
        var exitObject = Make("Exit", 0, 0, 5);
        // The exit starts as a plain MeshCollider, not a trigger, so standing in it loads nothing.
        var exitCollider = exitObject.AddComponent<MeshCollider>();
        exitObject.AddComponent<LoadSceneOnTrigger>().SceneToLoad = "Lobby";
        var knock = Box<BackroomsKnockOver>("Knock", 10, 0, 0, trigger: true);
        var player = Player().transform;
        player.position = new Vector3(0, 0, 5);
        Host.Step(Frame);
        Assert.Empty(loaded);

        // Entering the knock-over trigger adds a Rigidbody to it and turns the exit into a convex
        // trigger.
        player.position = new Vector3(10, 0, 0);
        Host.Step(Frame);
        Assert.NotNull(knock.GetComponent<Rigidbody>());
        Assert.True(exitCollider.isTrigger && exitCollider.convex);
        // Stepping back into the exit is a fresh entry, which now loads the Lobby.
        player.position = new Vector3(0, 0, 5);
        Host.Step(Frame);
        Assert.Equal(new[] { "Lobby" }, loaded);
    }

    [Fact]
    public void SecretKeyShowsOnlyOnARollOfSixtyAndTakingItRemovesTheDoor()
    {
        DoorKeyController controller = null;
        GameObject key = null;
        // Rebuilds the scene from empty until activeChance rolls 60, checking on each roll that
        // the key shows only on 60; 3000 rolls bound the loop.
        for (int roll = 0; controller == null || controller.activeChance != 60; roll++)
        {
            Assert.True(roll < 3000, "60 never came up");
            Host.Reset();
            Player();
            key = Make("Key", 0, 1, 4);
            key.AddComponent<BoxCollider>();
            key.AddComponent<KeyPickup>();
            key.SetActive(false);
            controller = Add<DoorKeyController>("Controller");
            controller.doorKey = key;
            controller.Door = Make("Door", 3, 1, 4);
            Host.Step(Frame);
            Assert.Equal(controller.activeChance == 60, key.activeSelf);
        }

        // Taking the key sets HasKey and destroys both the key and the door.
        ClickAt(key.transform);
        Assert.True(controller.HasKey);
        Assert.False(key);
        Assert.False(controller.Door);
    }

    [Fact]
    public void ChasersHeadForThePlayerEveryFrame()
    {
        var player = Make("Player", 0, 0, 40).transform;
        // At speed 8, heading for a player 40 units ahead, the NPC covers 8 units in 1 s with its
        // destination on the player.
        var npc = Add<NavMeshAgent>("NPC");
        npc.speed = 8;
        npc.gameObject.AddComponent<NPC>().Player = player;
        // The arena opponent has no controller set, and only its destination is checked.
        var arena = Add<NavMeshAgent>("Opponent", 10, 0, 0);
        var playtime = arena.gameObject.AddComponent<ArenaPlaytime>();
        playtime.baseAgent = arena;
        playtime.player = player;
        Host.Run(1);
        Assert.Equal(player.position, npc.destination);
        Near(new Vector3(0, 0, 8), npc.transform.position);

        // After the player moves, both agents' destinations follow within one frame.
        player.position = new Vector3(40, 0, 0);
        Host.Step(Frame);
        Assert.Equal(player.position, npc.destination);
        Assert.Equal(player.position, arena.destination);
    }

    [Fact]
    public void BillboardTakesTheMainCameraRotationInLateUpdate()
    {
        var camera = Add<Camera>("Main Camera", 0, 1, 0);
        // The camera is tilted and turned, so matching forward after one frame shows the sprite
        // copies its rotation.
        camera.transform.rotation = Quaternion.Euler(10, 40, 0);
        var sprite = Add<Billboard>("Sprite", 0, 1, 5);
        Host.Step(Frame);
        Near(camera.transform.forward, sprite.transform.forward);
        camera.transform.Rotate(0, 90, 0);
        Host.Step(Frame);
        Near(camera.transform.forward, sprite.transform.forward);
        // Matching up as well as forward shows the whole rotation is copied.
        Near(camera.transform.up, sprite.transform.up);
    }

    [Fact]
    public void LightingTintsTilesAndSpritesOnlyWithTheSettingOn()
    {
        Add<Camera>("Main Camera");
        var dark = Add<MeshRenderer>("Dark");
        var lit = Add<MeshRenderer>("Lit");
        var fade = Add<MeshRenderer>("Fade");
        var sprite = Add<SpriteRenderer>("Sprite");
        var lighting = sprite.gameObject.AddComponent<LightingTest>();
        lighting.tilesDark = new[] { dark };
        lighting.tilesLit = new[] { lit };
        lighting.tilesFade = new[] { fade };
        lighting.fadeLevel = 0.6f;
        var tile = Add<MeshRenderer>("Tile").gameObject.AddComponent<testLighing>();
        tile.tileColorDark = new[] { new Color(0.2f, 0.3f, 0.4f) };
        // With BBOn "false", tiles and sprite stay white and the testLighing tile takes its dark
        // colour; the sprite still gains a Billboard and a scale of 2.
        PlayerPrefs.SetString("BBOn", "false");
        Host.Step(Frame);
        Assert.Equal(Color.white, dark.material.color);
        Assert.Equal(Color.white, sprite.color);
        Assert.Equal(tile.tileColorDark[0], tile.GetComponent<Renderer>().material.color);
        Assert.NotNull(sprite.GetComponent<Billboard>());
        Assert.Equal(Vector3.one * 2, sprite.transform.localScale);

        // A fresh scene with BBOn "true": fade tiles become fadeLevel grey, lit tiles brighten
        // slightly, dark tiles fall to about 0.5 red, and the sprite takes the dark tile colour.
        Host.Reset();
        var fresh = new[] { Add<MeshRenderer>("Fade"), Add<MeshRenderer>("Lit"), Add<MeshRenderer>("Dark") };
        var freshSprite = Add<SpriteRenderer>("Sprite");
        lighting = Add<LightingTest>("Lighting");
        lighting.tilesFade = new[] { fresh[0] };
        lighting.tilesLit = new[] { fresh[1] };
        lighting.tilesDark = new[] { fresh[2] };
        lighting.fadeLevel = 0.6f;
        PlayerPrefs.SetString("BBOn", "true");
        Host.Step(Frame);
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f), fresh[0].material.color);
        Assert.InRange(fresh[1].material.color.g, 1f, 1.05f);
        Assert.InRange(fresh[2].material.color.r, 0.5f, 0.55f);
        Assert.Equal(fresh[2].material.color, freshSprite.color);

        // RedLight turns every renderer red, including one added after lighting started, and the
        // sprite as well.
        lighting.RedLight = true;
        var late = Add<MeshRenderer>("Spawned later");
        Host.Step(Frame);
        Assert.All(fresh.Append(late), r => Assert.Equal(Color.red, r.material.color));
        Assert.Equal(Color.red, freshSprite.color);
    }

    [Fact]
    public void AudioCustomizerPushesItsFieldsAndPresets()
    {
        var source = Add<AudioSource>("Speaker");
        var customizer = source.gameObject.AddComponent<AudioCustomizer>();
        customizer.pitch = 1.5f;
        customizer.volume = 0.25f;
        customizer.MinDistance = 2;
        customizer.MaxDistance = 30;
        // Each field reaches the source on the next frame.
        Host.Step(Frame);
        Assert.Equal((1.5f, 0.25f, 2f, 30f), (source.pitch, source.volume, source.minDistance, source.maxDistance));

        // Within the steps given, HighPitched sets pitch 3, Earrape adds a distortion filter at
        // level 1, and ThreeDSound sets full 3D blend with linear rolloff.
        customizer.presets = AudioCustomizer.Presets.HighPitched;
        Host.Step(Frame, 2);
        Assert.Equal(3, source.pitch);
        customizer.presets = AudioCustomizer.Presets.Earrape;
        Host.Step(Frame);
        Assert.Equal(1, source.GetComponent<AudioDistortionFilter>().distortionLevel);
        customizer.presets = AudioCustomizer.Presets.ThreeDSound;
        Host.Step(Frame, 2);
        Assert.Equal(1, source.spatialBlend);
        Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);
    }

    [Fact]
    public void PickupTurnsAboutWorldUpAndBobs()
    {
        var pickup = Add<PickupAnim>("Pickup", 0, 2, 0);
        // In 0.5 s the pickup turns 7.5° about world up, 15° a second, and rises from y 2 to 2.5;
        // a second later it is at 1.5.
        Host.Run(0.5f);
        Near(Quaternion.Euler(0, 7.5f, 0) * Vector3.forward, pickup.transform.forward);
        Assert.Equal(2.5f, pickup.transform.position.y, 3);
        Host.Run(1);
        Assert.Equal(1.5f, pickup.transform.position.y, 3);
    }

    [Fact]
    public void FourthWallPlaysForThePlayerOnly()
    {
        var wall = Box<AudioSource>("Fourth Wall", 0, 0, 5, trigger: true);
        wall.clip = Clip(1);
        wall.gameObject.AddComponent<FourthWall>();
        // The crate's entry into the wall's trigger plays nothing; only the player's entry does.
        Box<Rigidbody>("Crate", 0, 0, 5);
        Host.Step(Frame);
        Assert.Empty(wall.played);
        Player().transform.position = new Vector3(0, 0, 5);
        Host.Step(Frame);
        Assert.Equal(new[] { wall.clip }, wall.played);
    }
}
