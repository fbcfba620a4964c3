using UnityEngine;

/// <summary>
/// The pause menu. While it shows, GameData.isStop holds the round: GameMain.Update stops counting.
/// </summary>
public class StopMenu : MonoBehaviour {

    public void Show() {
        gameObject.active = true;
        GameData.isStop = true;
    }

    public void Hide() {
        gameObject.active = false;
        GameData.isStop = false;
    }
}
