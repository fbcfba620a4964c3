/*
 * Keeps game-wide state in static fields that every scene reads and writes directly: the pause,
 * game-over and win flags, the sound settings, the countdown time, the reward values and the level
 * counter. GameMain copies its per-level values in at start and counts gameTime down each frame,
 * and Reset clears the round flags. Static helpers load scenes by name, one of them after a
 * coroutine delay.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {
    public static bool isPC;
    public static bool isStop;
    public static bool isGameOver;
    public static bool isWin;


    public static bool isDebugVersioin;
    public static GameObject loadingPlayerPrefs;



    public static bool isOnSound = true;
    public static bool isOnBgm = true;

    public static float soundValue = 1.0f;
    public static float bgmValue = 1.0f;

    /// <summary>
    /// Replaced for each level by GameMain.Start, then counted down there every frame.
    /// </summary>
    public static float gameTime = 30;

    /// <summary>
    /// The three reward values are replaced at level start by GameMain's inspector values.
    /// </summary>
    public static int winGold = 20;

    public static int winGilver = 10;

    public static int winCopper= 5;

	/// <summary>
	/// Counted from 1; Loader builds the prefab path from it, e.g. level 3 loads "Prefab/Level3".
	/// </summary>
	public static int currentLevel= 1;

 	public static int totalLevel= 20;

    public static bool isEnglisgVersion=true;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Clears only the round flags; level, time and sound settings are left as they are.
    /// </summary>
    public static void Reset() {
        isGameOver = false;
        isStop = false;
        isWin = false;
    }

    public static void SetSound(bool isOn) {
        isOnSound = isOn;
    }


    /// <summary>
    /// Static, so it has to be started through StartCoroutine on some MonoBehaviour.
    /// </summary>
    public static IEnumerator WaitAndLoadLevel(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevelAsync("LoadLevelScene");
    }
 
    public static IEnumerator Wait(float waitTime) {
        yield return  new WaitForSeconds(waitTime);
    }
 
    /// <summary>
    /// Uses the prefab that GameMain.Start stores, so it has to run after that Start.
    /// </summary>
    public static void InstantiateLoading() {
        Instantiate(loadingPlayerPrefs);
    }

    public static void MoreGames() {
        Debug.Log("MoreGame");
    }

    public static void Rate() {
        
        Debug.Log("Rate");
    }

   
    public static void LoadChooseLevel() {
        
		Application.LoadLevel("ChooseLevel");
	}
	
	public static void LoadStartSurface () {
		Application.LoadLevel("StartSurface");
	}

}
