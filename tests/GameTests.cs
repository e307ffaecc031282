// Tests of what the game does, each run through the example's level builders and frame loop, then
// tests of the rules those features rest on.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test and restores the
    /// static state an earlier test may have changed. Parallel runs are switched off for the
    /// assembly because all tests share that state.
    /// </summary>
    public GameTests()
    {
        Debug.Quiet = true;
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // Null clears every stored value and keeps the store in memory, so no test sees values
        // left by an earlier one or the file written by CheckpointSavesAndALoadStartRestores.
        PlayerPrefs.UseFile(null);
        // Every test starts as a new game. CheckpointSavesAndALoadStartRestores stores 0 here so
        // that its next start loads instead.
        PlayerPrefs.SetInt("NewGame", 1);
    }

    /// <summary>Runs a line of input as the example reads it: held keys, buttons, axes, frames.</summary>
    static void Play(string line)
    {
        List<string> held;
        Dictionary<string, float> axes;
        int frames;
        // Program.Parse turns a line such as "Vertical=1 h k 60" into its held keys, axis values
        // and frame count. Every one of those frames gets the same held set and axes, so a key
        // stays held for the whole line. That is why tests put Play("") between two presses of the
        // same key.
        Program.Parse(line, out held, out axes, out frames);
        // The frames run back to back with no test code between them, so anything asserted
        // afterwards is the state after the last frame.
        for (int i = 0; i < frames; i++) Program.Frame(held, axes);
    }

    static GameObject Find(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Each call looks the objects up again rather than keeping them, so it finds the mother of
    /// whichever level was started last.
    /// </summary>
    static s_Player Mother() { return Find("Player").GetComponent<s_Player>(); }

    /// <summary>Level 1 after the mother's wake lock has run out, children attached.</summary>
    static void Awake()
    {
        Program.Start(1);
        // Seventy idle frames reach the point where MotherWakesThenWalksWithTheChildren first
        // finds her Idle (10 + 20 + 40 frames after the start), so tests built on this begin with
        // her free to move.
        Play("70");
    }

    // ---- level 0 ----

    [Fact]
    public void TitleMenuStoresTheCameraOptionAndStartsANewGame()
    {
        Program.Start(0);
        s_MenuController menu = GameObject.FindWithTag("MainCamera").GetComponent<s_MenuController>();
        // A press made before IntroFinished must leave the selection on NewGame.
        Play("right");
        Assert.Equal(s_MenuController.MainMenuSelection.NewGame, menu.m_CurrentMainMenuSelection);
        // Calling IntroFinished directly skips the intro frames that
        // TitleIntroUnlocksThenTwoStartPressesFinishIt plays through.
        menu.IntroFinished();
        Play("");
        Play("right"); Play("");
        Assert.Equal(s_MenuController.MainMenuSelection.Options, menu.m_CurrentMainMenuSelection);
        // The unselected New Game label must have alpha 0.25, rounded to 3 decimals.
        Assert.Equal(0.25f, Find("New Game").renderer.material.color.a, 3);
        Play("return"); Play("");
        Assert.Equal(s_MenuController.MenuType.Options, menu.m_CurrentMenu);
        // No Camera Option is stored yet, so GetInt would give 0. After two presses, the second
        // still held when the value is read, 2 must be stored.
        Play("right"); Play(""); Play("right");
        Assert.Equal(2, PlayerPrefs.GetInt("Camera Option"));
        Play("m"); Play("");
        Assert.Equal(s_MenuController.MenuType.Main, menu.m_CurrentMenu);
        Play("return");
        // The constructor already stored 1, so this checks that the return did not store 0, which
        // TitleMenuLoadAndQuit shows the Load entry does.
        Assert.Equal(1, PlayerPrefs.GetInt("NewGame"));
        Play("150");
        Assert.Equal(1, Program.Level);
        // PlayerPrefs is static and in memory here, so the stored option must still read 2 after
        // the level change.
        Assert.Equal(2, PlayerPrefs.GetInt("Camera Option"));
    }

    [Fact]
    public void TitleMenuLoadAndQuit()
    {
        Program.Start(0);
        s_MenuController menu = GameObject.FindWithTag("MainCamera").GetComponent<s_MenuController>();
        menu.IntroFinished();
        // Left from the first entry lands on the entry whose return sets Engine.QuitRequested.
        Play("left"); Play("return");
        Assert.True(Engine.QuitRequested);
        // The constructor does not reset this static flag, so it is cleared here before it can
        // affect the rest of this test or later ones.
        Engine.QuitRequested = false;
        // The two rights and the return walk from the quit entry into the options menu. This
        // matches the other menu test, where one right from NewGame gave Options.
        Play("right"); Play(""); Play("right"); Play(""); Play("return"); Play("");
        Play("down"); Play("");
        Assert.Equal(s_MenuController.OptionsMenuSelection.Load, menu.m_CurrentOptionsMenuSelection);
        Play("return");
        // The default of 5 tells a missing key apart from a stored 0, so only a Load that writes 0
        // passes.
        Assert.Equal(0, PlayerPrefs.GetInt("NewGame", 5));
        Play("150");
        Assert.Equal(1, Program.Level);
    }

    [Fact]
    public void TitleIntroUnlocksThenTwoStartPressesFinishIt()
    {
        Program.Start(0);
        s_MenuIntroInputTrigger start = Find("Intro Input").GetComponent<s_MenuIntroInputTrigger>();
        s_MenuController menu = GameObject.FindWithTag("MainCamera").GetComponent<s_MenuController>();
        // A return in the first frames must not start the intro while the trigger is still locked.
        // Forty frames later the trigger must be unlocked.
        Play("return");
        Assert.False(start.m_Activated);
        Play("40");
        Assert.False(start.m_Locked);
        // This press is given as the Start button rather than the return key.
        Play("Start");
        Assert.True(start.m_Activated);
        Assert.True(start.m_StartSound.isPlaying);
        Assert.Equal(0f, start.m_StartText.renderer.material.color.a);
        Assert.True(Find("Transition Snake").GetComponent<s_DarknessSnake>().m_active);
        Assert.True(menu.m_InIntro);
        GameObject wandering = Find("Wandering Snake");
        // Sending OnTriggerEnter with the head's collider acts out the wandering snake reaching
        // the handler without moving it there.
        Find("Snake Handler").SendMessage("OnTriggerEnter", wandering.transform.FindChild("Snake Head").collider);
        Assert.True(wandering.GetComponent<s_DarknessSnake>().m_active);
        Assert.True(wandering.transform.FindChild("Snake Head").particleSystem.enableEmission);
        // A release followed by a second press must switch to the fast intro, and 40 frames later
        // the menu must have left the intro.
        Play(""); Play("return");
        Assert.True(start.m_FastIntroActivated);
        Play("40");
        Assert.False(menu.m_InIntro);
    }

    // ---- level 1 ----

    [Fact]
    public void MotherWakesThenWalksWithTheChildren()
    {
        Program.Start(1);
        Play("10");
        Assert.Equal(s_Character.m_states.Wake, Mother().m_currentState);
        // Input during the wake must not move her, so her z is still 0 to 3 decimals.
        Play("Vertical=1 20");
        Assert.Equal(0f, Find("Player").transform.position.z, 3);
        Play("40");
        Assert.Equal(s_Character.m_states.Idle, Mother().m_currentState);
        Assert.False(Mother().m_boyDetached);
        // Pushing forward with h and k held for 60 frames must carry her 4 to 7 along z. The blue
        // child must stay within half a unit of her and both hands must be held.
        Play("Vertical=1 h k 60");
        Assert.Equal(s_Character.m_states.Walk, Mother().m_currentState);
        float z = Find("Player").transform.position.z;
        Assert.InRange(z, 4f, 7f);
        Assert.InRange(Find("Child Blue").transform.position.z, z - 0.5f, z + 0.5f);
        Assert.True(Mother().m_leftTriggerActive && Mother().m_rightTriggerActive);
        Assert.True(Find("Player").GetComponent<Animator>().IKPositionWeight(AvatarIKGoal.LeftHand) > 0.9f);
    }

    [Fact]
    public void SpeedTriggersChangeTheLimitOnce()
    {
        Awake();
        // The zone sits 3 ahead of the mother and 1 up, and is 4 wide, so walking straight forward
        // passes through it.
        GameObject zone = Levels.Zone("Fast", Find("Player").transform.position + new Vector3(0, 1, 3), new Vector3(4, 2, 1));
        s_PlayerSpeedTrigger trigger = zone.AddComponent<s_PlayerSpeedTrigger>();
        trigger.m_CurrentType = s_PlayerSpeedTrigger.TriggerType.Fast;
        // 600 frames of walking take her through the zone and on. Her speed must end within 0.05
        // of 2.
        Play("Vertical=1 600");
        Assert.InRange(Mother().m_speed, 1.95f, 2.05f);
    }

    [Fact]
    public void DetachedChildStaysBehind()
    {
        Awake();
        Play("q");
        Assert.True(Mother().m_boyDetached);
        // With only k held, the boy must stay near his start, between z -0.2 and 0.6, while the
        // girl follows to the 4 to 7 that walking reaches.
        Play("Vertical=1 k 60");
        Assert.InRange(Find("Child Blue").transform.position.z, -0.2f, 0.6f);
        Assert.InRange(Find("Child Orange").transform.position.z, 4f, 7f);
        // Holding h while the boy is away must not give both an active left trigger and a positive
        // left-hand IK weight.
        Play("h 30");
        Assert.False(Mother().m_leftTriggerActive && Find("Player").GetComponent<Animator>().IKPositionWeight(AvatarIKGoal.LeftHand) > 0);
        Play("h k 30");
        // With m_anim cleared, the next frame must still run without throwing, and the right-hand
        // IK weight must read 0.
        Find("Player").GetComponent<s_HandHolding>().m_anim = null;
        Play("h k");
        Assert.Equal(0f, Find("Player").GetComponent<Animator>().IKPositionWeight(AvatarIKGoal.RightHand));
    }

    [Fact]
    public void BlastSpendsEnergyAndStunsDarkness()
    {
        Awake();
        // Holding both hands for 200 frames must bring energy to 2, checked to 2 decimals.
        Play("h k 200");
        Assert.Equal(2f, Mother().m_EnergyLevel, 2);
        Mother().ActivateBlast = true;
        // One g press must spend all of it, 2 down to 0, and put her in PowerUse.
        Play("g");
        Assert.Equal(0f, Mother().m_EnergyLevel, 3);
        Assert.Equal(s_Character.m_states.PowerUse, Mother().m_currentState);
        Play("h k 20");
        float energy = Mother().m_EnergyLevel;
        // After 20 frames of regaining energy, a g press must leave the energy as it was.
        Play("g");
        Assert.Equal(energy, Mother().m_EnergyLevel, 3);
        // The blast object must appear within 25 frames and be gone 60 frames later, with the
        // mother back to Idle.
        Play("25");
        Assert.NotNull(Find("Mother Power Blast"));
        Play("60");
        Assert.Null(Find("Mother Power Blast"));
        Assert.Equal(s_Character.m_states.Idle, Mother().m_currentState);
    }

    [Fact]
    public void CameraFollowsTheMotherAndAZoneTurnsIt()
    {
        Awake();
        s_Camera camera = GameObject.FindWithTag("MainCamera").GetComponent<s_Camera>();
        // The zone at z 4 lies inside the 4 to 7 that 60 frames of walking reach, and asks for a
        // 90 degree orbit.
        GameObject zone = Levels.Zone("Camera Zone", new Vector3(0, 1, 4), new Vector3(4, 2, 1));
        s_CameraTrigger trigger = zone.AddComponent<s_CameraTrigger>();
        trigger.m_changeOrbit = true;
        trigger.m_orbitAngle = 90;
        Play("Vertical=1 h k 60");
        // The range 60 to 120 lets the turn still be under way rather than finished. The X orbit
        // pivot must stay within 4 of the mother.
        Assert.InRange(camera.m_orbitXAbsolute, 60f, 120f);
        Vector3 mother = Find("Player").transform.position;
        Assert.InRange((Find("Camera Orbit X").transform.position - mother).magnitude, 0f, 4f);
    }

    [Fact]
    public void LeverOpensTheFrontGateThroughItsHandler()
    {
        Awake();
        // Placing her at z 15 puts her by the gate lever without walking. Two frames pass before f
        // is pressed.
        Find("Player").transform.position = new Vector3(0, 0, 15);
        Play("2");
        Play("f");
        Play("10");
        Assert.True(Find("Gate Lever").GetComponent<s_Lever>().m_Activated);
        Assert.True(Find("Front Gate").GetComponent<s_FrontGateScript>().m_Activated);
        Assert.True(Find("Front Gate").audio.isPlaying);
    }

    [Fact]
    public void OneWayLeverSwingsOnAnswersItsEventAndSwingsBack()
    {
        Awake();
        Vector3 at = Find("Player").transform.position;
        // The lever, its two facing markers and its event all sit at the mother's position so f
        // reaches it at once. The gate is 5 ahead.
        GameObject go = Levels.Shown("One Way", at);
        Levels.Sound(go);
        s_LeverOneWay lever = go.AddComponent<s_LeverOneWay>();
        lever.m_ActivatedRotation = Levels.Facing("One Way On", at, 0, 0, -60);
        // The on and off facings are turned -60 and 60 degrees about z.
        lever.m_DeactivatedRotation = Levels.Facing("One Way Off", at, 0, 0, 60);
        lever.m_Speed = 1;
        GameObject gate = Levels.Gate("One Way Gate", at + new Vector3(0, 0, 5));
        Levels.Event("One Way Event", at, s_Event.EventTypes.MotherInteraction, s_Event.InteractionTypes.Lever, go, gate);
        Play("2");
        Play("f");
        // The second f follows in the next line with no release between. The lever's sound must be
        // playing after it.
        Play("f");
        Assert.True(go.audio.isPlaying);
        Play("30");
        Assert.True(lever.m_Activated);
        Assert.True(gate.GetComponent<s_Gate>().m_Activated);
        // Ninety frames later the lever must be off again and turned to the off facing's rotation.
        Play("90");
        Assert.False(lever.m_Activated);
        Assert.True(go.transform.rotation == lever.m_DeactivatedRotation.transform.rotation);
        // f must work again after the lever swings back.
        Play("f"); Play("30");
        Assert.True(lever.m_Activated);
    }

    [Fact]
    public void AndGateWaitsForBothChildrenOrGateForOne()
    {
        Awake();
        s_EventHandler door = Find("End Door Handler").GetComponent<s_EventHandler>();
        // No frame runs between these messages and the asserts, so the handler must react within
        // each SendMessage call. One plate must not be enough for the door.
        Find("Blue Plate").SendMessage("ChangeActivateState", true);
        Assert.False(door.m_Activated);
        Find("Orange Plate").SendMessage("ChangeActivateState", true);
        Assert.True(door.m_Activated);
        Assert.True(Find("End Front Door").GetComponent<s_FrontGateScript>().m_Activated);
        // The single button must open the end gate on its own.
        Find("End Gate Button").SendMessage("ChangeActivateState", true);
        Assert.True(Find("End Gate").GetComponent<s_Gate>().m_Activated);
    }

    [Fact]
    public void MoveableObjectDroppedInItsZoneOpensTheGate()
    {
        Awake();
        GameObject gate = Levels.Gate("Crate Gate", new Vector3(10, 0, 15));
        Levels.Event("Crate Event", new Vector3(10, 0, 10), s_Event.EventTypes.MoveableObject, s_Event.InteractionTypes.MoveableObject, null, gate);
        // The crate is tagged Moveable Object and dropped from 5 above the event at (10, 0, 10).
        // It must land there within 60 frames and open the gate.
        GameObject crate = Levels.Shown("Crate", new Vector3(10, 5, 10), null, "Moveable Object");
        Levels.Box(crate, Vector3.one, false);
        crate.AddComponent<Rigidbody>();
        Play("60");
        Assert.True(gate.GetComponent<s_Gate>().m_Activated);
    }

    [Fact]
    public void CheckpointSavesAndALoadStartRestores()
    {
        // GetTempFileName creates an empty file, so UseFile reads no values from it, and every Set
        // from here on writes to it.
        string file = Path.GetTempFileName();
        PlayerPrefs.UseFile(file);
        PlayerPrefs.SetInt("NewGame", 1);
        Awake();
        Find("Player").transform.position = new Vector3(0, 0, 15);
        Play("2"); Play("f"); Play("5");
        Find("Player").transform.position = new Vector3(0, 0, 40);
        // Three frames at z 40 must save Checkpoint 2, with the gate opened at z 15 stored as 1.
        Play("3");
        Assert.Equal("Checkpoint 2", PlayerPrefs.GetString("SaveName"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gate"));

        // Reading the same file again drops every value in memory and takes back what the first
        // half wrote, as a fresh run would. NewGame 0 then asks the start to load.
        PlayerPrefs.UseFile(file);
        PlayerPrefs.SetInt("NewGame", 0);
        Program.Start(1);
        Play("2");
        // The load must put her back at z 40, to 1 decimal, with the gate open as loaded and
        // silent.
        Assert.Equal(40f, Find("Player").transform.position.z, 1);
        Assert.True(Find("Front Gate").GetComponent<s_FrontGateScript>().m_loadedActivated);
        Assert.False(Find("Front Gate").audio.isPlaying);
        // GetInt gives 0 for a missing key too, so this passes whether Puzzle4 was saved as 0 or
        // not saved at all.
        Assert.Equal(0, PlayerPrefs.GetInt("Puzzle4"));
        // No later test reads this file, since the constructor points the store back at memory.
        File.Delete(file);
    }

    [Fact]
    public void PauseToggleAndQuitToTitle()
    {
        Awake();
        // p must set Time.timeScale to 0, and after a release a second p must set it back to 1.
        Play("p");
        Assert.Equal(0f, Time.timeScale);
        Play(""); Play("p");
        Assert.Equal(1f, Time.timeScale);
        // escape followed by 40 frames must return to the title level, 0.
        Play("escape");
        Play("40");
        Assert.Equal(0, Program.Level);
        Program.Start(1);
        // After a fresh start of level 1, f12 must leave the game on level 1.
        Play("f12");
        Assert.Equal(1, Program.Level);
    }

    [Fact]
    public void EndSequenceBlastsDarknessFadesAndLoadsCredits()
    {
        Awake();
        Find("Player").transform.position = new Vector3(0, 0, 68);
        Play("2"); Play("f");
        Play("60");
        Assert.NotNull(Find("End Blast"));
        Play("60");
        Assert.Null(Find("Lingering Darkness"));
        // Engine.GuiDraws is matched against this exact text, so any change to the alpha or its
        // formatting at that frame breaks the test.
        Assert.Contains("texture fade alpha 0.34", Engine.GuiDraws);
        Play("200");
        Assert.Equal(2, Program.Level);
    }

    [Fact]
    public void CreditsScrollFadeAndReturnToTitle()
    {
        Program.Start(2);
        // The constructor set the volume to 1, so starting the credits must have set it to 0.
        Assert.Equal(0f, AudioListener.volume);
        float y = Find("Credits Heading").transform.position.y;
        Play("60");
        // Over 60 frames the heading must rise more than 1.5 and the volume must climb above 0.3.
        // Another 300 frames must return to the title.
        Assert.True(Find("Credits Heading").transform.position.y > y + 1.5f);
        Assert.True(AudioListener.volume > 0.3f);
        Play("300");
        Assert.Equal(0, Program.Level);
    }

    // ---- pieces that level 1 does not hold, built with the example's builders ----

    [Fact]
    public void PressurePlatesStepTheIntegralDoorResetAndUnlock()
    {
        Awake();
        // The builder makes a door with 2 plates, of which the first is found by the name Test
        // Door Plate 1.
        GameObject door = Levels.IntegralDoor("Test Door", new Vector3(10, 0, 5), 2);
        Play("2");
        s_PressurePlate first = Find("Test Door Plate 1").GetComponent<s_PressurePlate>();
        // The same plate gets two messages. Sixty frames later the door must stand at y 0.3, to 1
        // decimal, with the plate showing the lit material.
        Find("Test Door Plate 1").SendMessage("ActivateInteractable");
        Find("Test Door Plate 1").SendMessage("ActivateInteractable");
        Play("60");
        Assert.Equal(0.3f, door.GetComponent<s_Door_Integral>().m_DoorObject.transform.position.y, 1);
        Assert.Equal("plate lit", first.renderer.sharedMaterial.name);
        // Activating the door must lock the plate and bring the door back down to y 0.
        door.SendMessage("Activate", true);
        Play("60");
        Assert.True(first.m_Locked);
        Assert.Equal(0f, door.GetComponent<s_Door_Integral>().m_DoorObject.transform.position.y, 1);
        // A reset zone around the mother, 3 units on each side, must unlock the plate within two
        // frames.
        Levels.Zone("Plate Reset", Find("Player").transform.position, Vector3.one * 3)
            .AddComponent<s_PressurePlateResetTrigger>().m_EventHandler = door;
        Play("2");
        Assert.False(first.m_Locked);
    }

    [Fact]
    public void CrateIsPushedByItsActiveTriggers()
    {
        Awake();
        GameObject crate = Levels.Shown("Crate", new Vector3(10, 0.5f, 10));
        Levels.Box(crate, Vector3.one, false);
        Rigidbody body = crate.AddComponent<Rigidbody>();
        body.drag = 5;
        body.constraints = RigidbodyConstraints.FreezeRotation;
        Levels.Sound(crate);
        // The left trigger zone is a child of the crate, one unit to its left at x 9.
        s_GenericTrigger left = Levels.Zone("Trigger Left", new Vector3(9, 0.5f, 10), Vector3.one, crate).AddComponent<s_GenericTrigger>();
        crate.AddComponent<s_Crate>();
        Play("10");
        // With no trigger active, the crate must not move over 10 frames. Once the left one is
        // active, 20 frames must push it past x 10.5 with its sound playing.
        Assert.Equal(10f, crate.transform.position.x, 2);
        left.Activate();
        Play("20");
        Assert.True(crate.transform.position.x > 10.5f);
        Assert.True(crate.audio.isPlaying);
    }

    [Fact]
    public void LiftCarriesItsRiderUpAndBack()
    {
        Awake();
        GameObject lift = Levels.Shown("Lift", Find("Player").transform.position);
        Levels.Box(lift, new Vector3(2, 0.2f, 2), false);
        Levels.Sound(lift);
        s_LiftScript script = lift.AddComponent<s_LiftScript>();
        // The activator zone is far away at (10, 1, 10) and is only switched on by code. The 2 by
        // 0.2 by 2 lift sits under the mother.
        script.m_activator = Levels.Zone("Lift Zone", new Vector3(10, 1, 10), Vector3.one);
        s_GenericTrigger zone = script.m_activator.AddComponent<s_GenericTrigger>();
        script.m_rider = Find("Player");
        script.m_conditions = new GameObject[0];
        // f pressed before the activator is on must leave the lift at y 0.
        Play("f 2");
        Assert.Equal(0f, lift.transform.position.y, 3);
        zone.Activate();
        // With the activator on, a release, f and 200 frames must raise the lift to 3.9, with her
        // on it between 3.5 and 4.5. A second f and 200 frames must bring it back to 0.
        Play(""); Play("f"); Play("200");
        Assert.Equal(3.9f, lift.transform.position.y, 2);
        Assert.InRange(Find("Player").transform.position.y, 3.5f, 4.5f);
        Play("f"); Play("200");
        Assert.Equal(0f, lift.transform.position.y, 2);
    }

    [Fact]
    public void TutorialMessageFadesInHoldsAndStops()
    {
        Awake();
        GameObject zone = Levels.Zone("Tutorial", new Vector3(0, 1, 3), new Vector3(4, 2, 1));
        zone.AddComponent<s_GenericTrigger>().m_stayOn = true;
        s_TutorialMessage message = zone.AddComponent<s_TutorialMessage>();
        message.m_Image = new Texture2D { name = "hold hands" };
        message.m_TextLines = new string[] { "Hold H and K" };
        // Before she walks in, no draw of the image, matched by the texture's name, may appear.
        Play("10");
        Assert.DoesNotContain(Engine.GuiDraws, d => d.StartsWith("texture hold hands"));
        Play("Vertical=1 h k 40");
        // Forty frames of walking take her into the zone 3 ahead, and 70 frames later the image
        // must be drawn at full alpha.
        Play("70");
        Assert.Contains(Engine.GuiDraws, d => d.StartsWith("texture hold hands alpha 1.0"));
        // The full-alpha draw was found earlier, so this check after 300 frames needs GuiDraws to
        // hold recent frames rather than every draw so far.
        Play("300");
        Assert.DoesNotContain(Engine.GuiDraws, d => d.StartsWith("texture hold hands"));
    }

    [Fact]
    public void CinematicShotLocksTheMotherAndReturns()
    {
        Awake();
        GameObject shot = Levels.Make("Gate Shot", new Vector3(0, 5, 10));
        s_CinematicCamera cinematic = shot.AddComponent<s_CinematicCamera>();
        cinematic.m_activator = Find("Front Gate");
        cinematic.m_lerpTime = 2;
        cinematic.m_lerpStart = Levels.Make("Shot Start", new Vector3(0, 5, 10)).transform;
        // The Lerp Destination and the Camera are children of the shot. The destination lies 8
        // ahead of the start.
        Levels.Make("Lerp Destination", new Vector3(0, 5, 18), shot);
        GameObject camera = Levels.Make("Camera", new Vector3(0, 5, 10), shot);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        Play("2");
        // Activating the gate directly starts the shot. Thirty frames later the mother must be
        // Locked, and only the shot's camera enabled.
        Find("Front Gate").SendMessage("Activate");
        Play("30");
        Assert.Equal(s_Character.m_states.Locked, Mother().m_currentState);
        Assert.False(GameObject.FindWithTag("MainCamera").camera.enabled);
        Assert.True(camera.camera.enabled);
        // Input must not move her while she is locked.
        Play("Vertical=1 20");
        Assert.Equal(0f, Find("Player").transform.position.z, 2);
        // After 300 frames the main camera must be back and forward input must move her again.
        Play("300");
        Assert.True(GameObject.FindWithTag("MainCamera").camera.enabled);
        Play("Vertical=1 20");
        Assert.True(Find("Player").transform.position.z > 0.5f);
        // Five calls back to back must leave her Locked. After 30 more frames, one further call
        // must not lock her.
        for (int i = 0; i < 5; i++) Mother().SetTimerLock(0.5f, 0.1f);
        Assert.Equal(s_Character.m_states.Locked, Mother().m_currentState);
        Play("30");
        Mother().SetTimerLock(0.5f, 0.1f);
        Assert.NotEqual(s_Character.m_states.Locked, Mother().m_currentState);
    }

    [Fact]
    public void SnatcherLassoesAChildAndAStunFreesIt()
    {
        Awake();
        // The switch is far off at x 20, and the snatcher stands 2 ahead of the mother.
        GameObject activator = Levels.Zone("Snatcher Switch", new Vector3(20, 0, 0), Vector3.one);
        s_GenericTrigger trigger = activator.AddComponent<s_GenericTrigger>();
        GameObject snatcher = Levels.Snatcher("Snatcher", new Vector3(0, 0, 2), activator);
        Play("10");
        Assert.False(snatcher.transform.FindChild("Wall").collider.enabled);
        trigger.Activate();
        // Standing and holding hands for 300 frames, the snatcher must raise its wall, trap the
        // boy and leave him detached.
        Play("h k 300");
        Assert.True(snatcher.transform.FindChild("Wall").collider.enabled);
        s_Child blue = Find("Child Blue").GetComponent<s_Child>();
        Assert.Equal(s_Character.m_states.TrappedUse, blue.m_currentState);
        Assert.True(Mother().m_boyDetached);
        // A stun from the origin must, within 2 frames, set a stun timer above 4 and free the boy
        // to Idle.
        snatcher.GetComponent<s_DarknessSnatcher>().Stun(Vector3.zero);
        Play("2");
        Assert.True(snatcher.GetComponent<s_DarknessSnatcher>().m_stunTimer > 4);
        Assert.False(blue.m_TrappedActive);
        Assert.Equal(s_Character.m_states.Idle, blue.m_currentState);
    }

    [Fact]
    public void DelayForwardsActivateToTheBridgeOnce()
    {
        Awake();
        GameObject bridge = Levels.Shown("Bridge", new Vector3(10, 0, 10));
        bridge.AddComponent<Animator>();
        s_BridgeScript script = bridge.AddComponent<s_BridgeScript>();
        script.m_MainCollider = Levels.Make("Bridge Floor", new Vector3(10, 0, 10));
        // The floor starts inactive so the test can see when the bridge turns it on.
        script.m_MainCollider.SetActive(false);
        S_DelayScript delay = Levels.Make("Bridge Delay", Vector3.zero).AddComponent<S_DelayScript>();
        delay.m_Delay = 1;
        delay.m_ActivateTarget = bridge;
        Play("2");
        delay.SendMessage("Activate");
        // With m_Delay 1, the bridge must not be activated 20 frames after the message, but must
        // be after 40.
        Play("20");
        Assert.False(script.m_Activated);
        Play("20");
        Assert.True(script.m_Activated);
        // The delay component must have removed itself after forwarding. The floor must still be
        // off right after activation and on 70 frames later, with the animator's On flag set.
        Assert.Null(Find("Bridge Delay").GetComponent<S_DelayScript>());
        Assert.False(script.m_MainCollider.activeSelf);
        Play("70");
        Assert.True(script.m_MainCollider.activeSelf);
        Assert.True(bridge.GetComponent<Animator>().GetBool("On"));
    }

    [Fact]
    public void MainDoorCrystalBrightensThenOpensItsTargetOnce()
    {
        Awake();
        GameObject gate = Levels.Gate("Main Door", new Vector3(10, 0, 10));
        s_MainDoorCrystal crystal = Levels.Shown("Main Door Crystal", new Vector3(10, 2, 10)).AddComponent<s_MainDoorCrystal>();
        crystal.m_Delay = 2;
        crystal.m_ActivateTarget = gate;
        Play("10");
        // With m_Delay 2, emission starts at 0. It must be 0.1 after 30 frames with the gate still
        // shut, and the gate must open within 35 more.
        Assert.Equal(0f, crystal.renderer.materials[0].GetFloat("_EmissionRange"));
        crystal.SendMessage("Activate");
        Play("30");
        Assert.Equal(0.1f, crystal.renderer.materials[0].GetFloat("_EmissionRange"), 2);
        Assert.False(gate.GetComponent<s_Gate>().m_Activated);
        Play("35");
        Assert.True(gate.GetComponent<s_Gate>().m_Activated);
        // The crystal component must have removed itself once it opened the gate.
        Assert.Null(Find("Main Door Crystal").GetComponent<s_MainDoorCrystal>());
    }

    [Fact]
    public void SoundManagerPlaysAndFadesOutItsSounds()
    {
        Awake();
        GameObject owner = Levels.Make("Speaker", Vector3.zero);
        // Levels.Audio gives an object with one child per named sound and an s_SoundManager. The
        // manager is fetched only after two frames have run.
        GameObject audio = Levels.Audio(owner, "Hum", "Click");
        audio.transform.FindChild("Hum").audio.loop = true;
        Play("2");
        s_SoundManager manager = audio.GetComponent<s_SoundManager>();
        manager.PlaySound("Hum");
        manager.PlaySound("Click");
        Assert.True(audio.transform.FindChild("Hum").audio.isPlaying);
        // Stopping Hum with 3 must start a fade. After 10 frames the status reads FadeOut with the
        // volume between 0.1 and 0.9, and 60 frames later it is Stopped and silent.
        manager.StopSound("Hum", 3);
        Play("10");
        AudioSource hum = audio.transform.FindChild("Hum").audio;
        Assert.Equal("FadeOut", hum.GetComponent<s_SoundStatus>().m_state);
        Assert.InRange(hum.volume, 0.1f, 0.9f);
        Play("60");
        Assert.False(hum.isPlaying);
        Assert.Equal("Stopped", hum.GetComponent<s_SoundStatus>().m_state);
        // Without a fade time, Click must stop at once, before any frame runs.
        manager.StopSound("Click");
        Assert.False(audio.transform.FindChild("Click").audio.isPlaying);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WallPullsTheCameraInUnlessSeethrough(bool seethrough)
    {
        Awake();
        // A wall 0.3 thick and 6 wide stands at z -4.7, behind the mother. The camera's distance
        // from its pivot is read as minus its local z.
        GameObject wall = Levels.Make("Wall Behind", new Vector3(0, 4, -4.7f));
        Levels.Box(wall, new Vector3(6, 6, 0.3f), false);
        if (seethrough) wall.AddComponent<s_Seethrough>();
        Play("60");
        Transform camera = GameObject.FindWithTag("MainCamera").transform;
        float distance = -camera.localPosition.z;
        if (seethrough)
        {
            // A seethrough wall must leave the full 6, to 1 decimal, while a solid one must pull
            // the camera in to between 4 and 5.
            Assert.Equal(6f, distance, 1);
            return;
        }
        Assert.InRange(distance, 4f, 5f);
        // A post behind the wall on the centre ray, listed after it, must not move the camera back.
        Vector3 pivot = camera.parent.position;
        // The post goes 5.6 out along the line from pivot to camera, beyond the 4 to 5 the camera
        // now sits at.
        Levels.Box(Levels.Make("Farther Post", pivot + (camera.position - pivot).normalized * 5.6f), new Vector3(0.6f, 0.6f, 0.3f), false);
        Play("60");
        Assert.InRange(-camera.localPosition.z, 4f, distance);
    }

    [Fact]
    public void CameraKeepsAnUpwardStartingPitch()
    {
        Program.Start(1);
        // The Y orbit is tilted to -10 before any frame runs, and the camera must keep that pitch.
        Find("Camera Orbit Y").transform.localRotation = Quaternion.Euler(-10, 0, 0);
        Play("2");
        Assert.Equal(-10f, GameObject.FindWithTag("MainCamera").GetComponent<s_Camera>().m_orbitYAbsolute, 1);
    }

    [Fact]
    public void PainZoneDarkensTheScreenAndItRecovers()
    {
        Awake();
        GameObject zone = Levels.Zone("Pain", new Vector3(0, 1, 3), new Vector3(4, 2, 2));
        zone.AddComponent<s_CausePain>().m_tags.Add("Mother");
        GameObject effect = Find("Darkness Effect");
        Play("5");
        // Before she reaches the zone, the darkness effect must be hidden.
        Assert.False(effect.renderer.enabled);
        Play("Vertical=1 h k 45");
        // Forty-five frames of walking take her into the zone 3 ahead. The effect must show and
        // shrink below 0.45 wide.
        Assert.True(effect.renderer.enabled);
        Assert.True(effect.transform.localScale.x < 0.45f);
        Play("Vertical=1 h k 60");
        // Sixty more frames of walking take her past the zone, and 150 idle frames later the
        // effect must be hidden again.
        Play("150");
        Assert.False(effect.renderer.enabled);
    }

    [Fact]
    public void FootstepsPlayOnlyWhileWalking()
    {
        Awake();
        Play("30");
        // Thirty idle frames must give no footsteps. Twenty frames of walking must play a clip
        // whose name starts with step.
        Assert.False(Find("Player").audio.isPlaying);
        Play("Vertical=1 h k 20");
        Assert.True(Find("Player").audio.isPlaying);
        Assert.StartsWith("step", Find("Player").audio.clip.name);
    }

    /// <summary>
    /// Both cases run so the lamp must also work with no light at all.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LampFiresOneBlastWhenItsEventActivatesAndGlowsAgain(bool light)
    {
        Awake();
        Vector3 at = Find("Player").transform.position;
        GameObject trigger = Levels.Zone("Lamp Trigger", at + new Vector3(0, 1, 4), new Vector3(3, 2, 1));
        trigger.AddComponent<s_GenericTrigger>().m_stayOn = true;
        // Power is a child of Audio, which is a child of the trigger, matching the FindChild path
        // read below.
        Levels.Sound(Levels.Make("Power", at, Levels.Make("Audio", at, trigger)));
        s_LampStun lamp = Levels.Make("Lamp", at + new Vector3(2, 0, 4)).AddComponent<s_LampStun>();
        lamp.m_eventObject = trigger;
        lamp.m_light = light ? Levels.Make("Lamp Light", at) : null;
        if (light) lamp.m_light.AddComponent<Light>().intensity = 2;
        lamp.m_crystal = Levels.Shown("Lamp Crystal", at);
        lamp.m_crystal.renderer.material.SetFloat("_EmissionRange", 1.5f);
        Play("30");
        // Thirty frames in, the lamp's light must be at 0.
        if (light) Assert.Equal(0f, lamp.m_light.light.intensity);
        Assert.Null(Find("Mother Power Blast"));
        // The trigger is 4 ahead. After 40 frames of walking and 30 still, the lamp must not be
        // used yet, and 20 frames later the blast must exist with the Power sound playing.
        Play("Vertical=1 40");
        Play("30");
        Assert.False(lamp.m_used);
        Play("20");
        Assert.NotNull(Find("Mother Power Blast"));
        Assert.True(trigger.transform.FindChild("Audio").FindChild("Power").audio.isPlaying);
        Play("90");
        // After 90 more frames the light must be back at 2 and the crystal's emission at the 1.5
        // set above.
        if (light) Assert.Equal(2f, lamp.m_light.light.intensity);
        Assert.Equal(1.5f, lamp.m_crystal.renderer.materials[0].GetFloat("_EmissionRange"));
    }

    [Fact]
    public void LightingEveryCrystalDefeatsTheSnatcher()
    {
        Awake();
        // With no activator zone, the snatcher is switched on by calling Activate.
        GameObject snatcher = Levels.Snatcher("Snatcher", new Vector3(10, 0, 10), null);
        List<GameObject> crystals = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            GameObject crystal = Levels.Shown("Crystal " + i, new Vector3(12 + i, 1, 10));
            Levels.Sound(crystal);
            crystal.AddComponent<s_CrystalEvent>();
            crystals.Add(crystal);
        }
        snatcher.AddComponent<s_CrystalDarknessActivator>().m_activators = crystals;
        Play("2");
        snatcher.GetComponent<s_DarknessSnatcher>().Activate();
        crystals[0].SendMessage("Activate");
        Play("2");
        // Two frames after the first crystal, its Sparkle sound must play. 38 frames later the
        // snatcher must still be active, with crystal 0 at full red and crystal 1 still at 0.1.
        Assert.True(crystals[0].transform.FindChild("Audio").FindChild("Sparkle").audio.isPlaying);
        Play("38");
        Assert.True(snatcher.GetComponent<s_DarknessSnatcher>().m_Activated);
        Assert.Equal(1f, crystals[0].renderer.material.color.r, 2);
        Assert.Equal(0.1f, crystals[1].renderer.material.color.r, 2);
        // Lighting the second and last crystal must, within 2 frames, switch the snatcher off,
        // stun it above 4 and drop its wall.
        crystals[1].SendMessage("Activate");
        Play("2");
        Assert.False(snatcher.GetComponent<s_DarknessSnatcher>().m_Activated);
        Assert.True(snatcher.GetComponent<s_DarknessSnatcher>().m_stunTimer > 4);
        Assert.False(snatcher.transform.FindChild("Wall").collider.enabled);
    }

    [Fact]
    public void PillarStepsWhileInteractableAndReportsItsCorrectState()
    {
        Awake();
        GameObject pillar = Levels.Shown("Pillar", new Vector3(10, 0, 10));
        Levels.Sound(pillar);
        s_StatePillar script = pillar.AddComponent<s_StatePillar>();
        script.m_Interactable = true;
        script.m_PillarObject = pillar;
        script.m_DestinationObject = Levels.Make("Pillar Facing", pillar.transform.position);
        script.m_Speed = 1;
        s_Event check = Levels.Event("Pillar Check", new Vector3(20, 0, 20), s_Event.EventTypes.EventCheck, s_Event.InteractionTypes.EventCheck, pillar).GetComponent<s_Event>();
        Play("2");
        // StateFive is set after two frames, and 30 frames later the check must still be off.
        script.m_CurrentState = s_StatePillar.PillarStates.StateFive;
        Play("30");
        Assert.False(check.m_Activated);
        // The interact message must start the sound within 2 frames and leave the yaw at 300
        // degrees 40 frames later.
        pillar.SendMessage("ActivateInteractable");
        Play("2");
        Assert.True(pillar.audio.isPlaying);
        Play("40");
        Assert.Equal(300f, pillar.transform.eulerAngles.y, 0);
        pillar.SendMessage("Activate");
        // Right after Activate and another interact, with no frame between, the state must read
        // StateSix. Once that is also the correct state, 5 frames must be enough for the check.
        pillar.SendMessage("ActivateInteractable");
        Assert.Equal(s_StatePillar.PillarStates.StateSix, script.m_CurrentState);
        script.m_CorrectState = s_StatePillar.PillarStates.StateSix;
        Play("5");
        Assert.True(check.m_Activated);
    }

    [Fact]
    public void PoweredGlyphStaysLitForItsDelay()
    {
        Awake();
        GameObject glyph = Levels.Make("Glyph", new Vector3(10, 0, 10));
        s_PoweredGlyph script = glyph.AddComponent<s_PoweredGlyph>();
        script.m_Light = glyph.AddComponent<Light>();
        script.m_Light.intensity = 0;
        script.m_MaxLightIntesity = 1;
        script.m_PowerDownDelay = 2;
        Play("2");
        glyph.SendMessage("ActivateInteractable");
        // Forty-five frames after the interact, the glyph must be on with its light at the maximum
        // of 1 or more. Sixty frames later it must be off, with the light back under 0.5.
        Play("45");
        Assert.True(script.m_Activated);
        Assert.True(script.m_Light.intensity >= 1);
        Play("60");
        Assert.False(script.m_Activated);
        Assert.InRange(script.m_Light.intensity, -0.05f, 0.5f);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, -1)]
    public void CameraTurnsAsTheStoredOptionSays(int option, int sign)
    {
        // The option is stored before Awake starts the level.
        PlayerPrefs.SetInt("Camera Option", option);
        Awake();
        s_Camera camera = GameObject.FindWithTag("MainCamera").GetComponent<s_Camera>();
        float yaw = camera.m_orbitXAbsolute;
        Play("Camera_Horizontal=1 10");
        // sign flips the expected turn. With option 0 the yaw must drop by more than 5; with
        // option 1 it must rise by more than 5, as +8 times -1 gives -8, below -5.
        Assert.True((camera.m_orbitXAbsolute - yaw) * sign < -5);
        float pitch = camera.m_orbitYAbsolute;
        Play("Camera_Vertical=1 200");
        // Two hundred frames of vertical input must change the pitch while keeping it between -90
        // and 90.
        Assert.InRange(camera.m_orbitYAbsolute, -90f, 90f);
        Assert.NotEqual(pitch, camera.m_orbitYAbsolute);
    }

    [Fact]
    public void FallingCrateSpawnsItsCollisionSoundOnce()
    {
        Awake();
        GameObject sound = Levels.Make("Crate Thud", Vector3.zero);
        s_CrateCollisionSound thud = sound.AddComponent<s_CrateCollisionSound>();
        thud.m_SoundOne = Levels.Sound(Levels.Make("Thud 1", Vector3.zero, sound));
        thud.m_SoundTwo = Levels.Sound(Levels.Make("Thud 2", Vector3.zero, sound));
        thud.m_SoundThree = Levels.Sound(Levels.Make("Thud 3", Vector3.zero, sound));
        Engine.MakePrefab(sound);
        GameObject crate = Levels.Shown("Falling Crate", new Vector3(10, 3, 10));
        Levels.Box(crate, Vector3.one, false);
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<s_CrateSoundDetector>().m_SoundPrefab = sound;
        Play("40");
        // Dropped from y 3, the unit crate must rest at 0.5 after 40 frames.
        Assert.Equal(0.5f, crate.transform.position.y, 1);
        List<GameObject> thuds = new List<GameObject>();
        // Every object is scanned by name. Exactly one Crate Thud may be found, at the crate's x
        // of 10, playing exactly one of its three sounds.
        foreach (GameObject go in Engine.Objects) if (go.name == "Crate Thud") thuds.Add(go);
        Assert.Single(thuds);
        s_CrateCollisionSound played = thuds[0].GetComponent<s_CrateCollisionSound>();
        AudioSource[] sources = { played.m_SoundOne, played.m_SoundTwo, played.m_SoundThree };
        Assert.Single(sources, a => a.isPlaying);
        Assert.Equal(10f, thuds[0].transform.position.x, 0);
    }

    [Fact]
    public void SimpleSoundsChainAndRootsScroll()
    {
        Awake();
        GameObject first = Levels.Make("Chime 1", Vector3.zero);
        GameObject second = Levels.Make("Chime 2", Vector3.zero);
        Levels.Sound(first, 5);
        Levels.Sound(second, 5);
        s_SimpleSoundScript chime = first.AddComponent<s_SimpleSoundScript>();
        // The first chime has m_Delay 1 and the second as its target. The second must be silent 10
        // frames after the message and playing 30 frames later.
        chime.m_Delay = 1;
        chime.m_Targets = new GameObject[] { second };
        second.AddComponent<s_SimpleSoundScript>();
        GameObject roots = Levels.Shown("Roots", Vector3.zero);
        roots.AddComponent<s_RootTextureOffset>().m_ScrollSpeed = 1;
        Play("2");
        first.SendMessage("Activate");
        roots.SendMessage("Activate");
        Play("10");
        Assert.True(first.audio.isPlaying);
        Assert.False(second.audio.isPlaying);
        Play("30");
        Assert.True(second.audio.isPlaying);
        // At scroll speed 1, the roots' texture offset must fall below -0.1 in y within those 40
        // frames.
        Assert.True(roots.renderer.material.mainTextureOffset.y < -0.1f);
    }

    [Fact]
    public void GlyphGlowsWithItsActivatorAndFades()
    {
        Awake();
        s_GenericTrigger activator = Levels.Zone("Glow Switch", new Vector3(20, 0, 20), Vector3.one).AddComponent<s_GenericTrigger>();
        GameObject glyph = Levels.Shown("Glowing Glyph", new Vector3(10, 0, 10));
        s_GlyphGlow glow = glyph.AddComponent<s_GlyphGlow>();
        glow.m_activator = activator.gameObject;
        glow.m_lightObject = glyph.AddComponent<Light>();
        Play("2");
        // Unlit, the glyph must be 0.1 red with light range 1. Forty frames after activation it
        // must be 1 red with range 10, and 40 frames after deactivation 0.1 red again.
        Assert.Equal(0.1f, glyph.renderer.material.color.r, 2);
        Assert.Equal(1f, glow.m_lightObject.range, 2);
        activator.Activate();
        Play("40");
        Assert.Equal(1f, glyph.renderer.material.color.r, 2);
        Assert.Equal(10f, glow.m_lightObject.range, 2);
        activator.Deactivate();
        Play("40");
        Assert.Equal(0.1f, glyph.renderer.material.color.r, 2);
    }

    [Fact]
    public void BeamTurnsLimiterClampsAndSimpleMoveFollowsTheAxes()
    {
        Awake();
        GameObject beam = Levels.Make("Beam", Vector3.zero);
        beam.AddComponent<s_LightBeamRotation>().m_Speed = 30;
        GameObject bone = Levels.Make("Bone", Vector3.zero);
        bone.transform.rotation = Quaternion.Euler(0, 45, 0);
        s_RotationLimiter limiter = bone.AddComponent<s_RotationLimiter>();
        limiter.Bone = bone;
        limiter.LockY = true;
        GameObject mover = Levels.Make("Mover", new Vector3(20, 0, 20));
        mover.AddComponent<s_SimpleMove>();
        // All three run over the same 30 frames of horizontal input. The beam must reach 30
        // degrees at m_Speed 30, the bone's yaw must go from 45 to 10, and the mover must go from
        // x 20 to 30.
        Play("Horizontal=1 30");
        Assert.Equal(30f, beam.transform.eulerAngles.y, 0);
        Assert.Equal(10f, bone.transform.eulerAngles.y, 0);
        Assert.Equal(30f, mover.transform.position.x, 1);
    }

    [Fact]
    public void ClueWallShowsWhichGlyphsAreLit()
    {
        Awake();
        s_ClueWall wall = Levels.Shown("Clue Wall", new Vector3(10, 0, 10)).AddComponent<s_ClueWall>();
        wall.m_ClueWallObject = wall.gameObject;
        wall.m_DefaultMaterial = new Material { name = "plain" };
        wall.m_BlueActivatedMaterial = new Material { name = "blue" };
        wall.m_OrangeActivatedMaterial = new Material { name = "orange" };
        wall.m_BothActivatedMaterial = new Material { name = "both" };
        foreach (string colour in new[] { "Blue", "Orange" })
        {
            GameObject glyph = Levels.Make(colour + " Glyph", new Vector3(10, 0, 12));
            s_PoweredGlyph powered = glyph.AddComponent<s_PoweredGlyph>();
            powered.m_Light = glyph.AddComponent<Light>();
            powered.m_PowerDownDelay = 2;
            if (colour == "Blue") wall.m_BlueGlyphObject = glyph; else wall.m_OrangeGlyphObject = glyph;
        }
        // Each glyph has a power-down delay of 2. The wall must show plain, then blue after the
        // blue glyph is lit, then both after the orange one, each two frames later.
        Play("2");
        Assert.Equal("plain", wall.renderer.sharedMaterial.name);
        wall.m_BlueGlyphObject.SendMessage("ActivateInteractable");
        Play("2");
        Assert.Equal("blue", wall.renderer.sharedMaterial.name);
        wall.m_OrangeGlyphObject.SendMessage("ActivateInteractable");
        Play("2");
        Assert.Equal("both", wall.renderer.sharedMaterial.name);
    }

    [Fact]
    public void FeetOnTheGroundAreSetOnItFeetInTheAirAreNot()
    {
        Awake();
        GameObject walker = Levels.Make("Walker", new Vector3(10, 0, 5));
        Animator animator = walker.AddComponent<Animator>();
        s_FeetIK feet = walker.AddComponent<s_FeetIK>();
        feet.LeftKnee = Levels.Make("Left Knee", new Vector3(9.8f, 0.5f, 5), walker);
        feet.RightKnee = Levels.Make("Right Knee", new Vector3(10.2f, 0.5f, 5), walker);
        feet.LeftFoot = Levels.Make("Left Foot", new Vector3(9.8f, 0.03f, 5), walker);
        feet.RightFoot = Levels.Make("Right Foot", new Vector3(10.2f, 0.4f, 5), walker);
        feet.m_LeftFootOffset = 0.1f;
        feet.m_RightFootOffset = 0.1f;
        Play("2");
        // The left foot, 0.03 up, must get its IK target at y 0.1, its offset. The right foot, 0.4
        // up, must keep a target of Vector3.zero.
        Assert.Equal(new Vector3(9.8f, 0.1f, 5), animator.IKPosition(AvatarIKGoal.LeftFoot));
        Assert.Equal(Vector3.zero, animator.IKPosition(AvatarIKGoal.RightFoot));
    }

    [Fact]
    public void MusicFadesInAfterItsDelayAndHighlightsPulse()
    {
        Awake();
        GameObject music = Levels.Make("Music", Vector3.zero);
        // The music starts silent, with a delay of 1 and a target volume of 0.5.
        Levels.Sound(music, 100).volume = 0;
        s_MusicFade fade = music.AddComponent<s_MusicFade>();
        fade.m_delay = 1;
        fade.m_targetVolume = 0.5f;
        GameObject lamp = Levels.Shown("Highlighted Lamp", new Vector3(0, 0, 5));
        lamp.AddComponent<s_HighlightAnimatior>();
        Play("20");
        // It must not play after 20 frames, must play at between 0.1 and 0.4 after 40 more, and
        // must be exactly 0.5 after 120 more.
        Assert.False(music.audio.isPlaying);
        Play("40");
        Assert.True(music.audio.isPlaying);
        Assert.InRange(music.audio.volume, 0.1f, 0.4f);
        Play("120");
        Assert.Equal(0.5f, music.audio.volume);
        // The lamp's _Illum offset must be below -0.5 in y, and a Highlight Audio child holding
        // Highlight must exist.
        Assert.True(lamp.renderer.material.GetTextureOffset("_Illum").y < -0.5f);
        Assert.NotNull(lamp.transform.FindChild("Highlight Audio").FindChild("Highlight"));
    }

    [Fact]
    public void FinalLiftCarriesItsPartsAndTheMotherUp()
    {
        Awake();
        GameObject lift = Find("Final Lift");
        s_FinalLift script = lift.GetComponent<s_FinalLift>();
        // She stands at the lift's position, so within 10 frames of activation she must be above
        // 0.1, with the lift's sound and Moving flag on.
        Find("Player").transform.position = lift.transform.position;
        Play("2");
        lift.SendMessage("Activate");
        Play("10");
        Assert.True(script.m_Sound.audio.isPlaying);
        Assert.True(script.m_Animation.GetComponent<Animator>().GetBool("Moving"));
        Assert.True(Find("Player").transform.position.y > 0.1f);
        Play("200");
        // After 200 more frames, the second lift part must be at y 6, within leeway and no longer
        // Moving.
        Assert.Equal(6f, script.m_LiftComponents[1].transform.position.y, 1);
        Assert.True(script.m_WithinLeeway);
        Assert.False(script.m_Animation.GetComponent<Animator>().GetBool("Moving"));
    }

    [Fact]
    public void ChildSpotTakesTheLetGoChildUsesItsPowerOnceAndGivesItBack()
    {
        Awake();
        GameObject boy = Find("Child Blue");
        GameObject spot = Levels.Zone("Child Spot", boy.transform.position + new Vector3(0, 0, 1.5f), new Vector3(1.5f, 4, 3));
        s_ChildPowerScript power = spot.AddComponent<s_ChildPowerScript>();
        power.m_ChildObject = boy;
        power.m_Direction = s_ChildPowerScript.DirToFace.Right;
        GameObject girl = Find("Child Orange");
        GameObject girlSpot = Levels.Zone("Girl Spot", girl.transform.position, new Vector3(1.5f, 4, 1.5f));
        // This second spot, at the girl's position, also names the boy.
        girlSpot.AddComponent<s_ChildPowerScript>().m_ChildObject = boy;
        Play("e");
        Play("30");
        // After e and 30 frames the boy must still be held, at full energy, with Blue Hold as his
        // hand to hold.
        Assert.Equal(1f, boy.GetComponent<s_Child>().m_EnergyLevel, 3);
        Assert.Equal(Find("Blue Hold").transform, boy.GetComponent<s_ChildNav>().m_HandToHold);
        // Object is UnityEngine.Object, as System is not imported. The second spot is removed
        // before the boy is let go.
        Object.Destroy(girlSpot);
        Play("q");
        Play("40");
        // Forty frames after q, the boy must stand at the spot's z, face along +x and have spent
        // 0.15 energy, 1 down to 0.85.
        Assert.Equal(spot.transform.position.z, boy.transform.position.z, 1);
        Assert.True(boy.transform.rotation == Quaternion.LookRotation(Vector3.right));
        Assert.Equal(0.85f, boy.GetComponent<s_Child>().m_EnergyLevel, 3);
        // A second q must give him back to the mother's hand within 2 frames.
        Play("q");
        Play("2");
        Assert.Equal(Find("Blue Hold").transform, boy.GetComponent<s_ChildNav>().m_HandToHold);
    }

    [Fact]
    public void CrateZoneStartsThePushOncePerEntry()
    {
        Awake();
        GameObject zone = Levels.Zone("Crate Zone", new Vector3(0, 1, 3), new Vector3(3, 2, 1));
        zone.AddComponent<s_PlayerPowerCrateScript>().m_Player = Find("Player");
        // Walking into the zone 3 ahead for 35 frames must find her in PushCrate. After 30 more
        // frames of walking she must be back to Walk.
        Play("Vertical=1 35");
        Assert.Equal(s_Character.m_states.PushCrate, Mother().m_currentState);
        Play("Vertical=1 30");
        Assert.Equal(s_Character.m_states.Walk, Mother().m_currentState);
    }

    [Theory]
    [InlineData(s_PlayerPowerScript.PowerType.Power, 0.85f, false)]
    [InlineData(s_PlayerPowerScript.PowerType.SpinGlyph, 1f, true)]
    public void PowerZoneSpendsEnergyOnFAndOnlyAGlyphWorksAgain(s_PlayerPowerScript.PowerType type, float energy, bool again)
    {
        Awake();
        // The zone surrounds the mother's start, 3 on each side, so f works without walking.
        GameObject zone = Levels.Zone("Power Zone", new Vector3(0, 1, 0), new Vector3(3, 2, 3));
        s_PlayerPowerScript power = zone.AddComponent<s_PlayerPowerScript>();
        power.m_powerType = type;
        Play("2");
        Play("f");
        Assert.True(power.m_Activated);
        // A Power zone must take 0.15 energy (1 down to 0.85), while a SpinGlyph zone takes none.
        Assert.Equal(energy, Mother().m_EnergyLevel, 2);
        Play("90");
        Assert.Equal(s_Character.m_states.Idle, Mother().m_currentState);
        Play("f"); Play("2");
        // Once she is back to Idle, a second f must put her in PowerUse again only for the glyph.
        Assert.Equal(again, Mother().m_currentState == s_Character.m_states.PowerUse);
    }
}
