/*
 * Assembles a claw-machine scene entirely in code, then drives it from standard input. Build calls
 * Engine.Clear, creates every object with its colliders, and wires each script's fields to the
 * objects it uses. It then hides the game UI and joystick and runs one frame. Run and State read
 * the fields Build fills, so Build must come first. Each typed command becomes fixed-length frames
 * with synthetic touches, a tracking status change, scripted contact messages, or a direct move or
 * query. After every command, failed or not, one state line is printed.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds in code the objects that the game's scene holds, runs the engine stand-in's
/// frames at a fixed 1/30 s, and turns typed lines into touches, tracking and contacts.
/// </summary>
public class Host
{
    /// <summary>
    /// Frames converts seconds to a whole count of this step by rounding, so 1 s is 30 frames and
    /// 0.5 s is 15.
    /// </summary>
    public const float Dt = 1 / 30f;
    /// <summary>Where the UI camera stands, away from the cabinet, so its rays meet only the UI.</summary>
    static readonly Vector3 Ui = new Vector3(1000, 0, 0);

    /// <summary>
    /// Set by Build and read by State, so State and Run need a built Host; FocusObj and
    /// ManHandleObj are only read back for the yaw and the handle position.
    /// </summary>
    public GameObject WarnDialog, FocusObj, ManHandleObj;
    public GUIARUFOMain Gui;
    public UFO_Catcher_Controller Claw;
    public PresentManager Presents;
    public SwipeControl Swipe;
    public TrackableBehaviour Target;
    /// <summary>
    /// Counts Step calls, including the one Build makes, so the first printed state shows t=0.03.
    /// </summary>
    int frames;

    /// <summary>
    /// The parent is set before localPosition, so the given position is relative to the parent;
    /// with no parent it is the world position.
    /// </summary>
    static GameObject Make(string name, Vector3 localPosition, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Colliders are solid unless isTrigger is passed; Contact reads that flag to choose between
    /// trigger and collision messages.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, bool isTrigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>A UI button at screen pixel (x, y), 100 by 60 pixels.</summary>
    static Transform Button(string name, float x, float y, GameObject parent)
    {
        // The button's parent sits at Ui, so the button lands at world (1000 + x, y, 1). The UI
        // camera also stands at Ui with no rotation, so a touch at pixel (x, y) casts a ray from
        // (1000 + x, y, 0) along +z. The 100 by 60 box is hit within 50 pixels across and 30 up or
        // down: touch 430 120 still reaches CatchButton at (400, 100). State reads the Renderer to
        // see which texture the button shows.
        GameObject go = Make(name, new Vector3(x, y, 1), parent);
        Box(go, new Vector3(100, 60, 1));
        go.AddComponent<Renderer>();
        return go.transform;
    }

    /// <summary>
    /// State tells a pressed button by comparing the texture its renderer shows with these very
    /// instances.
    /// </summary>
    static Texture2D Blank(string name) { return new Texture2D { name = name }; }

    /// <summary>Clears the world, builds the scene and runs its first frame.</summary>
    public static Host Build()
    {
        Engine.Clear();
        var h = new Host();
        // The UI camera looks along +z from x = 1000, so its rays pass far from the cabinet, which
        // spans x -0.6 to 0.6.
        Camera uiCamera = Make("UICamera", Ui).AddComponent<Camera>();
        GameObject arCamera = Make("ARCamera", new Vector3(0, 1.5f, 1.5f));
        // The MainCamera tag is what Camera.mainCamera looks for.
        arCamera.tag = "MainCamera";
        arCamera.AddComponent<Camera>();
        h.FocusObj = Make("FocusObj", new Vector3(0, 0.5f, 2.9f));
        h.Swipe = Make("SwipeControl", Vector3.zero).AddComponent<SwipeControl>();
        h.Swipe.ArCamera = arCamera;
        h.Swipe.FocusObj = h.FocusObj;

        GameObject ui = Make("GameUI", Ui);
        GUIARUFOMain gui = h.Gui = ui.AddComponent<GUIARUFOMain>();
        gui.UICamera = uiCamera;
        gui.CatchButton = Button("CatchButton", 400, 100, ui);
        gui.CoinButton = Button("CoinButton", 400, 200, ui);
        gui.RefillButton = Button("RefillButton", 240, 100, ui);
        gui.QuitButton = Button("QuitButton", 420, 760, ui);
        gui.CatchButtonUp = Blank("CatchButtonUp");
        gui.CatchButtonDown = Blank("CatchButtonDown");
        gui.RefillButtonUp = Blank("RefillButtonUp");
        gui.RefillButtonDown = Blank("RefillButtonDown");
        gui.CoinButtonUp = Blank("CoinButtonUp");
        gui.CoinButtonDown = Blank("CoinButtonDown");
        gui.UIStatus = Make("UIStatus", new Vector3(240, 700, 1), ui).AddComponent<GUIText>();
        gui.UIStatus2 = Make("UIStatus2", new Vector3(240, 660, 1), ui).AddComponent<GUIText>();

        // The joystick is a root of its own at Ui + (80, 100, 1), not a child of GameUI, so it is
        // hidden and handed to the dialog separately. Its 50 by 50 stick box catches touches
        // within 25 pixels of pixel (80, 100).
        GameObject stickBase = Make("Joystick", Ui + new Vector3(80, 100, 1));
        Joystick joystick = stickBase.AddComponent<Joystick>();
        joystick.joystick = Make("Stick", Vector3.zero, stickBase);
        Box(joystick.joystick, new Vector3(50, 50, 1));
        joystick.bg = Make("JoystickBg", Vector3.zero, stickBase);
        joystick.radius = 60;
        joystick.cam = uiCamera;

        // The dialog and its buttons stay active while GameUI and the joystick are hidden below,
        // so at start WarnAgreeBtn at (140, 300) and WarnQuitBtn at (340, 300) are the touchable
        // UI.
        h.WarnDialog = Make("WarnDialog", Ui);
        WarnDialog warn = h.WarnDialog.AddComponent<WarnDialog>();
        Button("WarnAgreeBtn", 140, 300, h.WarnDialog);
        Button("WarnQuitBtn", 340, 300, h.WarnDialog);
        warn.UICamera = uiCamera;
        // These two roots are exactly the ones switched off at the end of Build.
        warn.UIElementsToEnable = new[] { ui, stickBase };

        GameObject claw = Make("UFO_Catcher", Vector3.zero);
        claw.AddComponent<Animation>();
        h.Claw = claw.AddComponent<UFO_Catcher_Controller>();
        h.Claw.UFOStartPos = Make("UFOStartPos", new Vector3(-0.4f, 1.2f, 2.4f)).transform;
        h.Claw.UFOEndPos = Make("UFOEndPos", new Vector3(0.4f, 1.2f, 3.3f)).transform;
        h.Claw.UFOOrgPos = Make("UFOOrgPos", new Vector3(0.3f, 1.2f, 2.5f)).transform;
        GameObject catcher = Make("Catcher", new Vector3(0, -0.6f, 0), claw);
        h.Claw.CatcherObj = catcher.transform;
        h.Claw.MoveUnit = 0.3f;
        GameObject hook = Make("Hook", Vector3.zero, catcher);
        // The hook's box is a trigger, so any contact naming Hook sends OnTriggerEnter alone, with
        // no Stay or Exit.
        h.Claw.ClawColliders = new Collider[] { Box(hook, new Vector3(0.1f, 0.1f, 0.1f), true) };
        hook.AddComponent<HookAction>().uFO_Catcher_Controller = h.Claw;

        // The cabinet spans x -0.6..0.6, y 0..1.5, z 2.3..3.5.
        foreach (var (name, position, size) in new[] {
            ("Floor", new Vector3(0, 0, 2.9f), new Vector3(1.2f, 0.1f, 1.2f)),
            ("WallLeft", new Vector3(-0.6f, 0.75f, 2.9f), new Vector3(0.05f, 1.5f, 1.2f)),
            ("WallRight", new Vector3(0.6f, 0.75f, 2.9f), new Vector3(0.05f, 1.5f, 1.2f)),
            ("WallBack", new Vector3(0, 0.75f, 3.5f), new Vector3(1.2f, 1.5f, 0.05f)),
            ("WallFront", new Vector3(0, 0.75f, 2.3f), new Vector3(1.2f, 1.5f, 0.05f)) })
        {
            GameObject wall = Make(name, position);
            wall.tag = "Cabinet";
            Box(wall, size);
        }

        GameObject bear = Make("Bear", Vector3.zero);
        bear.AddComponent<Rigidbody>();
        Box(bear, new Vector3(0.2f, 0.2f, 0.2f));
        bear.AddComponent<resetBear>();
        // The bear is the template the present manager is given. It is made inactive so Find never
        // returns it, while its clones, which Instantiate names Bear(Clone) and activates, are
        // what State counts.
        bear.active = false;
        h.Presents = Make("PresentManager", Vector3.zero).AddComponent<PresentManager>();
        h.Presents.Presnents = new[] { bear.transform };
        h.Presents.RespwanPoints = new[] {
            Make("SpawnPoint1", new Vector3(-0.3f, 0.5f, 3.1f)).transform,
            Make("SpawnPoint2", new Vector3(-0.1f, 0.5f, 2.9f)).transform,
            Make("SpawnPoint3", new Vector3(0.1f, 0.5f, 3.2f)).transform };
        h.Presents.spawnRange = 0.1f;

        GameObject manager = Make("GUIManager", Vector3.zero);
        ARUFO_GUIManager guiManager = manager.AddComponent<ARUFO_GUIManager>();
        guiManager.GUIARUFOMain = gui;
        guiManager.UFO_Catcher = h.Claw;
        guiManager.mPresentManager = h.Presents;
        guiManager.CatcherJoystick = joystick;
        guiManager.adsControll = Make("AdsController", Vector3.zero).AddComponent<AdsController>();
        guiManager.adsControll.SOLLAREXLogo = Blank("SOLLAREXLogo");

        // The chute's trigger box spans x 0.15 to 0.45, y 0.15 to 0.45 and z 2.35 to 2.65,
        // straight below UFOOrgPos at (0.3, 1.2, 2.5).
        GameObject chute = Make("Chute", new Vector3(0.3f, 0.3f, 2.5f));
        Box(chute, new Vector3(0.3f, 0.3f, 0.3f), true);
        DisablePresent disable = chute.AddComponent<DisablePresent>();
        disable.mPresentManager = h.Presents;
        disable.AR_UFO_UI = guiManager;

        GameObject imageTarget = Make("ImageTarget", new Vector3(0, 0, 2.9f));
        // The trackable and ManHandle share one object; the track command reaches the trackable
        // through Target.
        h.Target = imageTarget.AddComponent<TrackableBehaviour>();
        ManHandle manHandle = imageTarget.AddComponent<ManHandle>();
        h.ManHandleObj = Make("ManHandleObj", new Vector3(0, 0, 2.9f));
        manHandle.ManHandleObj = h.ManHandleObj.transform;
        manHandle.ManHandleObjOrgPos = Make("ManHandleObjOrgPos", new Vector3(0, 0, 2.9f)).transform;
        manHandle.swipeControl = h.Swipe;

        // Hidden only after all wiring. SetActiveRecursively clears each child's own flag too,
        // since a parent's flag does not reach its children here.
        ui.SetActiveRecursively(false);
        stickBase.SetActiveRecursively(false);
        // One frame runs before any command, so scripts have had their first frame before the
        // first state line.
        h.Step();
        return h;
    }

    /// <summary>One frame with these touches.</summary>
    public void Step(params Touch[] touches)
    {
        Engine.Frame(Dt, touches);
        frames++;
    }

    /// <summary>
    /// Rounds to the nearest count; 0 seconds gives 0, and negative seconds give a negative count,
    /// which the callers' loops treat as no frames.
    /// </summary>
    static int Frames(float seconds) { return (int)Math.Round(seconds / Dt); }

    static Touch Finger(TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
    {
        return new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
    }

    /// <summary>Began at (x, y), frames moving evenly to (x2, y2) over the seconds, then Ended there.</summary>
    void Drag(float x, float y, float x2, float y2, float seconds)
    {
        // A touch always spends at least two frames: Began, then n frames of movement, then Ended.
        // For touch 100 100 200 100 1, n is 30, and each Moved frame shifts x by 100/30 ≈ 3.33 and
        // reports that as deltaPosition. Ended then lands at (200, 100), 32 frames in all. With
        // equal start and end the middle frames are Stationary, which makes a held press.
        Step(Finger(TouchPhase.Began, x, y));
        int n = Frames(seconds);
        // Math.Max keeps the division off zero when n is 0 or less; the loop then runs no frames.
        float dx = (x2 - x) / Math.Max(n, 1), dy = (y2 - y) / Math.Max(n, 1);
        TouchPhase phase = dx == 0 && dy == 0 ? TouchPhase.Stationary : TouchPhase.Moved;
        for (int i = 1; i <= n; i++) Step(Finger(phase, x + dx * i, y + dy * i, dx, dy));
        Step(Finger(TouchPhase.Ended, x2, y2));
    }

    /// <summary>The engine's report that a and b touched, held for the given seconds (one frame at least).</summary>
    void Contact(GameObject a, GameObject b, float seconds)
    {
        // Trigger messages are chosen if either collider is a trigger.
        bool trigger = a.GetComponent<Collider>().isTrigger || b.GetComponent<Collider>().isTrigger;
        Report(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
        // Collision Stay is sent before each frame and Exit after the last. A trigger gets Enter
        // alone: contact Hook Bear(Clone) with no seconds sends OnTriggerEnter to both objects,
        // then runs one frame.
        for (int i = 0; i < Math.Max(1, Frames(seconds)); i++)
        {
            if (!trigger) Report(a, b, "OnCollisionStay");
            Step();
        }
        if (!trigger) Report(a, b, "OnCollisionExit");
    }

    static void Report(GameObject a, GameObject b, string message)
    {
        // Each side receives the other's collider, a before b; SendMessage does nothing for an
        // inactive or destroyed object.
        a.SendMessage(message, With(message, b));
        b.SendMessage(message, With(message, a));
    }

    static object With(string message, GameObject other)
    {
        Collider collider = other.GetComponent<Collider>();
        // OnTriggerEnter receives the bare Collider; the collision messages receive a Collision
        // wrapping it.
        return message == "OnTriggerEnter" ? collider : (object)new Collision { collider = collider };
    }

    /// <summary>The first live active object of that name.</summary>
    public static GameObject Find(string name)
    {
        // Inactive objects are skipped, so the bear template and hidden UI can't be named.
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.active);
    }

    /// <summary>Carries out one typed command, then prints the state line.</summary>
    public void Run(string line)
    {
        // Splitting drops empty entries, so extra spaces are harmless. F parses with the invariant
        // culture, so 0.5 reads the same on any locale, and a bad number throws FormatException,
        // reported as unreadable. Named throws ArgumentException for a name Find can't see, and
        // its message is printed.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
        GameObject Named(int i) { return Find(w[i]) ?? throw new ArgumentException("no live active object named " + w[i]); }
        try
        {
            // An empty line or a wrong word count falls to default and is reported like a bad
            // number.
            switch (w.Length == 0 ? "" : w[0])
            {
                // A tap: Began and Ended at one point, two frames.
                case "touch" when w.Length == 3: Drag(F(1), F(2), F(1), F(2), 0); break;
                case "touch" when w.Length == 6: Drag(F(1), F(2), F(3), F(4), F(5)); break;
                // wait 2 runs 60 frames.
                case "wait" when w.Length == 2: for (int i = Frames(F(1)); i > 0; i--) Step(); break;
                case "track" when w.Length == 2 && (w[1] == "found" || w[1] == "lost"):
                    // found sends TRACKED and lost sends NOT_FOUND to the handlers at once,
                    // without running a frame.
                    Target.SetStatus(w[1] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                    break;
                // Both names are looked up before Contact runs, so an unknown name fails before
                // any message or frame.
                case "contact" when w.Length == 3 || w.Length == 4: Contact(Named(1), Named(2), w.Length == 4 ? F(3) : 0); break;
                // Sets the world position at once; no frame runs.
                case "move" when w.Length == 5: Named(1).transform.position = new Vector3(F(2), F(3), F(4)); break;
                case "show" when w.Length == 2:
                    Transform t = Named(1).transform;
                    Console.WriteLine("{0} at {1} parent {2} {3}", w[1], t.position, t.parent == null ? "none" : t.parent.name, t.gameObject.active ? "active" : "inactive");
                    break;
                default: throw new FormatException();
            }
        }
        catch (FormatException) { Console.WriteLine("can't read: " + line); }
        catch (ArgumentException e) { Console.WriteLine(e.Message); }
        // The state line follows every command, including ones that failed.
        Console.WriteLine(State());
    }

    public string State()
    {
        // A button counts as down when its renderer shows the very Down texture Build assigned.
        var down = new[] { (Gui.CatchButton, Gui.CatchButtonDown), (Gui.RefillButton, Gui.RefillButtonDown), (Gui.CoinButton, Gui.CoinButtonDown) }
            .Where(b => b.Item1.renderer.material.mainTexture == b.Item2).Select(b => b.Item1.name);
        // presents counts every Bear(Clone) in the engine's list, active or not. claw is the claw
        // root's local position, yaw is FocusObj's y angle in 0 to 360, and t is frames times Dt.
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:F2} warn={1} status=\"{2}\" status2=\"{3}\" activated={4} claw={5} available={6} presents={7} refill={8} down=[{9}] ar={10} yaw={11:F1} handle={12}",
            frames * Dt, WarnDialog.active ? "shown" : "hidden", Gui.UIStatus.text, Gui.UIStatus2.text, Claw.isActivated, Claw.transform.localPosition,
            Presents.AvaliablePresentCount, Engine.Objects.Count(o => o.name == "Bear(Clone)"), Gui.RefillButton.gameObject.active ? "shown" : "hidden",
            string.Join(" ", down), Swipe.isArOn, FocusObj.transform.eulerAngles.y, ManHandleObj.transform.position);
    }

    /// <summary>
    /// Once Application.quitRequested is set, the loop stops before the next read, after the state
    /// line of the command that set it.
    /// </summary>
    static void Main()
    {
        Host host = Build();
        Console.WriteLine(host.State());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) host.Run(line);
    }
}
