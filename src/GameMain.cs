/*
 * Runs one driving level. Start wires the gas, brake, view and pause buttons to handlers, sets up
 * the cameras, music and lights, copies the level's reward values into GameData, shows a help tip
 * and sets the time limit. The button handlers only set torque and brake values on the Car
 * singleton. Each frame Update turns those values into wheel brake torque, light states and an
 * engine-sound fade, counts down GameData.gameTime, and maps steering from the pan control or the
 * keyboard axis.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {
    
    public Car carTarget;

    public tk2dTextMesh Timetext;

    public tk2dButton gasButton ;
    public tk2dButton breakeButton;

    public bool inAttachTrariler;

    public tk2dUIToggleButton TierodButton;
    public tk2dUIToggleButton changeViewButton;
    public tk2dUIToggleButton stopButton;
 

    public tk2dUIManager uiManager;

    public GameObject winMenu;

    public StopMenu stopMenu;

    /// <summary>
    /// Set in Awake so that other scripts can fetch it in their Start; the object that ran Awake
    /// last is the one returned.
    /// </summary>
    private static GameMain instance = null;

    public Camera fistCamera;
    public CameraFollow godCamera;

    public AudioSource bgmSound;

    public PanCtrl pan;

    public tk2dSprite screwSprite;
   
    public tk2dSprite tip;

    public GameObject loadingPlayerPrefs;

    /// <summary>
    /// Base time limit; Start adds 30 s for each full block of five levels.
    /// </summary>
    public float time = 100.0f;

    public int winGold=20;

    public int winGilver= 10;

    public int winCopper=5;
  

    public static GameMain GetInstance() {
        return instance;
    }

    void Awake() {
        instance = this;
    }

	void Start () {

        // Moves this object up one level in the hierarchy, which needs a parent that has its own
        // parent.
        transform.parent = transform.parent.parent;
  
        carTarget = Car.GetInstance();
        // Sets the rigidbody's local centre of mass y to -1 and keeps x and z, so the car sits
        // lower and tips less easily.
        carTarget.rigidbody.centerOfMass = new Vector3(carTarget.rigidbody.centerOfMass.x, -1.0f, carTarget.rigidbody.centerOfMass.z);
        gasButton.ButtonUpEvent+=new tk2dButton.ButtonHandlerDelegate(OnGasUp);
        gasButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(OnGasDown);


        breakeButton.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(OnBreakUp);
        breakeButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(OnBreakDown);

        changeViewButton.OnToggle += new System.Action<tk2dUIToggleButton>(ChangeView);
        stopButton.OnToggle += new System.Action<tk2dUIToggleButton>(StopGame);
        
        // Alpha 0.6 marks a released control; the gas and brake handlers switch it to 1.0 while
        // held.
        gasButton.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f,0.6f);
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);


        TierodButton.offStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
        TierodButton.onStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);



        // The overhead camera follows the car, and the car's first-person camera starts off, so
        // the level opens in the overhead view.
        godCamera.target = carTarget.gameObject;
        godCamera.godPoint = carTarget.godPoint;
        godCamera.changeValue = 5.0f;
        godCamera.isGod = true;
        godCamera.SetIn();
        fistCamera = carTarget.fistCamera;
        godCamera.enabled = true;
        fistCamera.enabled = false;


        if (GameData.isOnBgm) {
            bgmSound.volume = GameData.bgmValue;
            bgmSound.loop = true;
            bgmSound.Play();
        }
      
        // Both lights start dark; Update turns them on for braking or turning.
        if (carTarget.rightLight != null) { 
            carTarget.rightLight.enabled = false;
            carTarget.leftLight.enabled =false ;
        }
	
        GameData.winGold = winGold;
        GameData.winGilver = winGilver;
        GameData.winCopper = winCopper;

        // Called after the values are copied, so the new level starts unpaused, not won and not
        // over.
        GameData.Reset();
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;


        // Shows a tip on levels 6, 11, 16 and so on. For level 11, 11/5+1 = 3 gives sprite
        // "Help1-3", which stays 6 s; on other levels the tip is removed at once.
        if (GameData.currentLevel % 5 == 1 && GameData.currentLevel!=1)
        {
            tip.spriteId = tip.GetSpriteIdByName("Help1-" +( GameData.currentLevel /5+1).ToString());
            tip.gameObject.transform.localScale = Vector3.one;
            Destroy(tip.gameObject, 6.0f);
        }
        else { Destroy(tip.gameObject, 0.0f); }

        // Uses integer division: levels 1–5 add 0 and 6–10 add 30, so level 7 with time 100 gets
        // 130 s.
        GameData.gameTime = time+30*((GameData.currentLevel-1) / 5);

	}

    /// <summary>
    /// The menu shows when the toggle reads off and hides when it reads on.
    /// </summary>
    void StopGame(tk2dUIToggleButton obj) {
        if (!stopButton.IsOn)
        {
            stopMenu.Show();
        }
        else {
            stopMenu.Hide();
        }
    }

    /// <summary>
    /// Swaps both the enabled flag and the GameObject active state of the two cameras.
    /// </summary>
    void ChangeView (tk2dUIToggleButton obj) {
	if (godCamera.enabled)
	{
         godCamera.enabled = false;
         fistCamera.enabled = true;
         fistCamera.gameObject.active = true;
         godCamera.gameObject.active = false;

	}else{
         godCamera.enabled = true;
         fistCamera.enabled = false;
         fistCamera.gameObject.active = false;
         godCamera.gameObject.active = true;
         
		
	}
    }

    /// <summary>
    /// Keeps repeated gas presses from restarting the engine sound; Update clears it once the sound
    /// fades to silence.
    /// </summary>
    bool isMotoSoundPlaying = false;
	private  void OnGasDown(tk2dButton soure)
	{
		gasButton.GetComponent<tk2dSprite>().color= new Color(1.0f, 1.0f, 1.0f,1.0f);
		
		// Tie-rod toggle off means reverse: front-wheel torque becomes -maxMoto instead of
		// +maxMoto.
		int motoFactor = 1;
        if (!TierodButton.IsOn)
        {
			motoFactor = -1;

        }
        carTarget.wfr.motorTorque =motoFactor* carTarget.maxMoto;
        carTarget.wfl.motorTorque = motoFactor* carTarget.maxMoto;
        if (!isMotoSoundPlaying) {
            carTarget.motoSound.Play();
            isMotoSoundPlaying = true;
        }
	}
	/// <summary>
	/// Zero torque is the signal Update uses to apply the brakes and fade the engine sound.
	/// </summary>
	private void  OnGasUp(tk2dButton soure) {
        gasButton.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);

        
        carTarget.wfr.motorTorque = 0.0f;
        carTarget.wfl.motorTorque = 0.0f;
    }
	private void OnBreakDown(tk2dButton soure) {
        // Update lights both brake lights only while this is exactly 100; release restores the
        // car's normal braking torque, which Update applies whenever the gas is up.
        carTarget.nowCarBreakToque = 100.0f;
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f,1.0f);
	}
	private void  OnBreakUp(tk2dButton soure) {
        carTarget.nowCarBreakToque = carTarget.carBreakToque;
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.6f);
    }


	// Update is called once per frame
	void Update () {


        // Music is stopped every frame once the round has ended.
        if (GameData.isGameOver)
        {
            bgmSound.Stop();
        }
        if (GameData.isWin)
        {
            bgmSound.Stop();
        }

		// The clock runs only while not paused and the round is still open. The display truncates
		// to whole seconds and stays at 0 or above, e.g. 12.7 shows "Time:12s" and -1.5 shows 0.
		if (!GameData.isStop)
        {
            if (!GameData.isWin && !GameData.isGameOver) { 
                GameData.gameTime -= Time.deltaTime;

		int tempTime = (int)GameData.gameTime;
		if(tempTime<0){
		tempTime=0;
		}
                Timetext.text ="Time:" +tempTime.ToString()+"s";
                Timetext.Commit();
            }
        }
        // Steering comes from the pan angle with its sign flipped: 90° gives -0.25·maxSteer. On PC
        // the keyboard axis overwrites it.
        carTarget.wfl.steerAngle =-(pan.angle / 360) * carTarget.maxSteer;
        carTarget.wfr.steerAngle =-(pan.angle / 360) * carTarget.maxSteer;
        if (GameData.isPC)
        {
            carTarget.wfl.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
            carTarget.wfr.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
        }
        // Braking lights both lamps. When driving forward, a steer angle above 5° or below -5°
        // lights only one side and overrides the brake state.
        if (carTarget.leftLight != null)
        {
            if (carTarget.nowCarBreakToque == 100.0f)
            {
                carTarget.leftLight.enabled = true;
                carTarget.rightLight.enabled = true;
            }
            else {
                carTarget.leftLight.enabled = false;
                carTarget.rightLight.enabled = false;
            }
            if (carTarget.wfl.motorTorque > 0)
            {
                if (carTarget.wfl.steerAngle > 5)
                {
                    carTarget.rightLight.enabled = true;
                    carTarget.leftLight.enabled = false;
                }
                if (carTarget.wfl.steerAngle < -5)
                {
                    carTarget.rightLight.enabled = false;
                    carTarget.leftLight.enabled = true;
                }  
            }
        }
        // Only the right front wheel's torque is checked. Every frame the pitch eases 0.01 toward
        // 0.5 or 0.95 and the volume 0.01 toward 0 or soundValue, so the fade speed depends on the
        // frame rate: full volume fades in about 100 frames. Below 0.01 the sound stops and may
        // restart on the next gas press.
        if (carTarget.wfr.motorTorque == 0.0f)
        {
            carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
            carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;

            carTarget.wbl.brakeTorque = carTarget.nowCarBreakToque;
            carTarget.wbr.brakeTorque = carTarget.nowCarBreakToque;

            if (carTarget.motoSound.pitch > 0.5f) { 
                carTarget.motoSound.pitch-=0.01f;
            }

            if (carTarget.motoSound.volume > 0.01f)
            {
                carTarget.motoSound.volume -= 0.01f;
            }
            else {
                carTarget.motoSound.volume =0.0f;
                isMotoSoundPlaying = false;
                carTarget.motoSound.Stop();
            
            }

        }
        else
        {
            carTarget.wfl.brakeTorque = 0.0f;
            carTarget.wfr.brakeTorque = 0.0f;
            
            carTarget.wbl.brakeTorque = 0.0f;
            carTarget.wbr.brakeTorque = 0.0f;
            if (carTarget.motoSound.pitch < 0.95f) { 
                carTarget.motoSound.pitch+=0.01f;
            }
            if (carTarget.motoSound.volume < GameData.soundValue)
            {
                carTarget.motoSound.volume += 0.01f;
            }
        }

        
	}
}
