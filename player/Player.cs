// The player: does the engine's part for the scripts. It builds each scene they name, as Unity would
// load it from its scene file, with the public fields wired as the editor would, then runs typed
// commands, one a line. Art is left out.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player {
    /// <summary>
    /// A frame is a sixtieth of a second; wait multiplies seconds by 60 to count frames, so the two
    /// must change together.
    /// </summary>
    const float Step = 1 / 60f;
    /// <summary>
    /// Numbers use a dot whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Shared by its Resources entry, the ChooseLevel scene and each level's GameMain; Prefab keeps
    /// it out of Scene.objects, so scene loads don't destroy it.
    /// </summary>
    static readonly GameObject loading = GameObject.Prefab("loading", () => new GameObject("loading"));

    public static void Main() {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Registers the resources and opens the start scene for its first frame.</summary>
    public static void Boot() {
        // LoadLevel calls this builder, so it must be set before the first LoadLevel.
        Application.buildScene = Build;
        Resources.Add("Prefab/Loading", loading);
        // Every level uses the same builder: with totalLevel 3 the paths are Prefab/Level1 to
        // Prefab/Level3, and with 0 none is added.
        for (int n = 1; n <= GameData.totalLevel; n++) Resources.Add("Prefab/Level" + n, GameObject.Prefab("Level" + n, Level));
        Application.LoadLevel("Start");
        // Loading runs only Awake and OnEnable; this frame runs Start and the first Update before
        // any command is read.
        Scene.Frame(Step);
    }

    /// <summary>
    /// Runs after the old scene is cleared and before Scene.Wake, so the fields wired here are
    /// already set when Awake runs.
    /// </summary>
    static void Build(string name) {
        switch (name) {
            case "Start": new GameObject("JSON").AddComponent<JSON>(); break;
            case "StartSurface": StartSurface(); break;
            case "ChooseLevel":
                ChooseLevelControl c = Add<ChooseLevelControl>("ChooseLevelControl");
                Pages("pages", out c.pagesParent, out c.pages, out c.dots);
                c.b_Goback = Add<tk2dUIItem>("b_Goback");
                c.b_MoreGame = Add<tk2dUIItem>("b_MoreGame");
                c.loadingPlayerPrefs = loading;
                break;
            case "Help":
                HelpControl h = Add<HelpControl>("HelpControl");
                Pages("helpPages", out h.pagesParent, out h.helpPages, out h.dots);
                h.b_Goback = Add<tk2dUIItem>("b_Goback");
                break;
            case "LoadLevelScene": Add<Loader>("Loader"); break;
            // The old scene is already cleared, so an unknown name leaves the scene empty.
            default: Console.WriteLine("no scene " + name + ": loaded empty"); break;
        }
    }

    /// <summary>
    /// The object starts at the world origin and the parent setter keeps that place, so under a
    /// parent at P its localPosition becomes minus P.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null) {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() {
        return Make(name, parent).AddComponent<T>();
    }

    static void StartSurface() {
        GameObject panel = Make("panel");
        panel.AddComponent<UIPositionTween>().toPosition = new Vector3(2, 1, 0);
        panel.AddComponent<UIRotationTween>().toPosition = new Vector3(0, 0, 90);
        panel.AddComponent<UIScaleTween>().toPosition = new Vector3(2, 2, 2);
        tk2dUIItem item = Add<tk2dUIItem>("button");
        ExUIItemEvent e = item.gameObject.AddComponent<ExUIItemEvent>();
        e.ondown = "MoveTo";
        e.onup = "MoveBack";
        e.target = panel;
        TKUIItemColorTween tween = item.gameObject.AddComponent<TKUIItemColorTween>();
        tween.obj = item.gameObject.AddComponent<tk2dSprite>();
        tween.item = item;
        tween.DownColor = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    /// <summary>The main camera, three pages under their parent, three dots.</summary>
    static void Pages(string field, out GameObject parent, out GameObject[] pages, out tk2dSprite[] dots) {
        Add<Camera>("Main Camera").gameObject.AddComponent<AudioSource>();
        parent = Make("pagesParent");
        pages = new GameObject[3];
        dots = new tk2dSprite[3];
        for (int i = 0; i < 3; i++) {
            pages[i] = Make(field + i, parent);
            // Pages sit 3.5 units apart along x: 0, 3.5 and 7.
            pages[i].transform.localPosition = new Vector3(3.5f * i, 0, 0);
            dots[i] = Add<tk2dSprite>("dots" + i);
        }
        dots[0].spriteId = 6;
    }

    /// <summary>A level prefab: the car and GameMain each under a parent, and one obstacle.</summary>
    static GameObject Level() {
        // Instantiate calls this for each copy and then renames the root, so the Level2 prefab's
        // copy is named Level2(Clone).
        GameObject root = Make("Level");
        Car car = Add<Car>("forklift", Make("cars", root));
        GameObject c = car.gameObject;
        c.AddComponent<Rigidbody>();
        car.motoSound = Add<AudioSource>("motoSound", c);
        car.motoSound.volume = 0;
        car.motoSound.pitch = 0.5f;
        car.wfl = Add<WheelCollider>("wfl", c);
        car.wfr = Add<WheelCollider>("wfr", c);
        car.wbl = Add<WheelCollider>("wbl", c);
        car.wbr = Add<WheelCollider>("wbr", c);
        car.leftLight = Add<Light>("leftLight", c);
        car.rightLight = Add<Light>("rightLight", c);
        car.godPoint = Make("godPoint", c);
        // Ten up and ten back from the car; as child positions are plain offsets here, it starts
        // at (0, 10, -10) in the world.
        car.godPoint.transform.localPosition = new Vector3(0, 10, -10);
        car.fistCamera = Add<Camera>("fistCamera", c);

        GameMain m = Add<GameMain>("GameMain", Make("ui", root));
        GameObject g = m.gameObject;
        m.Timetext = Add<tk2dTextMesh>("Timetext", g);
        m.gasButton = Add<tk2dButton>("gasButton", g);
        m.breakeButton = Add<tk2dButton>("breakeButton", g);
        m.gasButton.gameObject.AddComponent<tk2dSprite>();
        m.breakeButton.gameObject.AddComponent<tk2dSprite>();
        m.TierodButton = Toggle("TierodButton", g);
        m.changeViewButton = Toggle("changeViewButton", g);
        m.stopButton = Toggle("stopButton", g);
        m.stopMenu = Add<StopMenu>("stopMenu", g);
        // Inactive at build, so Scene.Wake skips its behaviours until something sets it active.
        m.stopMenu.gameObject.active = false;
        m.godCamera = Add<CameraFollow>("godCamera", g);
        m.godCamera.gameObject.AddComponent<Camera>();
        m.bgmSound = Add<AudioSource>("bgmSound", g);
        m.pan = Add<PanCtrl>("pan", g);
        // PanCtrl subscribes to this item in Start, so it must be set before the first frame.
        m.pan.item = m.pan.gameObject.AddComponent<tk2dUIItem>();
        m.pan.gameObject.AddComponent<tk2dSprite>();
        // With pan and uiCamera at the origin, pointer (580, 320) is one unit right of the pan's
        // centre, angle 0, and (480, 420) one unit up, angle 90.
        m.pan.uiCamera = Add<Camera>("uiCamera", g);
        m.tip = Add<tk2dSprite>("tip", g);
        m.tip.spriteNames = new[] { "Help1-1", "Help1-2", "Help1-3", "Help1-4" };
        m.tip.transform.localScale = Vector3.zero;
        m.loadingPlayerPrefs = loading;

        JingtaiBody wall = Add<JingtaiBody>("Wall", root);
        wall.hitSound = wall.gameObject.AddComponent<AudioSource>();
        return root;
    }

    static tk2dUIToggleButton Toggle(string name, GameObject parent) {
        tk2dUIToggleButton t = Add<tk2dUIToggleButton>(name, parent);
        t.isOn = true;
        t.onStateGO = Add<tk2dSprite>(name + "On", t.gameObject).gameObject;
        t.offStateGO = Add<tk2dSprite>(name + "Off", t.gameObject).gameObject;
        return t;
    }

    /// <summary>Runs one command; a line it can't read is answered with what is wrong.</summary>
    public static void Run(string line) {
        // Runs of spaces count as one, so a blank line does nothing.
        string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // Every failure, a missing argument's IndexOutOfRangeException too, is caught below and
        // printed; the loop reads on.
        try {
            switch (a[0]) {
                case "scene": Application.LoadLevel(a[1]); break;
                case "set":
                    // The text is converted to the field's type, so "set isStop true" stores a
                    // bool; a field that isn't static makes SetValue throw.
                    FieldInfo f = typeof(GameData).GetField(a[1]) ?? throw new ArgumentException("GameData has no " + a[1]);
                    f.SetValue(null, Convert.ChangeType(a[2], f.FieldType, Inv));
                    break;
                case "call": Call(a); break;
                case "press": Press(a[1], true); break;
                case "release": Press(a[1], false); break;
                case "toggle": Get<tk2dUIToggleButton>(a[1]).Click(); break;
                case "key":
                    // Lasts one frame: Frame clears it afterwards.
                    Input.keyUp = Enum.Parse<KeyCode>(a[1]);
                    Frame();
                    break;
                case "axis": Input.horizontal = Number(a[1]); break;
                case "mouse":
                    if (a[1] != "down" && a[1] != "move" && a[1] != "up") throw new ArgumentException("mouse down, move or up");
                    Input.mousePosition = new Vector3(Number(a[2]), Number(a[3]), 0);
                    // A move sets neither flag, so only the pointer moves, which a PanCtrl drag
                    // follows in its Update.
                    Input.mouseDown = a[1] == "down";
                    Input.mouseUp = a[1] == "up";
                    Frame();
                    break;
                // Sends to each MonoBehaviour of the first object, with the second as the other
                // object; no frame is stepped.
                case "hit": Find(a[1]).SendMessage("OnCollisionEnter", new Collision(Find(a[2])), SendMessageOptions.DontRequireReceiver); break;
                case "move": Find(a[1]).transform.position = new Vector3(Number(a[2]), Number(a[3]), Number(a[4])); break;
                case "wait":
                    // Seconds times 60, rounded: wait 0.5 runs 30 frames, wait 0.01 one, zero or
                    // less none.
                    for (int i = (int)Math.Round(Number(a[1]) * 60); i > 0; i--) Scene.Frame(Step);
                    break;
                case "show": Show(a[1]); break;
                default: throw new ArgumentException("unknown command " + a[0]);
            }
        } catch (Exception e) {
            // Reflection wraps errors thrown inside an invoked member; the inner one has the real
            // message.
            Console.WriteLine("can't run \"" + line + "\": " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>One frame with this input; it is gone again after it.</summary>
    static void Frame() {
        Scene.Frame(Step);
        // Cleared after the frame so a key, press or release lasts exactly one; mousePosition
        // stays.
        Input.keyUp = null;
        Input.mouseDown = Input.mouseUp = false;
    }

    static float Number(string s) { return float.Parse(s, Inv); }

    /// <summary>
    /// Prefabs are outside Scene.objects, so only the current scene is searched, the first match
    /// winning.
    /// </summary>
    static GameObject Find(string name) { return Scene.Find(name) ?? throw new ArgumentException("no object " + name); }

    static T Get<T>(string name) where T : Component {
        return Find(name).GetComponent<T>() ?? throw new ArgumentException(name + " has no " + typeof(T).Name);
    }

    /// <summary>A GameData call; one that gives an IEnumerator runs as a coroutine.</summary>
    static void Call(string[] a) {
        MethodInfo m = typeof(GameData).GetMethod(a[1], BindingFlags.Public | BindingFlags.Static) ?? throw new ArgumentException("GameData has no call " + a[1]);
        // One word per parameter, converted to its type; too few words throw, extra ones are
        // ignored.
        object[] args = m.GetParameters().Select((p, i) => Convert.ChangeType(a[2 + i], p.ParameterType, Inv)).ToArray();
        // A void method or any non-IEnumerator result ends here.
        IEnumerator routine = m.Invoke(null, args) as IEnumerator;
        if (routine == null) return;
        // The host belongs to the current scene, so loading another scene kills it and Scene.Step
        // then drops the routine.
        GameObject host = Scene.Find("GameData");
        if (host == null) {
            host = new GameObject("GameData");
            host.AddComponent<GameData>();
            Scene.Wake();
        }
        host.GetComponent<GameData>().StartCoroutine(routine);
    }

    static void Press(string name, bool down) {
        // A tk2dButton is tried first; a name with neither is reported as having no tk2dUIItem.
        tk2dButton b = Find(name).GetComponent<tk2dButton>();
        if (b != null) {
            if (down) b.Press(); else b.Release();
            return;
        }
        tk2dUIItem item = Get<tk2dUIItem>(name);
        if (down) item.Press(); else item.Release();
    }

    static void Show(string name) {
        // Checked before any lookup, so an object named GameData, such as the coroutine host,
        // can't be shown.
        if (name == "GameData") {
            foreach (FieldInfo f in typeof(GameData).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (Plain(f.FieldType)) Console.WriteLine("  " + f.Name + " " + Text(f.GetValue(null)));
            return;
        }
        GameObject g = Find(name);
        Transform t = g.transform;
        // World position, rotation as Euler degrees, local scale.
        Console.WriteLine(g.name + " active " + g.active + " position " + t.position + " rotation " + t.rotation.eulerAngles + " scale " + t.localScale);
        foreach (Component c in g.GetComponents<Component>()) {
            if (c is Transform) continue;
            string values = "";
            // Inherited members are listed too; indexers are skipped, as GetValue would need an
            // index.
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)) {
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                if (f != null && Plain(f.FieldType)) values += " " + m.Name + " " + Text(f.GetValue(c));
                if (p != null && Plain(p.PropertyType) && p.GetIndexParameters().Length == 0) values += " " + m.Name + " " + Text(p.GetValue(c));
            }
            Console.WriteLine("  " + c.GetType().Name + values);
        }
    }

    static bool Plain(Type t) {
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Color);
    }

    static string Text(object v) {
        // Rounded to three places, and adding 0 turns -0 into 0: 1.23456 prints 1.235, -0.0001
        // prints 0.
        if (v is float) return (Math.Round((float)v, 3) + 0).ToString(Inv);
        return v is string ? "\"" + v + "\"" : Convert.ToString(v, Inv);
    }
}
