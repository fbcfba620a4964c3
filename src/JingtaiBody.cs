using UnityEngine;

public class JingtaiBody : MonoBehaviour {

    public AudioSource hitSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision collision)
    {
        Debug.Log(collision.gameObject.name);
        if (collision.gameObject.name == "Car" || collision.gameObject.name == "Carrier")
        {
            GameData.isGameOver = true;
            if (GameData.isOnSound)
            {
                hitSound.volume = GameData.soundValue;
                hitSound.Play();
            }
#if UNITY_IPHONE || UNITY_ANDROID
            Handheld.Vibrate();
#endif

        }
    }
}
