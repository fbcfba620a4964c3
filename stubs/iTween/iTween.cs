// Stand-in for iTween, the tween plug-in: moves a GameObject's position, frame by frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween {
    class Move {
        public GameObject target;
        public Vector3 from, to;
        public float time, elapsed;
    }

    static List<Move> moves = new List<Move>();

    static iTween() { Scene.OnFrame += Update; }

    /// <summary>With time 0 the object is there at once.</summary>
    public static void MoveTo(GameObject target, Vector3 position, float time) {
        if (time <= 0) target.transform.position = position;
        else moves.Add(new Move { target = target, from = target.transform.position, to = position, time = time });
    }

    public static void Stop(GameObject target) { moves.RemoveAll(m => m.target == target); }

    static void Update() {
        foreach (Move m in moves.ToList()) {
            m.elapsed += Time.deltaTime;
            m.target.transform.position = Vector3.Lerp(m.from, m.to, m.elapsed / m.time);
            if (m.elapsed >= m.time) moves.Remove(m);
        }
    }
}
