using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(loadleveln());
	}
	private IEnumerator loadleveln(){
		yield return new WaitForSeconds(3.0f);

		// After 3 s it spawns Resources "Prefab/Level"+n, e.g. level 3 → Prefab/Level3.
		Instantiate(Resources.Load("Prefab/Level"+GameData.currentLevel));//读取相应关卡
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
