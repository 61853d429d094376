/*
 * Builds each minigame's objects by hand with SceneTest's helpers, wires their public fields, then
 * drives frames, clicks and player moves and checks texts, sounds, health and the scenes recorded
 * in loaded. Timings are checked at frame precision: a run stops one Frame short of the expected
 * moment to show nothing has happened yet, and one more step shows the change. Clicks go through
 * ClickAt, which aims the main camera, so each target carries a BoxCollider for the raycast to
 * find. Reach is tested by placing objects nearer to or farther from the camera at (0,1,0).
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Each minigame played through from its own scripts, to the scene it asks for.</summary>
public class MinigameTests : SceneTest
{
    /// <summary>
    /// Builds a duel with the opponent on a NavMeshAgent at (0,1,distance), moving at speed. The
    /// main camera is switched off here so the intro camera, whose clip lasts 2 s, starts as the
    /// view; while it is off, Camera.main finds no camera, so ClickAt can only be used after the
    /// intro.
    /// </summary>
    static ArenaController Arena(float distance, float speed)
    {
        var player = Player();
        var camera = Camera.main.gameObject;
        camera.SetActive(false);
        var arena = Add<ArenaController>("Arena");
        arena.cameraAnim = new AnimationClip { length = 2 };
        arena.animatedCamera = Add<Camera>("Intro Camera");
        arena.MainCam = camera.GetComponent<Camera>();
        arena.reticle = Make("Reticle");
        arena.reticle.SetActive(false);
        arena.swordHandAnim = Add<Animator>("Sword");
        arena.AttackCooldownText = Add<TMP_Text>("Cooldown");
        arena.oppenentHeatlthTXT = Add<TMP_Text>("Enemy");
        arena.PlayerHealthText = Add<TMP_Text>("Health");
        var agent = Box<NavMeshAgent>("Opponent", 0, 1, distance);
        agent.speed = speed;
        var opponent = agent.gameObject.AddComponent<ArenaPlaytime>();
        (opponent.baseAgent, opponent.controller, opponent.player) = (agent, arena, player.transform);
        arena.oppenent = agent.transform;
        arena.Billboard = agent.gameObject.AddComponent<Billboard>();
        return arena;
    }

    [Fact]
    public void ArenaDuelIsWonByTenHitsAfterTheIntro()
    {
        // Speed 0 keeps the opponent still at 18 units, so every aimed click lands at the same
        // range.
        var arena = Arena(18, 0);
        Host.Step(Frame);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(("Your Health: 20", "Enemy Health: 20"), (arena.PlayerHealthText.text, arena.oppenentHeatlthTXT.text));
        // During the intro the main camera and the opponent's Billboard stay off.
        Assert.False(arena.MainCam.gameObject.activeSelf || arena.Billboard.enabled);
        // Two seconds match the intro clip's length of 2, after which the views swap and the
        // reticle appears.
        Host.Run(2);
        Assert.False(arena.animatedCamera.gameObject.activeSelf);
        Assert.True(arena.MainCam.gameObject.activeSelf && arena.reticle.activeSelf && arena.Billboard.enabled);

        // The first aimed click lands, and the step after it shows a one-second cooldown.
        ClickAt(arena.oppenent);
        Host.Step(Frame);
        Assert.Equal("Attack Cooldown:1", arena.AttackCooldownText.text);
        // A second click inside the cooldown neither deals damage nor swings again: health is 18
        // after one hit of 2, and the sword has one trigger.
        Click();
        Assert.Equal(18, arena.Opponenthealth);
        Assert.Single(arena.swordHandAnim.triggers);

        // After the cooldown, a click with the camera turned 90° away still swings but misses, so
        // health stays at 18.
        Host.Run(1);
        Camera.main.transform.Rotate(0, 90, 0);
        Click();
        Assert.Equal(18, arena.Opponenthealth);
        Assert.Equal(new[] { "swing", "swing" }, arena.swordHandAnim.triggers);
        // Nine more hits one second apart take 18 to 0 at 2 each, ten hits in all from 20, and Win
        // loads on the next frame.
        for (int hit = 0; hit < 9; hit++)
        {
            Host.Run(1);
            ClickAt(arena.oppenent);
        }
        Host.Step(Frame);
        Assert.Equal(new[] { "Win" }, loaded);
    }

    [Fact]
    public void ArenaOpponentChasesAndBeatsAPlayerWhoStandsStill()
    {
        var arena = Arena(30, 10);
        // From 30 units at speed 10 the opponent needs 3 s: health is still 20 one frame before
        // that and 18 at 3 s.
        Host.Run(3 - Frame);
        Assert.Equal(20, arena.PlayerHealth);
        Host.Step(Frame);
        Assert.Equal(18, arena.PlayerHealth);
        // The remaining 18 health is gone by 12 s, and only the Lobby loads, one frame after that.
        Host.Run(9);
        Assert.Empty(loaded);
        Host.Step(Frame);
        Assert.Equal(new[] { "Lobby" }, loaded);
    }

    [Fact]
    public void BeansSpitsGumThatFliesForwardAndReloadsOnThePlayer()
    {
        // The gum prefab has a trigger box so the overlap check can report it touching the player.
        var prefab = Host.Prefab("Gum");
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        prefab.AddComponent<GumScript>();
        var beans = Add<AudioSource>("Beans");
        beans.clip = Clip(0.5f);
        var spitter = beans.gameObject.AddComponent<BeansScript>();
        (spitter.Gum, spitter.spitTime, spitter.resetValue) = (prefab, 1, 2);
        var player = Player().transform;
        // The player stands 5 units to the side, so the check on x shows the gum flies along the
        // spitter's forward and not toward the player.
        player.position = new Vector3(5, 0, 0);
        Host.Run(1);
        Assert.Empty(Object.FindObjectsOfType<GumScript>());
        Host.Step(Frame);
        var gum = Object.FindObjectOfType<GumScript>();
        Assert.Equal(new[] { beans.clip }, beans.played);
        var from = gum.transform.position;
        Host.Step(Frame);
        Assert.Equal(0, gum.transform.position.x);
        // Speed is taken from one frame's change in z and must be between 20 and 50 units per
        // second.
        Assert.InRange((gum.transform.position.z - from.z) / Frame, 20, 50);
        Host.Run(2);
        Assert.Equal(2, Object.FindObjectsOfType<GumScript>().Length);
        // Eight more seconds later the first gum is gone.
        Host.Run(8);
        Assert.False(gum);

        player.position = new Vector3(0, 0, 20);
        // Steps of 1/64 s instead of Frame: at up to 50 units per second a gum moves at most 0.78
        // units per step, under the 1-unit boxes, so the overlap check cannot jump past the player
        // as a 6.25-unit Frame step could.
        Host.Run(2, 1 / 64f);
        // A gum touching the player reloads the beans minigame itself.
        Assert.Equal("BeansMiniGame", loaded.Single());
    }

    [Fact]
    public void FindMeHidesHimAtASpawnPointAndFindingHimEndsAfterHisLine()
    {
        var game = Add<FindMeGame>("Find Me");
        // Three spawn points 20 units out; the check below uses whichever index SpawnChance holds,
        // so it passes for any roll.
        game.SpawnPoints = new[] { Make("A", 20).transform, Make("B", 0, 0, 20).transform, Make("C", -20).transform };
        var baldi = Box<AudioSource>("Baldi", 0, 0, 0, trigger: true);
        var line = Clip(1);
        baldi.gameObject.AddComponent<FindMeBaldiScript>().Line = line;
        game.baldi = baldi.transform;
        var player = Player().transform;
        // The player starts 20 units behind the origin, clear of Baldi and every spawn point, so
        // no trigger fires before he is placed.
        player.position = new Vector3(0, 0, -20);
        Host.Step(Frame);
        Assert.Equal(game.SpawnPoints[game.SpawnChance].position, baldi.transform.position);

        // Standing on Baldi's position makes the boxes overlap on the next step, which plays his
        // line once.
        player.position = baldi.transform.position;
        Host.Step(Frame);
        Assert.Equal(new[] { line }, baldi.played);
        // The line is 1 s long; the Lobby loads on the first frame past it and not before.
        Host.Run(1 - Frame);
        Assert.Empty(loaded);
        Host.Step(Frame);
        Assert.Equal(new[] { "Lobby" }, loaded);
    }

    /// <summary>
    /// Places generator i at x = (i-2)*2, y 1, z = distances[i], e.g. the first of six at
    /// (-4,1,30), each linked to the controller and given a fixed-state material.
    /// </summary>
    static GenoGameController Generators(params float[] distances)
    {
        Player();
        var controller = Add<GenoGameController>("Generators");
        controller.GenoText = Add<TMP_Text>("Count");
        controller.TimeText = Add<TMP_Text>("Time");
        for (int i = 0; i < distances.Length; i++)
        {
            var generator = Box<MeshRenderer>("Generator " + i, (i - 2) * 2, 1, distances[i]).gameObject.AddComponent<GenoScript>();
            (generator.GGC, generator.GoodGenMat) = (controller, new Material());
        }
        return controller;
    }

    [Fact]
    public void GeneratorsFixedWithinReachCountToFiveAndWin()
    {
        // Six generators, one at 30 units and five at 6, while the text counts toward five.
        var controller = Generators(30, 6, 6, 6, 6, 6);
        Host.Step(Frame);
        Assert.Equal(("0/5 Genorators Fixed", "TimeLeft:45"), (controller.GenoText.text, controller.TimeText.text));
        var generators = Object.FindObjectsOfType<GenoScript>();
        // The generator at 30 units is out of reach, so the click leaves its collider on.
        ClickAt(generators[0]);
        Assert.True(generators[0].GetComponent<Collider>().enabled);
        ClickAt(generators[1]);
        // The repeat click finds the collider disabled, so the raycast skips it and the count
        // stays at 1.
        ClickAt(generators[1]);
        Assert.False(generators[1].GetComponent<Collider>().enabled);
        Assert.Same(generators[1].GoodGenMat, generators[1].GetComponent<MeshRenderer>().material);
        Assert.Equal("1/5 Genorators Fixed", controller.GenoText.text);
        // One click on each of the other four brings the count to 5 and loads Win.
        foreach (var generator in generators.Skip(2)) ClickAt(generator);
        Assert.Equal(new[] { "Win" }, loaded);
    }

    [Fact]
    public void GeneratorsLeftUnfixedLoadTheLobbyWhenTimeRunsOut()
    {
        var controller = Generators(6);
        // Ten seconds take the 45-second timer to 35; the Lobby loads only on the frame after 45
        // s.
        Host.Run(10);
        Assert.Equal("TimeLeft:35", controller.TimeText.text);
        Host.Run(35);
        Assert.Empty(loaded);
        Host.Step(Frame);
        Assert.Equal(new[] { "Lobby" }, loaded);
    }

    [Fact]
    public void ShootingRangeDamagesTheTargetWhileHeldAndLeavesFire()
    {
        Player();
        var gun = Add<SpriteRenderer>("Gun").gameObject.AddComponent<GunScript>();
        // No ClickAt is needed: the camera faces +z, straight at the target at (0,1,10).
        gun.fpsCam = Camera.main;
        gun.gunSprites = new[] { new Sprite(), new Sprite() };
        var target = Box<GunTargetScript>("Target", 0, 1, 10);
        target.Health = 3;
        target.Fire = Host.Prefab("Fire");
        // The button stays held: health drops by 1 on each held frame, so three frames take 3 to 0
        // and destroy the target.
        Input.PressMouse(0);
        Host.Step(Frame);
        Assert.Equal(2, target.Health);
        Assert.Same(gun.gunSprites[1], gun.GetComponent<SpriteRenderer>().sprite);
        Host.Step(Frame, 2);
        Input.ReleaseMouse(0);
        Assert.False(target);
        // The Fire prefab's clone appears where the target stood.
        Near(new Vector3(0, 1, 10), GameObject.Find("Fire(Clone)").transform.position);
        // The firing sprite is still shown a second after release and goes back to the first
        // sprite on the next frame.
        Host.Run(1);
        Assert.Same(gun.gunSprites[1], gun.GetComponent<SpriteRenderer>().sprite);
        Host.Step(Frame);
        Assert.Same(gun.gunSprites[0], gun.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void LeverWithinReachOpensTheGateAndWins()
    {
        Player();
        var handle = Make("Handle", 0, 3, 20);
        var lever = Box<LeverScript>("Lever", 0, 1, 20);
        lever.REGLever = handle;
        var game = Add<KeyGameController>("Key Game");
        game.Gate = Add<Animator>("Gate");
        game.KeyPositions = Enumerable.Range(0, 10).Select(i => new Vector3(i, 0, 0)).ToArray();
        (game.baldi, game.Key, game.WinDelay, game.IsRandom) = (Make("Baldi"), Make("Key").transform, 2, true);
        Host.Step(Frame);
        Assert.InRange(game.spawnchance, 0, 9);
        // Index 2 puts the key at KeyPositions[2] facing +x; index 7 turns it to face -x.
        game.spawnchance = 2;
        Host.Step(Frame);
        Assert.Equal(game.KeyPositions[2], game.Key.position);
        Near(Vector3.right, game.Key.forward);
        game.spawnchance = 7;
        Host.Step(Frame);
        Near(-Vector3.right, game.Key.forward);

        // From the camera at (0,1,0) the lever is 20 units away and out of reach, so FoundLever
        // stays false; from 10 units, two clicks pull it.
        ClickAt(lever);
        Assert.False(game.FoundLever);
        Camera.main.transform.position = new Vector3(0, 1, 10);
        ClickAt(lever);
        ClickAt(lever);
        // The handle drops to y 0.5, and both Baldi and the gate are switched off.
        Assert.Equal(0.5f, handle.transform.position.y);
        Assert.False(game.baldi.activeSelf || game.Gate.gameObject.activeSelf);
        // With the two click frames (0.25 s), Win loads exactly 2 s after the first close click
        // began, matching WinDelay 2.
        Host.Run(1.75f - Frame);
        Assert.Empty(loaded);
        Host.Step(Frame);
        Assert.Equal(new[] { "Win" }, loaded);
    }

    [Fact]
    public void MathMachineTakesTheRightBalloonAndBuzzesAtAWrongOne()
    {
        var player = Player();
        // A second machine sharing the player shows that solving one leaves the other's problem
        // unanswered.
        var other = Box<MathMachine>("Other machine", 10, 1, 10);
        (other.tmp, other.playerTransform) = (Add<TextMeshPro>("Other problem"), player.transform);
        var machine = Box<MathMachine>("Machine", 0, 1, 10);
        machine.tmp = Add<TextMeshPro>("Problem");
        machine.playerTransform = player.transform;
        machine.buzzSound = machine.gameObject.AddComponent<AudioSource>();
        machine.pop = new SoundObject { SoundClip = Clip(0.1f) };
        machine.buzz = new SoundObject { SoundClip = Clip(1) };
        // Six balloons carry answers 2 to 7 at x = answer*2-9, e.g. 2 at -5 and 7 at 5, one for
        // each possible sum of a in 1..3 and b in 1..4.
        var balloons = Enumerable.Range(2, 6).Select(answer => Box<BalloonMathScript>("Balloon", answer * 2 - 9, 3, 6)).ToArray();
        for (int i = 0; i < balloons.Length; i++) (balloons[i].player, balloons[i].Answer) = (player.transform, i + 2);
        machine.Balloons = balloons.Select(b => b.gameObject).ToArray();
        Host.Step(Frame);
        // The problem text reads "a + b ?" once split on spaces.
        var numbers = machine.tmp.text.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(("+", "?"), (numbers[1], numbers[3]));
        int a = int.Parse(numbers[0]), b = int.Parse(numbers[2]);
        Assert.InRange(a, 1, 3);
        Assert.InRange(b, 1, 4);

        var wrong = balloons.First(x => x.Answer != a + b);
        // Clicking a balloon stores its answer on the player and hides the balloon.
        ClickAt(wrong);
        Assert.Equal(wrong.Answer, player.MathMachineAnswer);
        Assert.False(wrong.gameObject.activeSelf);
        // Two clicks on the machine holding a wrong answer give one buzz in all.
        ClickAt(machine);
        ClickAt(machine);
        Assert.Equal(new[] { machine.buzz.SoundClip }, machine.buzzSound.played);

        ClickAt(balloons.First(x => x.Answer == a + b));
        ClickAt(machine);
        // A right answer puts the sum where the question mark stood, keeping the text's spacing.
        Assert.Equal($"{a}   +   {b}        {a + b}", machine.tmp.text);
        Assert.EndsWith("?", other.tmp.text);
        // Within 2 s every balloon is destroyed, and after 4 s more the pop clip has played 10
        // times on the buzz source.
        Host.Run(2);
        Assert.All(balloons, x => Assert.False(x));
        Host.Run(4);
        Assert.Equal(10, machine.buzzSound.played.Count(c => c == machine.pop.SoundClip));
    }

    /// <summary>
    /// Builds the room game with five spawn spots 10 units apart at z 30 and the room as a trigger
    /// box at (0,0,30), which the game moves to one spot.
    /// </summary>
    static PompMinigame Pomp(float timeLeft)
    {
        var game = Add<PompMinigame>("Pomp");
        game.RoomPos = Enumerable.Range(0, 5).Select(i => new Vector3(i * 10, 0, 30)).ToArray();
        (game.TimeLeft, game.TimeText, game.AngryNOL) = (timeLeft, Add<TMP_Text>("Time"), Make("Angry"));
        game.AngryNOL.SetActive(false);
        var room = Box<AudioSource>("Room", 0, 0, 30, trigger: true);
        room.clip = Clip(1);
        room.gameObject.AddComponent<pompRoom>();
        game.Room = room.transform;
        Player();
        return game;
    }

    [Fact]
    public void PompIsWonByReachingTheRoomInTime()
    {
        var game = Pomp(10);
        // Steps of 0.15 s are used throughout; the first one picks RoomSpawn in 0..4 and moves the
        // room there.
        Host.Step(0.15f);
        Assert.InRange(game.RoomSpawn, 0, 4);
        Assert.Equal(game.RoomPos[game.RoomSpawn], game.Room.position);
        Assert.Equal("10 Seconds Left!", game.TimeText.text);
        // Putting the player into the room plays its clip on the next step.
        Object.FindObjectOfType<PlayerScript>().transform.position = game.Room.position;
        Host.Step(0.15f);
        Assert.Equal(new[] { game.Room.GetComponent<AudioSource>().clip }, game.Room.GetComponent<AudioSource>().played);
        // Win must not load within the next 3.75 s of steps but must load within a further 0.45 s.
        Host.Run(3.75f, 0.15f);
        Assert.Empty(loaded);
        Host.Run(0.45f, 0.15f);
        Assert.Equal(new[] { "Win" }, loaded);
    }

    [Fact]
    public void PompOutsideTheRoomWhenTimeRunsOutAngersAndReturnsToTheLobby()
    {
        var game = Pomp(1);
        // With one second on the timer, 1.05 s shows the angry NOL and the room switched off.
        Host.Run(1.05f, 0.15f);
        Assert.True(game.AngryNOL.activeSelf);
        Assert.False(game.Room.gameObject.activeSelf);
        // No load comes in the next 19.8 s, and the Lobby loads within the 0.3 s after that.
        Host.Run(19.8f, 0.15f);
        Assert.Empty(loaded);
        Host.Run(0.3f, 0.15f);
        Assert.Equal(new[] { "Lobby" }, loaded);
    }

    /// <summary>
    /// Builds the water game with two fountains: one 5 units ahead at (0,1,5) and one farther off
    /// at (6,1,20).
    /// </summary>
    static WaterGame Water(float timeLeft)
    {
        var player = Player().transform;
        var game = Add<WaterGame>("Water");
        (game.TimeLeft, game.CountDownTEXT, game.HydroTEXT) = (timeLeft, Add<TMP_Text>("Time"), Add<TMP_Text>("Hydration"));
        foreach (var (x, z) in new[] { (0f, 5f), (6f, 20f) })
        {
            var fountain = Make("Fountain", x, 1, z);
            // Each fountain stays inactive while its script gets its fields, so anything the
            // script does on activation finds the game and the player already set.
            fountain.SetActive(false);
            fountain.AddComponent<BoxCollider>();
            var script = fountain.AddComponent<WaterFountainScript>();
            (script.waterGame, script.player) = (game, player);
            fountain.SetActive(true);
        }
        return game;
    }

    [Fact]
    public void WaterDrinksWithinReachUpToTheCapAndRunningDryReloads()
    {
        var game = Water(50);
        Host.Step(Frame);
        Assert.Equal(("Hydration:15", "Time Left:50"), (game.HydroTEXT.text, game.CountDownTEXT.text));
        var fountains = Object.FindObjectsOfType<WaterFountainScript>();
        // Drinking at the starting 15 leaves hydration at 15, so 15 is the cap.
        ClickAt(fountains[0]);
        Assert.Equal(15, game.Hydration);
        // Hydration drains 2 per second: 15 falls to 13 over one second.
        Host.Run(1);
        Assert.Equal(13, game.Hydration);
        // The far fountain is about 20.9 units from the camera and gives nothing; the click's
        // frame drains 0.25, taking 13 to 12.75.
        ClickAt(fountains[1]);
        Assert.Equal(12.75f, game.Hydration);
        for (int drink = 1; drink < 8; drink++)
        {
            ClickAt(fountains[0]);
            Host.Run(1);
        }
        // Seven drinks count as seven uses, so the earlier drink at the cap added none.
        Assert.Equal(7, fountains[0].uses);
        Assert.Equal(9, game.Hydration);
        // At 2 per second the remaining 9 runs out after 4.5 s, within the 6 s run, and the game
        // reloads its own scene.
        Host.Run(6);
        Assert.Equal(new[] { "WaterGame" }, loaded);
    }

    [Fact]
    public void WaterSurvivedToTheEndWins()
    {
        Water(5);
        // Lasting out the 5 s timer loads Win on the frame after it ends.
        Host.Run(5);
        Assert.Empty(loaded);
        Host.Step(Frame);
        Assert.Equal(new[] { "Win" }, loaded);
    }
}
