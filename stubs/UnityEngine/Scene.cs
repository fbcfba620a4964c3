// Stand-in for the Unity engine (UnityEngine.dll): the scene's live objects and the frame loop that
// runs their behaviours, coroutines, time, input, scene loading, resources and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>The live GameObjects, and one call a frame: Start, Update, coroutines, LateUpdate.</summary>
public static class Scene {
    public static List<GameObject> objects = new List<GameObject>();
    /// <summary>The plug-ins' own work each frame, after the coroutines.</summary>
    public static event Action OnFrame;
    internal static List<Coroutine> routines = new List<Coroutine>();
    static List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
    static double clock;

    public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }

    static List<MonoBehaviour> Behaviours() {
        return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    static bool Live(MonoBehaviour b) { return !b.gameObject.dead && b.enabled && b.gameObject.activeInHierarchy; }

    /// <summary>Awake, then OnEnable, on each new behaviour of an active object.</summary>
    public static void Wake() {
        foreach (MonoBehaviour b in Behaviours())
            if (!b.awoken && !b.gameObject.dead && b.gameObject.activeInHierarchy) Enable(b);
    }

    static void Enable(MonoBehaviour b) {
        if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
        if (b.enabled) Call(b, "OnEnable", null);
    }

    internal static void SetLive(GameObject g, bool live) {
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
            if (live) Enable(b);
            else if (b.awoken && b.enabled) Call(b, "OnDisable", null);
        }
        foreach (Transform t in g.transform.children.ToList())
            if (t.gameObject.active) SetLive(t.gameObject, live);
    }

    public static void Frame(float deltaTime) {
        Time.deltaTime = deltaTime;
        clock += deltaTime;
        Time.time = (float)clock;
        List<MonoBehaviour> all = Behaviours();
        foreach (MonoBehaviour b in all)
            if (Live(b) && !b.started) { b.started = true; Call(b, "Start", null); }
        foreach (MonoBehaviour b in all)
            if (Live(b) && b.started) Call(b, "Update", null);
        foreach (Coroutine c in routines.ToList())
            if (c.resumeAt <= clock + 1e-6) Step(c);
        if (OnFrame != null) OnFrame();
        foreach (MonoBehaviour b in all)
            if (Live(b) && b.started) Call(b, "LateUpdate", null);
        foreach (KeyValuePair<GameObject, double> d in doomed.ToList())
            if (d.Value <= clock + 1e-6) { doomed.Remove(d); Kill(d.Key); }
    }

    internal static void Step(Coroutine c) {
        if (c.owner.gameObject.dead) { routines.Remove(c); return; }
        try {
            if (!c.routine.MoveNext()) { routines.Remove(c); return; }
        } catch (Exception e) {
            routines.Remove(c);
            Debug.LogError(e.GetType().Name + ": " + e.Message);
            return;
        }
        WaitForSeconds w = c.routine.Current as WaitForSeconds;
        c.resumeAt = clock + (w != null ? w.seconds : 1e-5);
    }

    /// <summary>Calls the behaviour's method of that name, with the value where it takes one. An
    /// exception is logged, as Unity does, and the frame goes on.</summary>
    internal static bool Call(object target, string method, object value) {
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (m == null) return false;
        try {
            m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
        } catch (TargetInvocationException e) {
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        return true;
    }

    internal static void DestroyLater(GameObject g, float delay) {
        doomed.Add(new KeyValuePair<GameObject, double>(g, clock + delay));
    }

    static void Kill(GameObject g) {
        if (g.dead) return;
        if (g.activeInHierarchy) SetLive(g, false);
        foreach (Transform t in g.transform.children.ToList()) Kill(t.gameObject);
        g.dead = true;
        g.transform.parent = null;
        objects.Remove(g);
    }

    /// <summary>Ends every object of the current scene.</summary>
    internal static void Clear() {
        foreach (GameObject g in objects.ToList()) Kill(g);
    }
}

public sealed class Coroutine {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal double resumeAt;
}

public sealed class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Time {
    public static float deltaTime;
    public static float time;
}

public enum KeyCode { Escape }

/// <summary>What the player feeds in: the pointer in screen pixels, button 0 pressed or released
/// this frame, a key released this frame, the keyboard's Horizontal axis.</summary>
public sealed class Input {
    public static Vector3 mousePosition;
    public static bool mouseDown, mouseUp;
    public static KeyCode? keyUp;
    public static float horizontal;

    public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
    public static float GetAxis(string axis) { return axis == "Horizontal" ? horizontal : 0; }
}

public sealed class Application {
    /// <summary>Set by the player: builds the named scene's objects.</summary>
    public static Action<string> buildScene;
    public static string loadedLevelName;
    public static string persistentDataPath = Path.GetTempPath();

    public static void LoadLevel(string name) {
        Scene.Clear();
        loadedLevelName = name;
        buildScene(name);
        Scene.Wake();
    }

    public static void LoadLevelAsync(string name) { LoadLevel(name); }
}

public sealed class Resources {
    static Dictionary<string, Object> items = new Dictionary<string, Object>();

    /// <summary>The player's part: what the build's Resources folders hold.</summary>
    public static void Add(string path, Object item) { items[path] = item; }

    public static Object Load(string path) {
        Object item;
        return items.TryGetValue(path, out item) ? item : null;
    }
}

public sealed class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
}

/// <summary>Reads a local file (a path or a file:// address); nothing else is reachable.</summary>
public sealed class WWW {
    public byte[] bytes;
    public WWW(string url) { bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
}
}
