using UnityEngine;

/// <summary>
/// The overhead camera: while isGod it eases towards godPoint and keeps looking at target.
/// </summary>
public class CameraFollow : MonoBehaviour {

    public GameObject target;
    public GameObject godPoint;
    public float changeValue = 5.0f;
    public bool isGod;

    /// <summary>
    /// Puts the camera at godPoint at once, looking at target.
    /// </summary>
    public void SetIn() {
        transform.position = godPoint.transform.position;
        transform.LookAt(target.transform);
    }

    void LateUpdate () {
        if (!isGod) return;
        transform.position = Vector3.Lerp(transform.position, godPoint.transform.position, changeValue * Time.deltaTime);
        transform.LookAt(target.transform);
    }
}
