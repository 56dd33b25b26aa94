/*
 * Builds level scenes from engines, cars, junctions, turns, signals, tunnels, tutorials, a hud and
 * a sound manager, then drives them with taps, mouse and touch input and timed runs of the scene
 * host. The static helpers at the top each assemble one kind of object with the tags, colliders,
 * bodies and child objects the level scripts look up, and the tests combine them inside Host.Build
 * before any frame runs. Assertions read back positions, velocities, active flags, audio state,
 * hud move counts and the loaded scene, with expected numbers following from the set speeds and
 * times.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The level scene's jobs and the drag-to-spin model, built as a scene would join them.</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Parents the object first and then sets its world position, so the given x and z are world
    /// coordinates even for children; y is always 0.
    /// </summary>
    static GameObject At(string name, float x, float z, GameObject parent = null)
    {
        GameObject g = Make(name, parent);
        g.transform.position = new Vector3(x, 0f, z);
        return g;
    }

    static GameObject Box(GameObject g, bool trigger = false)
    {
        g.AddComponent<BoxCollider>().isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// Freezes Y so the body stays on the ground plane, and starts it moving along z at the given
    /// speed; a speed of 0 leaves it at rest.
    /// </summary>
    static Rigidbody Body(GameObject g, float speed = 0f)
    {
        Rigidbody r = g.AddComponent<Rigidbody>();
        r.constraints = RigidbodyConstraints.FreezePositionY;
        r.velocity = new Vector3(0f, 0f, speed);
        return r;
    }

    /// <summary>
    /// The engine is a tagged, boxed body at rest, with its anchor on a separate object at the same
    /// spot and an empty bogie list, which the tunnel test replaces with real cars.
    /// </summary>
    static Engine MakeEngine(float x, float z)
    {
        GameObject g = Box(At("Engine", x, z));
        g.tag = "Engine";
        Body(g);
        Engine e = g.AddComponent<Engine>();
        e.Anchor = At("Anchor", x, z).transform;
        e.bogies = new GameObject[0];
        return e;
    }

    static SoundManager Sounds()
    {
        SoundManager s = Make("Sounds").AddComponent<SoundManager>();
        // Fills every public field of SoundManager with an AudioSource on a child named after the
        // field, so each sound the scripts ask for exists; a public field of another type would
        // make SetValue throw.
        foreach (FieldInfo f in typeof(SoundManager).GetFields()) f.SetValue(s, Make(f.Name, s.gameObject).AddComponent<AudioSource>());
        return s;
    }

    static Hud MakeHud()
    {
        // The pause panel starts hidden, and an InputController object is added beside the hud.
        Hud h = Make("Hud").AddComponent<Hud>();
        h.movesText = Make("Moves", h.gameObject).AddComponent<TextMesh>();
        h.pausePanel = Make("PausePanel", h.gameObject);
        h.pausePanel.SetActive(false);
        Make("Input").AddComponent<InputController>();
        return h;
    }

    /// <summary>A junction tagged "Junction" whose tappable track is a child at its centre.</summary>
    static Junction MakeJunction(bool active = true)
    {
        GameObject j = At("Junction", 0f, 0f);
        j.tag = "Junction";
        j.AddComponent<AudioSource>();
        Box(At("JunctionTrack", 0f, 0f, j));
        Junction junction = j.AddComponent<Junction>();
        junction.isActive = active;
        return junction;
    }

    static Signal MakeSignal(float z, float timeToStop)
    {
        // The signal stands at x 5 beside the track, while its stop trigger is placed at x 0 on
        // the track line at the same z; the trigger and the red light start inactive.
        GameObject g = Box(At("Signal", 5f, z));
        g.AddComponent<AudioSource>();
        Signal s = g.AddComponent<Signal>();
        s.TimeToStop = timeToStop;
        s.triggerToStop = Box(At("StopTrigger", 0f, z, g), true);
        s.triggerToStop.SetActive(false);
        s.lightGreen = Make("Green", g);
        s.lightRed = Make("Red", g);
        s.lightRed.SetActive(false);
        s.blocker = Make("Blocker", g);
        // The blocker starts raised at 80 degrees about z; the signal test expects it at 0 while
        // the train is held and back at 80 afterwards.
        s.blocker.transform.localEulerAngles = new Vector3(0f, 0f, 80f);
        return s;
    }

    /// <summary>An object with the collider trigger of a train's end, driven along z.</summary>
    static GameObject TrainEnd(float x, float z, float speed)
    {
        GameObject g = Box(At("TrainEnd", x, z), true);
        Body(g, speed);
        g.AddComponent<TrainEndTrigger>();
        return g;
    }

    static GameObject Tip(string name, GameObject t, out TextMesh text)
    {
        // Builds a tutorial's pointer arrow with its Animator off and three positions to move
        // between, plus a hidden message bubble under the tutorial that holds a TextMesh handed
        // back through text.
        GameObject arrow = Make(name + "Arrow");
        arrow.AddComponent<Animator>().enabled = false;
        arrow.AddComponent<AnimateTweenUsingPositionArray>().positions = new[] { Vector3.right, Vector3.up, Vector3.forward };
        GameObject panel = Make(name + "Bubble", t);
        panel.SetActive(false);
        text = Make("Text", panel).AddComponent<TextMesh>();
        return arrow;
    }

    static TutorialScript MakeTutorial()
    {
        GameObject g = Make("Tutorial");
        TutorialScript t = g.AddComponent<TutorialScript>();
        t.Arrow = Tip("", g, out t.messageMesh);
        // The panel is the text's parent, which is the bubble made by Tip.
        t.MessagePanel = t.messageMesh.transform.parent.gameObject;
        t.startButton = Box(At("Start", -20f, 0f));
        t.PlayButtonGlow = Make("Glow");
        t.PlayButtonGlow.SetActive(false);
        t.CompleteOverlay = Make("Overlay");
        t.CompleteOverlay.SetActive(false);
        t.message = "TAP THE JUNCTION";
        t.delayForText = 0.5f;
        // Two panel positions are given; after the junction step the test expects the panel at the
        // second one.
        t.messagePannelPositions = new[] { Vector3.zero, Vector3.one };
        return t;
    }

    static MultiOperateTutorialScript MakeMultiTutorial()
    {
        GameObject g = Make("MultiTutorial");
        MultiOperateTutorialScript m = g.AddComponent<MultiOperateTutorialScript>();
        m.Arrow = Tip("Multi", g, out m.messageMesh);
        m.MessagePanel = m.messageMesh.transform.parent.gameObject;
        m.message = "SWITCH BOTH";
        m.delayForText = 0.5f;
        m.messagePannelPositions = new[] { Vector3.zero };
        return m;
    }

    [Fact]
    public void StartButtonRunsTheEnginesCarsFollowAndTheFollowCameraTracks()
    {
        GameObject start = null, drag = null, follow = null, car1 = null, car2 = null, car3 = null;
        Engine e = null;
        Host.Build(() =>
        {
            drag = MainCamera().gameObject;
            Sounds();
            e = MakeEngine(20f, 10f);
            follow = MainCamera().gameObject;
            follow.AddComponent<CameraFollow>().target = e.gameObject;
            follow.SetActive(false);
            start = Box(At("Start", -20f, 0f));
            StartGame sg = start.AddComponent<StartGame>();
            sg.engines = new[] { e.gameObject };
            sg.dragCamera = drag;
            sg.followCamera = follow;
            car1 = At("Car1", 20f, 7f);
            Body(car1);
            car1.AddComponent<PhysicsBogie>();
            TrainFollow f = car1.AddComponent<TrainFollow>();
            f.target = e.Anchor;
            f.minDist = 3f;
            f.maxDist = 6f;
            f.maxLerpFactor = 0.5f;
            f.Anchor = car1;
            car2 = At("Car2", 20f, 4f);
            Train2 t2 = car2.AddComponent<Train2>();
            t2.target = car1.transform;
            t2.minLerpFactor = 0.05f;
            t2.maxLerpFactor = 0.5f;
            t2.maxDist = 5f;
            car3 = At("Car3", 20f, 1f);
            TrainFollow b = car3.AddComponent<TrainFollow>();
            b.target = car1.transform;
            b.isBogie = true;
            b.minDist = 3f;
            car3.AddComponent<Bogie>().target = car1.transform;
        });
        Host.Tap(start);
        Assert.False(start.activeSelf || drag.activeSelf);
        Assert.True(follow.activeSelf && e.gameObject.activeSelf);
        Host.Run(1.5f);
        // c1 records where the first car is 1.5 s after the start; the third car, a bogie
        // following it, is later expected within 0.25 of that point.
        Vector3 c1 = car1.transform.position;
        Host.Run(2.5f);
        // After 4 s the engine runs at 5 along z, so from z 10 it passes 29. The follow camera
        // keeps 10 behind it in z, and the first car is kept 2.5 to 4.5 from it.
        Vector3 p = e.transform.position;
        Assert.Equal(new Vector3(0f, 0f, 5f), e.rigidbody.velocity);
        Assert.True(p.z > 29f);
        Assert.Equal(p.z - 10f, follow.transform.position.z, 3);
        Assert.InRange(Vector3.Distance(p, car1.transform.position), 2.5f, 4.5f);
        // farther than minDist the car's factor grows, so it closes up
        Assert.True(Vector3.Distance(car1.transform.position, car2.transform.position) < 1f);
        Assert.False(car3.GetComponent<TrainFollow>().enabled);
        Assert.True(Vector3.Distance(c1, car3.transform.position) < 0.25f);
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void JunctionTapTurnsItAQuarterInOneSecondAndCountsOneMove()
    {
        Hud hud = null;
        Junction j = null;
        Host.Build(() =>
        {
            MainCamera();
            hud = MakeHud();
            j = MakeJunction(false);
            TrainEnd(0f, -3f, 10f);
        });
        GameObject track = j.transform.GetChild(0).gameObject;
        // The junction starts inactive, so this tap is ignored. The train end starting at z -3 at
        // speed 10 passes the centre within 0.6 s, after which the junction must accept taps.
        Host.Tap(track);
        Assert.Equal("", hud.movesText.text);
        Host.Run(0.6f);
        Assert.True(j.isActive);
        Host.Tap(track);
        Assert.True(j.audio.isPlaying);
        Assert.Equal("1", hud.movesText.text);
        // A quarter turn in one second would be near 45 degrees halfway through; the test accepts
        // 30 to 60.
        Host.Run(0.5f);
        Assert.InRange(j.transform.localEulerAngles.y, 30f, 60f);
        // A tap during the turn neither restarts it nor counts a move.
        Host.Tap(track);
        Assert.Equal("1", hud.movesText.text);
        Host.Run(0.6f);
        Assert.Equal(90f, j.transform.localEulerAngles.y, 2);
        Host.Tap(track);
        Assert.Equal("2", hud.movesText.text);
    }

    [Fact]
    public void TurnTapSwapsTheLiveTrackTurnsTheLeverPlaysTheTrackAndCounts()
    {
        Hud hud = null;
        Turn t = null;
        Host.Build(() =>
        {
            MainCamera();
            hud = MakeHud();
            GameObject g = Box(At("Turn", 0f, 0f));
            g.AddComponent<AudioSource>();
            t = g.AddComponent<Turn>();
            t.isActive = false;
            // Both tracks sit at x 5 in the train end's path with only Track1's collider on, so
            // the first swap turns Track2 on.
            t.Track1 = Box(At("Track1", 5f, 0f, g));
            t.Track2 = Box(At("Track2", 5f, 0f, g));
            t.Track1.tag = t.Track2.tag = "turnTrack";
            t.Track2.collider.enabled = false;
            t.switchLever = Make("Lever", g);
            t.trackAniamtion = g.AddComponent<Animation>();
            t.trackAniamtion.AddClip(new AnimationClip { length = 1f }, "Turn");
            TrainEnd(5f, -3f, 10f);
        });
        Host.Tap(t.gameObject);
        Assert.Equal("", hud.movesText.text);
        Host.Run(0.6f);
        Host.Tap(t.gameObject);
        Assert.True(t.Track2.collider.enabled && !t.Track1.collider.enabled && t.audio.isPlaying);
        Assert.True(t.trackAniamtion.isPlaying);
        // The first swap plays the Turn clip backwards at speed -1 and sets the lever to 45
        // degrees about z; the next swap plays it forwards and sets 315, that is -45.
        Assert.Equal(-1f, t.trackAniamtion["Turn"].speed);
        Assert.Equal("1", hud.movesText.text);
        Host.Run(1f);
        Assert.Equal(45f, t.switchLever.transform.localEulerAngles.z, 2);
        Assert.False(t.trackAniamtion.isPlaying);
        Host.Tap(t.gameObject);
        Assert.True(t.Track1.collider.enabled && !t.Track2.collider.enabled);
        Assert.Equal(1f, t.trackAniamtion["Turn"].speed);
        Assert.Equal("2", hud.movesText.text);
        Host.Run(1f);
        Assert.Equal(315f, t.switchLever.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void RedSignalStopsTheEngineAndAfterTimeToStopItTurnsGreenAndTheEngineDrivesOn()
    {
        Signal s = null;
        Engine e = null, far = null;
        Host.Build(() =>
        {
            MainCamera();
            Sounds();
            e = MakeEngine(0f, -10f);
            far = MakeEngine(0f, -60f);
            // The near engine starts 10 short of the signal and the far one 60 short; TimeToStop 3
            // is how long the signal stays red.
            s = MakeSignal(0f, 3f);
        });
        Host.Tap(s.gameObject);
        AudioSource alarm = s.audio;
        Assert.True(s.lightRed.activeSelf && !s.lightGreen.activeSelf && s.triggerToStop.activeSelf);
        Assert.True(alarm.isPlaying && alarm.loop);
        Host.Run(2.5f);
        // The stop trigger sits at z 0, so the engine is expected to halt before it, between -1.2
        // and -0.5.
        Assert.Equal(Vector3.zero, e.rigidbody.velocity);
        Assert.InRange(e.transform.position.z, -1.2f, -0.5f);
        Assert.Equal(0f, s.blocker.transform.localEulerAngles.z, 2);
        // At 3.5 s, past TimeToStop, the lights swap back and the looping alarm stops.
        Host.Run(1f);
        Assert.True(s.lightGreen.activeSelf && !s.lightRed.activeSelf && !alarm.isPlaying);
        Host.Run(1f);
        Assert.True(e.transform.position.z > 2f);
        Assert.Equal(80f, s.blocker.transform.localEulerAngles.z, 2);
        // tapped while the next train is far away: green again before it comes, so it drives through
        Host.Tap(s.gameObject);
        Host.Run(10f);
        Assert.True(s.lightGreen.activeSelf && far.transform.position.z > 2f);
    }

    [Fact]
    public void TunnelHidesTheTrainRespawnsItLetsCarsOutInTurnAndReopensBothEnds()
    {
        Engine e = null;
        GameObject car1 = null, car2 = null, remote = null, far = null;
        Host.Build(() =>
        {
            GameObject track = Make("Track");
            // The entry trigger is at z 2, and the respawn point and exit trigger are at z 30. The
            // exit's TunnelExit points at the far entry, which starts inactive.
            Tunnel tunnel = Box(At("Entry", 0f, 2f, track), true).AddComponent<Tunnel>();
            tunnel.respaenTransform = At("Respawn", 0f, 30f).transform;
            remote = tunnel.remoteTriggerObj = Make("RemoteEntry", track);
            far = At("FarEntry", 50f, 0f, track);
            far.AddComponent<Tunnel>();
            far.SetActive(false);
            GameObject exit = Box(At("Exit", 0f, 30f, track), true);
            exit.tag = "TunnelExitTrigger";
            exit.AddComponent<TunnelExit>().TunnelEnterTrigger = far.GetComponent<Tunnel>();
            Sounds();
            e = MakeEngine(0f, -2f);
            // Two cars trail the engine at z -4 and -6, each tagged Bogie and moving at 5. The
            // PhysicsBogie links chain the engine to the first car and the first car to the
            // second, and the second car carries the train end trigger.
            e.bogies = new[] { car1 = Box(At("Car1", 0f, -4f)), car2 = Box(At("Car2", 0f, -6f)) };
            foreach (GameObject c in e.bogies)
            {
                c.tag = "Bogie";
                Body(c, 5f);
                c.AddComponent<PhysicsBogie>();
            }
            car2.AddComponent<TrainEndTrigger>();
            e.gameObject.AddComponent<PhysicsBogie>().nextBogie = car1;
            car1.GetComponent<PhysicsBogie>().nextBogie = car2;
        });
        // The runs add up to 1.2 s, then 1.95 s, 2.55 s and 12.55 s. The remote entry stays closed
        // after the cars come out and reopens only by the last check.
        Host.Run(1.2f);
        Assert.False(e.gameObject.activeSelf || e.Anchor.gameObject.activeSelf);
        Assert.True(car1.activeSelf);
        Host.Run(0.75f);
        Assert.True(e.gameObject.activeSelf && e.Anchor.gameObject.activeSelf && e.transform.position.z >= 30f);
        Assert.False(car1.activeSelf || car2.activeSelf || remote.activeSelf);
        Host.Run(0.6f);
        Assert.True(car1.activeSelf && car2.activeSelf && far.activeSelf);
        Assert.False(remote.activeSelf);
        Host.Run(10f);
        Assert.True(remote.activeSelf);
    }

    [Fact]
    public void TutorialLocksInputAndStartThenAJunctionTapMovesItToThePlayPrompt()
    {
        Hud hud = null;
        SoundManager snd = null;
        TutorialScript t = null;
        Junction j = null;
        Host.Build(() =>
        {
            MainCamera();
            snd = Sounds();
            hud = MakeHud();
            j = MakeJunction();
            j.tutorialAction = j.gameObject.AddComponent<ActionScript>();
            t = MakeTutorial();
        });
        GameObject track = j.transform.GetChild(0).gameObject;
        // Right after the build the tutorial is already running with input locked, so this first
        // tap counts no move and the start button's collider is off.
        Host.Tap(track);
        Assert.True(TutorialScript.tutorialStarted && t.CompleteOverlay.activeSelf);
        Assert.False(t.startButton.collider.enabled);
        Assert.True(Logged("GA design event: TutorialStart:Episode1:Level1"));
        Assert.Equal("", hud.movesText.text);
        // tutorialStarted is static and is read on the type. After 4.5 s it is cleared, and the
        // message panel pops up at scale (6, 8, 1) with the popup sound.
        Host.Run(4.5f);
        Assert.False(TutorialScript.tutorialStarted);
        Assert.True(t.MessagePanel.activeSelf && snd.popupSound.isPlaying && t.Arrow.GetComponent<Animator>().enabled);
        Assert.Equal(new Vector3(6f, 8f, 1f), t.MessagePanel.transform.localScale);
        Assert.Equal(t.message, t.messageMesh.text);
        // This tap is counted. 3.5 s later the prompt moves to the play step, with the panel and
        // the arrow at the second of their positions, Vector3.one and Vector3.up.
        Host.Tap(track);
        Assert.Equal("1", hud.movesText.text);
        Host.Run(3.5f);
        Assert.True(t.startButton.collider.enabled && t.PlayButtonGlow.activeSelf && snd.popupCloseSound.isPlaying);
        Assert.Equal("PRESS PLAY TO START \n THE TRAIN", t.messageMesh.text);
        Assert.Equal(Vector3.one, t.MessagePanel.transform.localPosition);
        Assert.Equal(Vector3.up, t.Arrow.transform.localPosition);
    }

    [Fact]
    public void TrainTriggersOpenTheOtherTutorialAndPassThePassengerStep()
    {
        TutorialScript t = null;
        MultiOperateTutorialScript m = null;
        Rigidbody passenger = null;
        Host.Build(() =>
        {
            Sounds();
            t = MakeTutorial();
            m = MakeMultiTutorial();
            m.gameObject.SetActive(false);
            // The passenger end starts at z 0 at speed 10, so it passes the OpenMulti box at z 3
            // within 0.5 s and the PassStep box at z 48 by about 5 s.
            GameObject train = Box(At("Passenger", 0f, 0f), true);
            train.AddComponent<TrainEndTriggerForTutorial>();
            passenger = Body(train, 10f);
            t.passengerTrainBogies = new[] { train };
            Box(At("OpenMulti", 0f, 3f)).AddComponent<triggerTutorial>().tutorial = m.gameObject;
            Box(At("PassStep", 0f, 48f)).tag = "triggerPassengerTutorial";
        });
        Host.Run(0.5f);
        Assert.True(m.gameObject.activeSelf && MultiOperateTutorialScript.tutorialStarted);
        Host.Run(4f);
        Assert.True(m.MessagePanel.activeSelf);
        Assert.Equal(m.message, m.messageMesh.text);
        // At 5.5 s the passenger body is expected to have been made kinematic by the pass step.
        Host.Run(1f);
        Assert.True(passenger.isKinematic);
        Host.Run(3f);
        Assert.True(t.startButton.collider.enabled && m.gameObject.activeSelf);
        // About 13 s in, the multi tutorial has closed itself and cleared its static flag.
        Host.Run(4.5f);
        Assert.False(m.gameObject.activeSelf || MultiOperateTutorialScript.tutorialStarted);
    }

    [Fact]
    public void TutorialsCloseAtOnceOnALevelWithStars()
    {
        // Records stars through PreferenceManager before the build; with them, both tutorials are
        // expected to close within 0.1 s and never log TutorialStart.
        PreferenceManager.setEpisodeLevelStars(1, 1, 2);
        TutorialScript t = null;
        MultiOperateTutorialScript m = null;
        Host.Build(() =>
        {
            t = MakeTutorial();
            m = MakeMultiTutorial();
        });
        Host.Run(0.1f);
        Assert.False(t.gameObject.activeSelf || t.Arrow.activeSelf || m.gameObject.activeSelf || TutorialScript.tutorialStarted);
        Assert.True(t.startButton.collider.enabled);
        Assert.False(Logged("TutorialStart"));
    }

    [Fact]
    public void PauseStopsInputAndTrainsContinueResumesStoreOpensAndHomeGoesToTheMenu()
    {
        Hud hud = null;
        GameObject pause = null, car = null, store = null;
        Engine e = null;
        // Registers a loading scene built around SwitchScreenScript and a Menu 1 scene, so the
        // home button has scenes to load; the test expects Menu 1 to be loaded within 0.1 s of the
        // tap.
        Host.RegisterScene("LoadingScene", () =>
        {
            GameObject g = Make("Loading");
            g.AddComponent<SwitchScreenScript>().loading = g.AddComponent<TextMesh>();
        });
        Host.RegisterScene("Menu 1", () => Make("Menu"));
        SwitchScreenScript.Target = "Level";
        Host.Build(() =>
        {
            MainCamera();
            hud = MakeHud();
            MakeJunction();
            pause = Box(At("PauseButton", -20f, 20f));
            tk2dButton b = pause.AddComponent<tk2dButton>();
            b.targetObject = hud.gameObject;
            b.messageName = "OnPause";
            PauseScript ps = hud.pausePanel.AddComponent<PauseScript>();
            ps.storePanel = store = Make("Store");
            store.SetActive(false);
            foreach (string m in new[] { "OnContinue", "OnStore", "OnHome" })
            {
                // Button z is -10 times the message length plus 60: OnContinue gives -40, OnStore
                // -10 and OnHome 0, so the three colliders sit apart on the hidden panel.
                tk2dButton pb = Box(At(m, -20f, -10f * m.Length + 60f, hud.pausePanel)).AddComponent<tk2dButton>();
                pb.targetObject = hud.pausePanel;
                pb.messageName = m;
            }
            Sounds();
            e = MakeEngine(20f, 0f);
            car = At("Car", 20f, -10f);
            TrainFollow f = car.AddComponent<TrainFollow>();
            f.target = e.Anchor;
            f.maxDist = 5f;
            f.maxLerpFactor = 0.1f;
        });
        Host.Run(0.2f);
        Host.Tap(pause);
        Assert.True(Hud.IsPaused && hud.pausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // With timeScale 0 the engine and the car hold their positions, and a junction tap
        // followed by half a second of running counts no move.
        Vector3 ep = e.transform.position, cp = car.transform.position;
        GameObject track = GameObject.Find("JunctionTrack"), panel = hud.pausePanel;
        Host.Tap(track);
        Host.Run(0.5f);
        Assert.Equal("", hud.movesText.text);
        Assert.Equal(ep, e.transform.position);
        Assert.Equal(cp, car.transform.position);
        Host.Tap(GameObject.Find("OnStore"));
        Assert.True(store.activeSelf);
        Host.Tap(GameObject.Find("OnContinue"));
        Assert.False(Hud.IsPaused || panel.activeSelf);
        // After OnContinue the same tap counts, and the engine moves on from where it was held.
        Host.Tap(track);
        Assert.Equal("1", hud.movesText.text);
        Assert.True(e.transform.position.z > ep.z);
        Host.Tap(pause);
        Host.Tap(GameObject.Find("OnHome"));
        Host.Run(0.1f);
        Assert.Equal("Menu 1", Application.loadedLevelName);
        Assert.False(Object.FindObjectOfType<SoundManager>().TrainMoveSound.isPlaying);
        Assert.NotNull(GameObject.Find("Menu"));
        Assert.False(Hud.IsPaused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SoundManagerPlaysTheTrainSoundsTheScriptsAskForAndOutlivesTheScene()
    {
        SoundManager snd = null;
        Signal s = null;
        Host.Build(() =>
        {
            MainCamera();
            snd = Sounds();
            MakeEngine(0f, -10f);
            s = MakeSignal(0f, 9f);
        });
        // Tapping the signal is expected to start the train sounds, with the move sound looping.
        // Once the engine is held, 2.5 s later, the stop sound plays and the move sound stops
        // looping.
        Host.Tap(s.gameObject);
        Assert.True(snd.TrainStartSound.isPlaying && snd.TrainMoveSound.isPlaying && snd.TrainMoveSound.loop);
        Host.Run(2.5f);
        Assert.True(snd.TrainStopSound.isPlaying);
        Assert.False(snd.TrainMoveSound.isPlaying || snd.TrainMoveSound.loop);
        Host.RegisterScene("Menu 1", () => Make("Menu"));
        // Loading Menu 1 removes the level's signal but leaves the same SoundManager instance.
        Application.LoadLevel("Menu 1");
        Assert.Same(snd, Object.FindObjectOfType<SoundManager>());
        Assert.Null(GameObject.Find("Signal"));
    }

    [Fact]
    public void DraggingTheModelByMouseOrTouchSpinsItsBodyAPinchZoomsAndADragBesideItDoesNot()
    {
        Camera cam = null;
        Rigidbody body = null;
        TouchDragRotate d = null;
        Host.Build(() =>
        {
            cam = MainCamera();
            d = Box(Make("Model")).AddComponent<TouchDragRotate>();
            d.Cam = cam;
            d.targetRigidBody = body = Make("Gun").AddComponent<Rigidbody>();
        });
        // The drag starts at the model's centre on screen, and each of six frames moves the mouse
        // 20 px right, which should leave a y spin below -1.5.
        Vector3 c = cam.WorldToScreenPoint(Vector3.zero);
        Input.mousePosition = c;
        Input.SetMouseButton(0, true);
        for (int i = 0; i < 6; i++)
        {
            Host.Run(0.02f);
            Input.mousePosition += new Vector3(20f, 0f, 0f);
        }
        Input.SetMouseButton(0, false);
        Host.Run(0.02f);
        Assert.True(body.angularVelocity.y < -1.5f && d.collider.enabled);
        float spin = body.angularVelocity.y;
        for (int i = 0; i < 12; i++)
        {
            // Twelve touch frames walk 20 px left per frame, from Began through Moved to Ended,
            // and must add more than 3 to the y spin.
            Input.SetTouches(new Touch { position = new Vector2(c.x - 20f * i, c.y), phase = i == 0 ? TouchPhase.Began : i == 11 ? TouchPhase.Ended : TouchPhase.Moved });
            Host.Run(0.02f);
        }
        Assert.True(body.angularVelocity.y > spin + 3f);
        spin = body.angularVelocity.y;
        // two fingers spreading from 160 px apart to 180 px apart narrow the camera's view by 20
        Input.SetTouches(new Touch { position = new Vector2(100f, 100f), deltaPosition = new Vector2(-10f, 0f), phase = TouchPhase.Moved },
            new Touch { position = new Vector2(280f, 100f), deltaPosition = new Vector2(10f, 0f), phase = TouchPhase.Moved });
        Host.Run(0.02f);
        Assert.Equal(40f, cam.fieldOfView, 3);
        Input.SetTouches();
        // A drag starting at (780, 460), off the model, adds nothing: the spin may only ease, by
        // at most 0.1.
        Input.mousePosition = new Vector3(780f, 460f, 0f);
        Input.SetMouseButton(0, true);
        for (int i = 0; i < 6; i++)
        {
            Host.Run(0.02f);
            Input.mousePosition -= new Vector3(20f, 0f, 0f);
        }
        Input.SetMouseButton(0, false);
        Host.Run(0.02f);
        Assert.InRange(body.angularVelocity.y, spin - 0.1f, spin);
    }
}
