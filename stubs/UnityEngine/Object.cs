// Stand-in for the Unity engine (UnityEngine.dll): objects, components and the transform hierarchy,
// with the Unity 4 API as the scripts write it. No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

/// <summary>
/// Unlike Unity's Object, == is not overridden, so a destroyed object never compares equal to null.
/// </summary>
public class Object {
    /// <summary>
    /// Only GameObjects: a component fails the cast, where Unity would remove just that component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) { Scene.DestroyLater((GameObject)obj, t); }

    public static Object Instantiate(Object original) {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        // Only GameObjects: a component passed in fails this cast, where Unity would clone its
        // whole object.
        GameObject prefab = (GameObject)original;
        // A fresh build, so changes made to the prefab object itself don't carry over, as they
        // would in Unity's copy.
        GameObject copy = prefab.build();
        copy.name = prefab.name + "(Clone)";
        Scene.Wake();
        return copy;
    }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public sealed class GameObject : Object {
    public string name;
    public Transform transform;
    /// <summary>A prefab's builder: makes a fresh copy of it in the scene.</summary>
    public Func<GameObject> build;
    internal List<Component> components = new List<Component>();
    internal bool dead;
    bool isActive = true;

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Scene.objects.Add(this);
    }

    /// <summary>A template that is not in the scene; Instantiate has build make each copy.</summary>
    public static GameObject Prefab(string name, Func<GameObject> build) {
        GameObject prefab = new GameObject(name) { build = build };
        Scene.objects.Remove(prefab);
        return prefab;
    }

    public bool active {
        get { return isActive; }
        set {
            bool was = activeInHierarchy;
            isActive = value;
            if (was != activeInHierarchy) Scene.SetLive(this, !was);
        }
    }

    internal bool activeInHierarchy {
        get { return isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public T AddComponent<T>() where T : Component, new() {
        // Unity runs Awake at once when a behaviour is added to an active object; here nothing
        // runs until Scene.Wake.
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
    public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

    public void SendMessage(string methodName, object value, SendMessageOptions options) {
        bool received = false;
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            received |= Scene.Call(b, methodName, value);
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
    bool isEnabled = true;
    public bool enabled {
        get { return isEnabled; }
        set {
            if (isEnabled == value) return;
            isEnabled = value;
            MonoBehaviour m = this as MonoBehaviour;
            if (m != null && m.awoken && gameObject.activeInHierarchy) Scene.Call(m, value ? "OnEnable" : "OnDisable", null);
        }
    }
}

public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    /// <summary>Runs the routine up to its first yield now, and on from there in later frames.</summary>
    public Coroutine StartCoroutine(IEnumerator routine) {
        Coroutine c = new Coroutine { owner = this, routine = routine };
        Scene.routines.Add(c);
        Scene.Step(c);
        return c;
    }
}

public sealed class Transform : Component {
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    /// <summary>Setting it moves the object under its new parent and keeps its place in the world.</summary>
    public Transform parent {
        get { return parentTransform; }
        set {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    // Translation only: the parent's rotation and scale don't move the children.
    public Vector3 position {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Quaternion rotation {
        get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
        set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
    }

    public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
}
}
