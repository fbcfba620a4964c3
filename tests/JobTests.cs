/*
 * Drives the game's jobs end to end by feeding command lines to Player.Run and checking components
 * that are looked up by object name. Each test starts from reset GameData values, with console
 * output captured and the player booted. Level loads a level through LoadLevelScene and waits past
 * the loader's three-second delay, so most tests begin on a freshly instantiated level. GameData,
 * Console and the scene are static and shared, so the assembly attribute runs the tests one at a
 * time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/JOBS.md, run through the player's scenes and commands.</summary>
public partial class JobTests {
    /// <summary>
    /// Collects console output so tests can check logged messages such as a missing scene or
    /// receiver, or a caught exception.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so the static GameData values every test relies
    /// on are reset here before the player boots.
    /// </summary>
    public JobTests() {
        Console.SetOut(log);
        GameData.isPC = false;
        GameData.isOnBgm = GameData.isOnSound = true;
        GameData.soundValue = GameData.bgmValue = 1;
        GameData.currentLevel = 1;
        Input.horizontal = 0;
        Player.Boot();
    }

    static void Run(params string[] lines) { foreach (string line in lines) Player.Run(line); }
    static T Get<T>(string name) where T : Component { return Scene.Find(name).GetComponent<T>(); }
    /// <summary>
    /// The 3.1-second wait passes the loader's delay, which
    /// LoaderInstantiatesTheLevelAfterThreeSeconds pins between 2.9 and 3.1 seconds.
    /// </summary>
    static void Level(int n) { Run("set currentLevel " + n, "scene LoadLevelScene", "wait 3.1"); }
    static float Torque(string wheel) { return Get<WheelCollider>(wheel).motorTorque; }
    static float Brake(string wheel) { return Get<WheelCollider>(wheel).brakeTorque; }
    static bool Lamp(string side) { return Get<Light>(side + "Light").enabled; }
    /// <summary>
    /// Reads shown rather than text, so it reports what the countdown mesh displays as of its last
    /// Commit.
    /// </summary>
    static string Time() { return Get<tk2dTextMesh>("Timetext").shown; }
    /// <summary>Drags the wheel from the pointer right of its centre to the given pointer.</summary>
    static void Steer(float x, float y) { Run("mouse move 580 320", "press pan", "mouse move " + x + " " + y, "release pan", "wait 0.05"); }

    [Fact]
    public void LevelStarts() {
        // Both are set before the load so the test shows the level start clearing isGameOver and
        // taking the music volume from bgmValue.
        GameData.isGameOver = true;
        GameData.bgmValue = 0.4f;
        Level(6);
        Car car = Get<Car>("Car");
        Assert.Equal("Level6(Clone)", car.transform.parent.gameObject.name);
        Assert.Equal(-1, car.rigidbody.centerOfMass.y);
        Assert.Equal(0.6f, Get<tk2dSprite>("gasButton").color.a);
        Assert.Equal(0.6f, Get<tk2dSprite>("TierodButtonOff").color.a);
        CameraFollow god = Get<CameraFollow>("godCamera");
        Assert.True(god.enabled && god.isGod);
        Assert.Equal(car.godPoint.transform.position.ToString(), god.transform.position.ToString());
        Assert.False(car.fistCamera.enabled);
        AudioSource bgm = Get<AudioSource>("bgmSound");
        Assert.True(bgm.isPlaying && bgm.loop && bgm.volume == 0.4f);
        Assert.False(Lamp("left") || Lamp("right") || GameData.isGameOver);
        Assert.Equal(20, GameData.winGold);
        // The clock may already have run for the extra tenth of a second in Level's wait, hence a
        // range rather than exactly 130.
        Assert.InRange(GameData.gameTime, 129.8f, 130);
        tk2dSprite tip = Get<tk2dSprite>("tip");
        Assert.Equal(1, tip.spriteId);
        Assert.Equal(1, tip.transform.localScale.x);
        Run("wait 5.8");
        Assert.NotNull(Scene.Find("tip"));
        Run("wait 0.2");
        Assert.Null(Scene.Find("tip"));
    }

    [Fact]
    public void TipAndTimeFollowTheLevel() {
        Level(1);
        Assert.Null(Scene.Find("tip"));
        Assert.InRange(GameData.gameTime, 99.8f, 100);
        GameData.isOnBgm = false;
        Level(11);
        Assert.Equal("Help1-3", Get<tk2dSprite>("tip").spriteNames[Get<tk2dSprite>("tip").spriteId]);
        Assert.InRange(GameData.gameTime, 159.8f, 160);
        Assert.False(Get<AudioSource>("bgmSound").isPlaying);
    }

    [Fact]
    public void GasDrivesAndTheEngineRisesAndFades() {
        GameData.soundValue = 0.5f;
        Level(2);
        // Gas puts 10 torque on both front wheels and raises the button from 0.6 to full alpha,
        // and the engine volume follows soundValue, here 0.5.
        Run("press gasButton");
        Assert.Equal(10, Torque("wfl"));
        Assert.Equal(10, Torque("wfr"));
        Assert.Equal(1, Get<tk2dSprite>("gasButton").color.a);
        Run("wait 1");
        AudioSource engine = Get<AudioSource>("motoSound");
        Assert.True(engine.isPlaying && engine.pitch >= 0.95f);
        Assert.InRange(engine.volume, 0.5f, 0.51f);
        // The short wait lets a frame run after release: torque drops to 0, the button dims to 0.6
        // and a rear wheel keeps a brake of 5, and a second later the engine is silent at zero
        // volume.
        Run("release gasButton", "wait 0.02");
        Assert.Equal(0, Torque("wfl"));
        Assert.Equal(0.6f, Get<tk2dSprite>("gasButton").color.a);
        Assert.Equal(5, Brake("wbl"));
        Run("wait 1");
        Assert.False(engine.isPlaying);
        Assert.Equal(0, engine.volume);
    }

    [Fact]
    public void ReverseWithTierodOffAndGasReleasesTheBrakes() {
        Level(2);
        // With the tierod toggled and the brake held, gas drives the front wheels at -10 and
        // leaves no brake on front or rear wheels.
        Run("toggle TierodButton", "press breakeButton", "press gasButton", "wait 0.05");
        Assert.Equal(-10, Torque("wfr"));
        Assert.Equal(-10, Torque("wfl"));
        Assert.Equal(0, Brake("wfl") + Brake("wbr"));
    }

    [Fact]
    public void BrakeHoldsAllWheelsAndLightsTheLamps() {
        Level(2);
        Run("press breakeButton", "wait 0.05");
        // A held brake puts 100 on every wheel and lights both lamps, and letting go leaves 5 on
        // wfr with both lamps off.
        foreach (string w in new[] { "wfl", "wfr", "wbl", "wbr" }) Assert.Equal(100, Brake(w));
        Assert.True(Lamp("left") && Lamp("right"));
        Run("release breakeButton", "wait 0.05");
        Assert.Equal(5, Brake("wfr"));
        Assert.False(Lamp("left") || Lamp("right"));
    }

    [Fact]
    public void SteeringTurnsTheFrontWheels() {
        Level(2);
        // The drag from 580,320 to 480,420 is expected to turn the wheel to 90 degrees and both
        // front wheels to -7.5, which under gas lights only the left lamp.
        Steer(480, 420);
        Assert.Equal(90, Get<PanCtrl>("pan").angle, 3);
        Assert.Equal(-7.5f, Get<WheelCollider>("wfl").steerAngle, 3);
        Assert.Equal(-7.5f, Get<WheelCollider>("wfr").steerAngle, 3);
        Run("press gasButton", "wait 0.05");
        Assert.True(Lamp("left") && !Lamp("right"));
        Run("set isPC true", "axis 0.5", "wait 0.05");
        Assert.Equal(15, Get<WheelCollider>("wfr").steerAngle);
        Assert.True(Lamp("right") && !Lamp("left"));
    }

    [Fact]
    public void LampsFollowSteeringOnlyPastFiveUnderForwardGas() {
        Level(2);
        Steer(480, 420);
        // Neither case lights a lamp: gas with the tierod toggled, then gas with the tierod back
        // but a PC axis of only 0.1.
        Run("toggle TierodButton", "press gasButton", "wait 0.05");
        Assert.False(Lamp("left") || Lamp("right"));
        Run("toggle TierodButton", "press gasButton", "set isPC true", "axis 0.1", "wait 0.05");
        Assert.False(Lamp("left") || Lamp("right"));
    }

    [Fact]
    public void WheelStaysWithinOneTurn() {
        Level(2);
        Run("mouse move 580 320", "press pan");
        // Six quarter turns would add up to 540 degrees, but the angle is held at 360, and one
        // quarter turn back then reads 270.
        foreach (string p in new[] { "480 420", "380 320", "480 220", "580 320", "480 420", "380 320" }) Run("mouse move " + p);
        Assert.Equal(360, Get<PanCtrl>("pan").angle, 3);
        Run("mouse move 480 420");
        Assert.Equal(270, Get<PanCtrl>("pan").angle, 3);
    }

    [Fact]
    public void ChangeViewSwapsTheCameras() {
        Level(2);
        Run("toggle changeViewButton");
        Assert.True(Get<Camera>("fistCamera").enabled && Scene.Find("fistCamera").active);
        Assert.False(Get<CameraFollow>("godCamera").enabled || Scene.Find("godCamera").active);
        Run("toggle changeViewButton");
        Assert.True(Get<CameraFollow>("godCamera").enabled && Scene.Find("godCamera").active);
        Assert.False(Get<Camera>("fistCamera").enabled);
    }

    [Fact]
    public void PauseShowsTheMenuAndStopsTheClock() {
        Level(2);
        // The 0.1-second wait lets the pause take hold before the time is sampled; while paused
        // the clock stays put, and once unpaused it falls by one second within 0.01.
        Run("toggle stopButton", "wait 0.1");
        float held = GameData.gameTime;
        Run("wait 1");
        Assert.True(Scene.Find("stopMenu").active && GameData.isStop);
        Assert.Equal(held, GameData.gameTime);
        Run("toggle stopButton", "wait 1");
        Assert.False(Scene.Find("stopMenu").active || GameData.isStop);
        Assert.InRange(GameData.gameTime, held - 1.01f, held - 0.99f);
    }

    [Fact]
    public void CountdownShowsNeverBelowZeroAndFreezesOnGameOver() {
        Level(2);
        Run("wait 1");
        // The text shows whole seconds and never goes below 0 while gameTime itself stays
        // negative; once isGameOver is set, the text, the clock at 50 and the music all stop.
        Assert.Equal("Time:98s", Time());
        Run("set gameTime -3", "wait 0.02");
        Assert.Equal("Time:0s", Time());
        Assert.True(GameData.gameTime < 0);
        Run("set gameTime 50", "set isGameOver true", "wait 1");
        Assert.Equal("Time:0s", Time());
        Assert.Equal(50, GameData.gameTime);
        Assert.False(Get<AudioSource>("bgmSound").isPlaying);
    }

    [Fact]
    public void CrashByTheCarEndsTheRound() {
        GameData.soundValue = 0.3f;
        Level(2);
        // A hit from GameMain changes nothing, while a hit from Car ends the round and plays the
        // wall sound at soundValue 0.3.
        Run("hit Wall GameMain");
        Assert.False(GameData.isGameOver || Get<AudioSource>("Wall").isPlaying);
        Run("hit Wall Car");
        Assert.True(GameData.isGameOver && Get<AudioSource>("Wall").isPlaying);
        Assert.Equal(0.3f, Get<AudioSource>("Wall").volume);
        Level(2);
        Scene.Find("Car").name = "Carrier";
        Run("call SetSound false", "hit Wall Carrier");
        Assert.True(GameData.isGameOver);
        Assert.False(Get<AudioSource>("Wall").isPlaying);
    }

    [Fact]
    public void StartSceneKeepsTheLevelAndLoadsForklift() {
        // The JSON component in Start keeps currentLevel 4 and then asks for the forklift scene,
        // which the captured log reports as absent.
        Run("set currentLevel 4", "scene Start");
        JSON json = Get<JSON>("JSON");
        Run("wait 0.02");
        Assert.Equal(4, json.level);
        Assert.Equal("forklift", Application.loadedLevelName);
        Assert.Contains("no scene forklift", log.ToString());
    }

    [Fact]
    public void LoaderInstantiatesTheLevelAfterThreeSeconds() {
        // Nothing is instantiated 2.9 seconds in, and Level3(Clone) exists by 3.1 seconds; level
        // 21 is expected to leave an ArgumentException in the log rather than fail the test.
        Run("set currentLevel 3", "scene LoadLevelScene", "wait 2.9");
        Assert.Null(Scene.Find("Car"));
        Run("wait 0.2");
        Assert.NotNull(Scene.Find("Level3(Clone)"));
        Level(21);
        Assert.Contains("ArgumentException", log.ToString());
    }
}
