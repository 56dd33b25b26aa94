/*
 * Registers a builder for each of the three scenes, builds the sound object outside any scene,
 * advances time and loads the menu, then answers one command per input line until input ends.
 * Every builder creates objects through Make, which places them in world coordinates, and through
 * the Box, Text, Button, Tween and Cam helpers. It then fills the game components' public fields
 * with those objects, so the game's own Awake and message handlers find what they expect. A tap
 * needs both an active object of that name and a main camera. Every camera made here is tagged
 * MainCamera, so in Level the deactivated FollowCamera is what leaves DragCamera as the main one.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game's scripts: builds the scenes the code loads ("Menu 1",
/// "LoadingScene", "Level") with the project's components joined as a scene joins them, builds
/// the SoundManager once as the first scene would, loads "Menu 1", then reads standard input:
/// tap NAME, wait SECONDS, show.
/// The cameras look straight down from y=100, so x runs across the screen, z up it, and a higher y
/// is nearer the camera: buttons sit higher than what lies under them.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Scene only wraps the builder in a delegate, so nothing is built here; the names must
        // match the strings the game's code passes to Application.LoadLevel, such as the "Menu 1"
        // loaded below.
        Scene("Menu 1", Menu);
        Scene("LoadingScene", Loading);
        Scene("Level", Level);
        // Unlike the three builders above, Sounds is handed to Build and not registered under a
        // scene name, so no LoadLevel call names it.
        Host.Build(Sounds);
        // Time moves 0.02 seconds before the first load, in the same seconds that a wait command
        // hands to Run.
        Host.Run(0.02f);
        // Menu 1 is the first scene built; its PocketTrainMainMenu.Awake marks episode 1 unlocked
        // on a first launch and fills the store's price list.
        Application.LoadLevel("Menu 1");
        string line;
        // ReadLine returns null at the end of input, which ends the loop and the program.
        while ((line = Console.ReadLine()) != null)
        {
            // Trimming first means a line of spaces counts as empty and is skipped without an
            // echo, and "tap  Back " still names Back.
            line = line.Trim();
            if (line == "") continue;
            // Each accepted command is echoed with "> " before its own output, so a transcript
            // shows which command printed what.
            Console.WriteLine("> " + line);
            if (line.StartsWith("tap "))
            {
                // GameObject.Find skips inactive objects, so tapping SerialNew, a Slot while
                // LevelMap is hidden, or Continue before the pause panel opens reports no active
                // object.
                GameObject target = GameObject.Find(line.Substring(4).Trim());
                // The camera check comes after the name check; in Level both cameras carry the
                // MainCamera tag, but FollowCamera starts inactive, so DragCamera is the one
                // found.
                if (target == null) Console.WriteLine("no active object named " + line.Substring(4).Trim());
                else if (Camera.main == null) Console.WriteLine("no main camera");
                else Host.Tap(target);
            }
            else if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Host.Run(seconds);
            else if (line == "show") Show();
            else Console.WriteLine("commands: tap NAME | wait SECONDS | show");
        }
    }

    /// <summary>
    /// The delegate prints the banner before the builder runs, so the banner appears each time the
    /// scene is built, ahead of any output produced while its objects are made.
    /// </summary>
    static void Scene(string name, Action build) =>
        Host.RegisterScene(name, delegate { Console.WriteLine("== scene " + name); build(); });

    // ---- building blocks ----

    static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        // A null parent leaves the object at the scene root, where Show starts a top-level line
        // for it.
        if (parent != null) g.transform.parent = parent.transform;
        // Position is set after parenting and in world space, so every caller passes absolute
        // coordinates: SerialCurrent repeats its episode's x and z, and the parent's place does
        // not shift it.
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        // Size is in local units; with the cameras looking down, x is width on screen, z is
        // height, and y is only depth toward the camera.
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static TextMesh Text(GameObject g, string text)
    {
        TextMesh mesh = g.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>A tk2d button: a box to tap that sends the message to the target.</summary>
    static GameObject Button(string name, GameObject parent, float x, float y, float z, GameObject target, string message, string label = null)
    {
        GameObject g = Make(name, parent, x, y, z);
        // Every button's box is 8 wide and 6 tall on screen and 1 deep, whatever its label.
        Box(g, 8f, 1f, 6f);
        tk2dButton button = g.AddComponent<tk2dButton>();
        // The button only carries the target and message name; Level creates its start button with
        // a null target and sets it once the Tutorial object exists.
        button.targetObject = target;
        button.messageName = message;
        // Without a label there is no TextMesh, so the twelve level slots show only their Number
        // children's text.
        if (label != null) Text(g, label);
        return g;
    }

    static AnimateTweenUsingPositionArray Tween(GameObject g, params Vector3[] positions)
    {
        AnimateTweenUsingPositionArray tween = g.AddComponent<AnimateTweenUsingPositionArray>();
        // The array is handed over as given and time keeps its 0.5-second default; MoveToPostion
        // moves the local position, so the entries are relative to the parent.
        tween.positions = positions;
        return tween;
    }

    static GameObject Cam(string name, GameObject parent, float z)
    {
        // Every camera sits at height 100 and gets the MainCamera tag; the z argument only slides
        // it along the track.
        GameObject g = Make(name, parent, 0f, 100f, z, "MainCamera");
        // Pitching 90 degrees about x turns the camera's forward from +z to -y and its up to +z,
        // which is why z runs up the screen.
        g.transform.eulerAngles = new Vector3(90f, 0f, 0f);
        g.AddComponent<Camera>();
        return g;
    }

    // ---- scenes ----

    static void Menu()
    {
        Cam("Main Camera", null, 0f);
        PocketTrainMainMenu menu = Make("MainMenu", null, 0f, 0f, 0f).AddComponent<PocketTrainMainMenu>();

        GameObject episodes = Make("Episodes", null, 0f, 0f, 40f);
        menu.episodes = episodes.AddComponent<LevelButtonsInitializer>();
        for (int i = 1; i <= 3; i++)
        {
            // Episode columns sit 25 apart, at x = -70, -45 and -20 for i = 1, 2 and 3.
            float x = -95f + 25f * i;
            GameObject episode = Make(i.ToString(), episodes, x, 0f, 40f);
            LevelButtonController controller = episode.AddComponent<LevelButtonController>();
            controller.Episode = i;
            // Unlock prices come out as 0, 500 and 1000 cash for episodes 1 to 3.
            controller.unlockCash = 500 * (i - 1);
            // Both buttons send to the episode's own LevelButtonController and share a spot;
            // SerialNew starts inactive, so only SerialCurrent can be tapped until something
            // activates it, and each episode repeats these two names.
            Button("SerialCurrent", episode, x, 0f, 40f, episode, "OnSerialHuntPressed", "Episode " + i);
            Button("SerialNew", episode, x, 0f, 40f, episode, "UnlockEpisode", "Unlock for " + controller.unlockCash).SetActive(false);
        }

        GameObject map = Make("LevelMap", null, 0f, 0f, -10f);
        LevelSelection selection = map.AddComponent<LevelSelection>();
        selection.tweenTime = 0.3f;
        selection.levels = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Six slots a row, 30 apart from x = -75 to 75; the first row is at z = 0 and the
            // second 25 lower, so Slot8 (i = 7) lands at x = -45, z = -25.
            float x = -75f + 30f * (i % 6), z = i < 6 ? 0f : -25f;
            // Every slot sends onLevelButton to the map's LevelSelection, and the slots are also
            // kept in levels in order, Slot1 at index 0.
            GameObject slot = Button("Slot" + (i + 1), map, x, 0f, z, map, "onLevelButton");
            slot.AddComponent<tk2dSprite>();
            // The Number text starts empty, and Show omits empty text, so a slot prints no number
            // until something writes one.
            Text(Make("Number", slot, x, 0f, z), "");
            selection.levels[i] = slot;
        }
        Button("Back", map, 80f, 0f, 25f, map, "onBack", "Back");
        // The map, its slots and Back stay inactive and cannot be tapped until
        // PocketTrainMainMenu.ShowLevels activates it.
        map.SetActive(false);
        menu.levelSelection = selection;

        // The cash panel waits off screen (z=200) until the store slides it in.
        IAPScreenManager store = Make("CashStore", null, 0f, 0f, 0f).AddComponent<IAPScreenManager>();
        store.MenuScript = menu;
        store.inAppPrices = new IAPScreenManager.InappProduct[0];
        // IAPScreen has a single position, index 0, at its parent's origin.
        store.IAPScreen = Tween(Make("IAPScreen", store.gameObject, 0f, 0f, 0f), Vector3.zero);
        GameObject panel = Make("CashPanel", store.gameObject, 30f, 5f, 200f);
        Text(panel, "Get more cash");
        // Index 0 is the on-screen place at z = 40 and index 1 the off-screen start; both are
        // local offsets, which equal world ones here because CashStore sits at the origin.
        store.CashPanel = Tween(panel, new Vector3(30f, 5f, 40f), new Vector3(30f, 5f, 200f));
        // As a child of the panel, the offer button moves with it; off screen is not inactive, so
        // tap still finds it while the panel waits at z = 200.
        Button("Offer650", panel, 30f, 5f, 200f, store.gameObject, "Offer7Selected", "650 cash");
        menu.cashStore = store;
    }

    /// <summary>
    /// The game's first scene: SoundManager keeps itself (and its whole root) across loads from its
    /// first frame on.
    /// </summary>
    static void Sounds()
    {
        SoundManager sound = Make("SoundManager", null, 0f, 0f, 0f).AddComponent<SoundManager>();
        // GetFields returns the public fields, so every public AudioSource field of SoundManager
        // gets its own child object named after the field, and fields of other types are left as
        // they are.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(sound, Make(field.Name, sound.gameObject, 0f, 0f, 0f).AddComponent<AudioSource>());
    }

    static void Loading()
    {
        GameObject g = Make("Loading", null, 0f, 0f, 0f);
        // The loading text shares the object with SwitchScreenScript and starts empty.
        g.AddComponent<SwitchScreenScript>().loading = Text(g, "");
    }

    /// <summary>
    /// The track runs along +z at x=0: engine at z=-45, junction -30, turn -10, signal stop 8,
    /// tunnel 30, exit and respawn 70. Buttons and panels float above it (y 10 to 60).
    /// </summary>
    static void Level()
    {
        GameObject root = Make("Level", null, 0f, 0f, 0f);
        // DragCamera sits over z = 0; FollowCamera, 25 further back, is switched off below.
        GameObject dragCamera = Cam("DragCamera", root, 0f);
        GameObject followCamera = Cam("FollowCamera", root, -25f);
        Make("InputController", root, 0f, 0f, 0f).AddComponent<InputController>();

        GameObject train = Make("Train", root, 0f, 0f, 0f);
        // Anchor starts on the engine, and Engine.FixedUpdate copies the engine's position and
        // rotation onto it every physics step.
        GameObject anchor = Make("Anchor", train, 0f, 0.5f, -45f);
        GameObject engine = Make("Engine", train, 0f, 0.5f, -45f, "Engine");
        Engine drive = engine.AddComponent<Engine>();
        drive.Anchor = anchor.transform;
        drive.bogies = new GameObject[2];
        // Only the engine moves by physics; freezing y keeps it at 0.5 while its velocity drives
        // it.
        engine.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
        Box(engine, 2f, 1f, 3f);
        // behind holds the PhysicsBogie that still needs a nextBogie, and ahead holds the object
        // the next car follows; each pass links and advances both.
        PhysicsBogie behind = engine.AddComponent<PhysicsBogie>();
        GameObject ahead = engine;
        for (int i = 0; i < 2; i++)
        {
            // Cars start 4 apart behind the engine, at z = -49 and -53, which is exactly minDist
            // from the object each follows.
            GameObject car = Make("Car" + (i + 1), train, 0f, 0.5f, -49f - 4f * i, "Bogie");
            TrainFollow follow = car.AddComponent<TrainFollow>();
            // Car1 follows Engine and Car2 follows Car1, because ahead moves to each new car at
            // the end of the pass.
            follow.target = ahead.transform;
            follow.minDist = 4f;
            follow.maxDist = 8f;
            follow.minLerpFactor = 0.025f;
            follow.maxLerpFactor = 0.1f;
            // Kinematic, so the cars move only where TrainFollow puts them, not by forces.
            car.AddComponent<Rigidbody>().isKinematic = true;
            // Only the last car (i = 1) gets a trigger box.
            Box(car, 2f, 1f, 3f, i == 1);
            behind.nextBogie = car;
            // After the last pass Car2's PhysicsBogie has no nextBogie, which ends the chain.
            behind = car.AddComponent<PhysicsBogie>();
            drive.bogies[i] = ahead = car;
        }
        // ahead is Car2 once the loop ends, so the end trigger rides on the last car.
        ahead.AddComponent<TrainEndTrigger>();
        followCamera.AddComponent<CameraFollow>().target = engine;
        followCamera.SetActive(false);

        // The start button begins with no target; the end of Level points it at Tutorial, so PLAY
        // sends tutorialComplete to TutorialScript.
        GameObject start = Button("StartButton", root, 30f, 10f, -45f, null, "tutorialComplete", "PLAY");
        StartGame startGame = start.AddComponent<StartGame>();
        // StartGame gets the Train root, which holds the engine and both cars, not the Engine
        // component.
        startGame.engines = new[] { train };
        startGame.dragCamera = dragCamera;
        startGame.followCamera = followCamera;

        GameObject junction = Make("Junction", root, 0f, 0f, -30f, "Junction");
        junction.AddComponent<AudioSource>();
        junction.AddComponent<Junction>().tutorialAction = junction.AddComponent<ActionScript>();
        // The pad is a 5 by 5 child box at the junction's own spot, so Show prints it without a
        // position.
        Box(Make("JunctionPad", junction, 0f, 0f, -30f), 5f, 1f, 5f);

        GameObject turnObject = Make("Turn", root, 0f, 0f, -10f);
        turnObject.AddComponent<AudioSource>();
        Box(turnObject, 5f, 3f, 5f);
        Turn turn = turnObject.AddComponent<Turn>();
        turn.Track1 = Make("Track1", turnObject, 0f, 0f, -10f);
        Box(turn.Track1, 1f, 1f, 8f);
        // Track1 starts with its collider on; Track2, one unit to the side and tagged turnTrack,
        // starts with it off, which Show marks as collider off.
        turn.Track2 = Make("Track2", turnObject, 1f, 0f, -10f, "turnTrack");
        Box(turn.Track2, 1f, 1f, 8f).enabled = false;
        turn.switchLever = Make("Lever", turnObject, 4f, 0f, -10f);
        // The field name trackAniamtion is used as it stands; the clip added as Turn lasts 1
        // second.
        turn.trackAniamtion = turnObject.AddComponent<Animation>();
        turn.trackAniamtion.AddClip(new AnimationClip { length = 1f }, "Turn");

        GameObject signalObject = Make("Signal", root, 6f, 0f, 10f);
        signalObject.AddComponent<AudioSource>();
        Box(signalObject, 3f, 3f, 3f);
        Signal signal = signalObject.AddComponent<Signal>();
        signal.TimeToStop = 3f;
        signal.lightGreen = Make("GreenLight", signalObject, 6f, 2f, 10f);
        // Both lights share a place; with RedLight inactive the signal starts green, and Engine
        // stops at the stop trigger only while lightRed is active.
        signal.lightRed = Make("RedLight", signalObject, 6f, 2f, 10f);
        signal.lightRed.SetActive(false);
        signal.blocker = Make("Blocker", signalObject, 3f, 0f, 10f);
        signal.blocker.transform.localEulerAngles = new Vector3(0f, 0f, 80f);
        // The stop trigger lies on the track at z = 8 and starts inactive; Engine.OnTriggerEnter
        // matches the object it hits against triggerToStop.
        signal.triggerToStop = Make("StopTrigger", signalObject, 0f, 0f, 8f);
        Box(signal.triggerToStop, 4f, 2f, 1f, true);
        signal.triggerToStop.SetActive(false);
        // The start trigger gets no collider.
        signal.triggerToStart = Make("StartTrigger", signalObject, 0f, 0f, 12f);

        GameObject exit = Make("TunnelExit", root, 0f, 0f, 70f, "TunnelExitTrigger");
        Box(exit, 4f, 3f, 6f, true);
        GameObject entrance = Make("TunnelEntrance", root, 0f, 0f, 30f);
        Box(entrance, 4f, 3f, 4f, true);
        Tunnel tunnel = entrance.AddComponent<Tunnel>();
        // The respawn point is a child of the exit, 0.5 up like the train; respaenTransform is the
        // field's name as it stands.
        tunnel.respaenTransform = Make("RespawnPoint", exit, 0f, 0.5f, 70f).transform;
        tunnel.remoteTriggerObj = Make("RemoteTrigger", root, 8f, 0f, 70f);
        Box(tunnel.remoteTriggerObj, 4f, 3f, 4f, true);
        // The exit reaches the entrance's Tunnel only through this field.
        exit.AddComponent<TunnelExit>().TunnelEnterTrigger = tunnel;

        GameObject hudObject = Make("Hud", root, -35f, 50f, 20f);
        Hud hud = hudObject.AddComponent<Hud>();
        hud.movesText = Text(Make("Moves", hudObject, -35f, 50f, 20f), "0");
        // The pause button sends OnPause to the Hud, which sets timeScale to 0 and activates
        // PausePanel.
        Button("PauseButton", root, 35f, 50f, 20f, hudObject, "OnPause", "II");
        // At y = 60 the pause panel is the highest layer, above the HUD at 50 and the store panel
        // at 55.
        GameObject pause = Make("PausePanel", root, 0f, 60f, 0f);
        PauseScript pauseScript = pause.AddComponent<PauseScript>();
        Button("Continue", pause, -10f, 60f, 0f, pause, "OnContinue", "Continue");
        Button("Home", pause, 0f, 60f, 0f, pause, "OnHome", "Home");
        Button("Store", pause, 10f, 60f, 0f, pause, "OnStore", "Store");
        // It stays inactive until OnPause, so its three buttons cannot be tapped before then.
        pause.SetActive(false);
        hud.pausePanel = pause;

        GameObject storePanel = Make("StorePanel", root, 0f, 55f, -20f);
        InAppScreenHandler storeScreen = storePanel.AddComponent<InAppScreenHandler>();
        storeScreen.coinCurrency = Text(Make("Coins", storePanel, -10f, 55f, -20f), "");
        storeScreen.cashCurrency = Text(Make("Cash", storePanel, 10f, 55f, -20f), "");
        storeScreen.CoinsPanel = Make("CoinsPanel", storePanel, -10f, 55f, -25f);
        storeScreen.CashPanel = Make("CashPanel", storePanel, 10f, 55f, -25f);
        storePanel.SetActive(false);
        pauseScript.storePanel = storePanel;

        GameObject tutorial = Make("Tutorial", root, 0f, 0f, 0f);
        TutorialScript script = tutorial.AddComponent<TutorialScript>();
        script.startButton = start;
        // The newline splits the message over two lines; Show prints it as a |.
        script.message = "TAP THE JUNCTION\nTO TURN IT";
        script.delayForText = 1f;
        script.messagePannelPositions = new[] { new Vector3(-30f, 30f, -20f), new Vector3(10f, 30f, -35f) };
        script.MessagePanel = Make("MessagePanel", tutorial, -30f, 30f, -20f);
        script.messageMesh = Text(Make("Message", script.MessagePanel, -30f, 30f, -20f), "");
        script.MessagePanel.SetActive(false);
        script.Arrow = Make("Arrow", tutorial, 0f, 5f, -20f);
        // The arrow gets three tween places; index 2 is where it starts.
        Tween(script.Arrow, new Vector3(0f, 5f, -25f), new Vector3(25f, 12f, -40f), new Vector3(0f, 5f, -20f));
        script.Arrow.AddComponent<Animator>().enabled = false;
        // The glow sits at the start button's x and z, just under it at y = 9 instead of 10.
        script.PlayButtonGlow = Make("PlayButtonGlow", tutorial, 30f, 9f, -45f);
        script.PlayButtonGlow.SetActive(false);
        script.CompleteOverlay = Make("CompleteOverlay", tutorial, 0f, 0f, 0f);
        script.CompleteOverlay.SetActive(false);
        // This is done last so the tutorial object exists; the start button now sends its message
        // to TutorialScript.
        start.GetComponent<tk2dButton>().targetObject = tutorial;
    }

    // ---- show ----

    static void Show()
    {
        // Time is printed with two decimals in the invariant culture; timeScale reads 0 while the
        // HUD's pause holds.
        Console.WriteLine("-- scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ", timeScale " + Time.timeScale);
        // FindObjectsOfType returns only active objects, so a hidden root such as LevelMap is left
        // out; roots are those without a parent, SoundManager included.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null) Show(t, "  ");
    }

    /// <summary>One active object a line, its active children under it; a position is shown where it differs from the parent's.</summary>
    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        string line = indent + g.name;
        // A position prints only where it differs from the parent's: episode 1 at (-70, 0, 40)
        // under Episodes at (0, 0, 40) shows it, while its SerialCurrent at the same place does
        // not; a root is compared with the origin.
        if (t.position != (t.parent == null ? Vector3.zero : t.parent.position)) line += " " + t.position;
        // Rotation shows where it is nonzero, such as the cameras' 90 about x and the blocker's 80
        // about z.
        if (t.localEulerAngles != Vector3.zero) line += " rot" + t.localEulerAngles;
        TextMesh text = g.GetComponent<TextMesh>();
        // Newlines become | so each object stays on one line.
        if (text != null && text.text != "") line += " \"" + text.text.Replace("\n", "|") + "\"";
        tk2dSprite sprite = g.GetComponent<tk2dSprite>();
        if (sprite != null) line += " sprite " + sprite.spriteId;
        Collider collider = g.GetComponent<Collider>();
        if (collider != null && !collider.enabled) line += " [collider off]";
        AudioSource audio = g.GetComponent<AudioSource>();
        // Looping and one-shot sounds are told apart; stopped sources add nothing.
        if (audio != null && audio.isPlaying) line += audio.loop ? " [sound looping]" : " [sound playing]";
        Animation animation = g.GetComponent<Animation>();
        if (animation != null && animation.isPlaying) line += " [animating]";
        // Of the cameras, only the one Camera.main returns is marked.
        if (g.GetComponent<Camera>() != null && g.GetComponent<Camera>() == Camera.main) line += " [main camera]";
        Console.WriteLine(line);
        // Only children that are active themselves are followed, so an inactive child hides its
        // whole subtree.
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
    }
}
