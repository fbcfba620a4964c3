using UnityEngine;

/// <summary>
/// The on-screen steering wheel. Dragging the pointer round its centre turns it; angle is in degrees,
/// counter-clockwise positive like the sprite's z rotation, and stays within one full turn either way.
/// </summary>
public class PanCtrl : MonoBehaviour {

    public float angle;
    public tk2dUIItem item;
    public Camera uiCamera;

    bool isDrag;
    float lastAngle;

    void Start () {
        item.OnDown += OnDown;
        item.OnRelease += OnRelease;
    }

    void OnDown() {
        isDrag = true;
        lastAngle = PointerAngle();
    }

    void OnRelease() {
        isDrag = false;
    }

    void Update () {
        if (!isDrag) return;
        float now = PointerAngle();
        // DeltaAngle keeps each step within ±180, so passing the far side doesn't jump a turn.
        angle = Mathf.Clamp(angle + Mathf.DeltaAngle(lastAngle, now), -360, 360);
        lastAngle = now;
        transform.localRotation = Quaternion.Euler(0, 0, angle);
    }

    float PointerAngle() {
        Vector3 d = uiCamera.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        return Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
    }
}
