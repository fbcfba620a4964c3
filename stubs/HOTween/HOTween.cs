// Stand-in for HOTween (Holoville.HOTween), the tween plug-in: tweens named fields or properties
// (Vector3, Quaternion, Color) of a target, frame by frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {

public enum EaseType { Linear }

public enum UpdateType { Update }

public class TweenParms {
    internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
    internal float delay;

    public TweenParms Prop(string name, object endValue) { props.Add(new KeyValuePair<string, object>(name, endValue)); return this; }
    /// <summary>
    /// Ignored: every tween here runs linearly, whereas HOTween applies the chosen ease.
    /// </summary>
    public TweenParms Ease(EaseType ease) { return this; }
    public TweenParms UpdateType(Holoville.HOTween.UpdateType type) { return this; }
    public TweenParms Delay(float seconds) { delay = seconds; return this; }
}

public class HOTween {
    class Tween {
        public object target, from, to;
        public PropertyInfo p;
        public FieldInfo f;
        public float duration, delay, elapsed;
    }

    static List<Tween> tweens = new List<Tween>();

    static HOTween() { Scene.OnFrame += Update; }

    /// <summary>Each property goes from its value when the tween starts, after the delay, to the given value.</summary>
    public static void To(object target, float duration, TweenParms p) {
        foreach (KeyValuePair<string, object> prop in p.props)
            tweens.Add(new Tween { target = target, p = target.GetType().GetProperty(prop.Key), f = target.GetType().GetField(prop.Key),
                                   to = prop.Value, duration = duration, delay = p.delay });
    }

    public static void Kill(object target) { tweens.RemoveAll(t => t.target == target); }

    static void Update() {
        foreach (Tween t in tweens.ToList()) {
            t.elapsed += Time.deltaTime;
            if (t.elapsed < t.delay) continue;
            if (t.from == null) t.from = t.p != null ? t.p.GetValue(t.target) : t.f.GetValue(t.target);
            float k = t.duration <= 0 ? 1 : Mathf.Clamp((t.elapsed - t.delay) / t.duration, 0, 1);
            // Only Vector3, Quaternion and Color are interpolated here; HOTween also tweens
            // numbers and other types.
            object v = t.from is Vector3 ? Vector3.Lerp((Vector3)t.from, (Vector3)t.to, k)
                     : t.from is Quaternion ? Quaternion.Lerp((Quaternion)t.from, (Quaternion)t.to, k)
                     : (object)Color.Lerp((Color)t.from, (Color)t.to, k);
            if (t.p != null) t.p.SetValue(t.target, v); else t.f.SetValue(t.target, v);
            if (k >= 1) tweens.Remove(t);
        }
    }
}
}
