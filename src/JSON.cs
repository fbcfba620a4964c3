/*
 * Copies the current level from GameData and loads the forklift scene on start; a coroutine
 * downloads a file and saves its bytes under the persistent data path.
 */
using System.IO;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
public class JSON : MonoBehaviour
{
    public string carName;
    public int level;
    private string mLevelName;
    void Start ()
    {
        level = GameData.currentLevel;
        Application.LoadLevel("forklift");
    }
    IEnumerator loadJson( string filepath )
    {
        WWW www = new WWW (filepath);
        // Yielding pauses until the download completes, so the bytes are read only afterwards.
        yield return www;
        byte[] datas = www.bytes;
        Debug.Log (filepath);
        File.WriteAllBytes (Application.persistentDataPath + "/" +mLevelName, datas);
    }
    // Update is called once per frame
    void Update ()
    {
        
    }
    void OnGUI()
    {

    }
}
