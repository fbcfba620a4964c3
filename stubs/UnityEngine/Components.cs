// Stand-in for the Unity engine (UnityEngine.dll): cameras, lights, sound, rigid bodies, wheels and
// collisions. No physics, rendering or audio: each holds its values.
namespace UnityEngine {

/// <summary>Orthographic: a screen of 960 × 640 pixels, 100 pixels to the unit, centred on the camera.</summary>
public class Camera : Behaviour {
    const float PixelsPerUnit = 100, Width = 960, Height = 640;

    /// <summary>The first enabled camera of an active object.</summary>
    public static Camera main {
        get {
            foreach (GameObject g in Scene.objects)
                foreach (Component c in g.components)
                    if (c is Camera && ((Camera)c).enabled && g.activeInHierarchy) return (Camera)c;
            return null;
        }
    }

    public Vector3 ScreenToWorldPoint(Vector3 p) {
        return transform.position + new Vector3((p.x - Width / 2) / PixelsPerUnit, (p.y - Height / 2) / PixelsPerUnit, p.z);
    }
}

public class Light : Behaviour { }

public class AudioSource : Behaviour {
    public float volume = 1, pitch = 1;
    public bool loop, mute;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
}

public class Rigidbody : Component {
    public Vector3 centerOfMass;
}

public class WheelCollider : Component {
    public float motorTorque, brakeTorque, steerAngle;
}

public class Collision {
    public GameObject gameObject;
    public Collision(GameObject other) { gameObject = other; }
}
}
