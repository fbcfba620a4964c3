// Stand-in for the Unity engine (UnityEngine.dll): vectors, rotations, colours and Mathf, with the
// arithmetic that the scripts need.
using System;
using System.Globalization;

namespace UnityEngine {

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }

    public override string ToString() { return "(" + Mathf.Text(x) + ", " + Mathf.Text(y) + ", " + Mathf.Text(z) + ")"; }
}

public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
        return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                              a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                              a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                              a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    /// <summary>Degrees; applied about z, then x, then y, as Unity does.</summary>
    public static Quaternion Euler(float x, float y, float z) {
        Func<float, float> s = a => Mathf.Sin(a * Mathf.Deg2Rad / 2), c = a => Mathf.Cos(a * Mathf.Deg2Rad / 2);
        return new Quaternion(0, s(y), 0, c(y)) * new Quaternion(s(x), 0, 0, c(x)) * new Quaternion(0, 0, s(z), c(z));
    }

    public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

    public Vector3 eulerAngles {
        get {
            Func<float, float> deg = r => (r * Mathf.Rad2Deg % 360 + 360) % 360;
            float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
            return new Vector3(deg((float)Math.Asin(sx)),
                               deg(Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                               deg(Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
        }
    }

    internal static Quaternion LookRotation(Vector3 forward) {
        float flat = Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z);
        return Euler(-Mathf.Atan2(forward.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0);
    }

    /// <summary>Along the shorter way, normalised.</summary>
    internal static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
        t = Mathf.Clamp(t, 0, 1);
        float k = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
        Quaternion q = new Quaternion(a.x * (1 - t) + b.x * k, a.y * (1 - t) + b.y * k, a.z * (1 - t) + b.z * k, a.w * (1 - t) + b.w * k);
        float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    internal static Color Lerp(Color x, Color y, float t) {
        t = Mathf.Clamp(t, 0, 1);
        return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }

    public override string ToString() { return "(" + Mathf.Text(r) + ", " + Mathf.Text(g) + ", " + Mathf.Text(b) + ", " + Mathf.Text(a) + ")"; }
}

public sealed class Mathf {
    internal const float Deg2Rad = (float)(Math.PI / 180);
    public const float Rad2Deg = (float)(180 / Math.PI);
    public static float Abs(float f) { return Math.Abs(f); }
    internal static float Sin(float f) { return (float)Math.Sin(f); }
    internal static float Cos(float f) { return (float)Math.Cos(f); }
    internal static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }

    /// <summary>The shortest step from one angle to another, in degrees, within ±180.</summary>
    public static float DeltaAngle(float current, float target) {
        // A step of exactly 180 or -180 gives -180 here, while Unity's DeltaAngle gives 180.
        return ((target - current) % 360 + 540) % 360 - 180;
    }

    internal static string Text(float f) { return (Math.Round(f, 3) + 0).ToString(CultureInfo.InvariantCulture); }
}
}
