using UnityEngine;

public class Car : MonoBehaviour {

	public WheelCollider wfl; //前左轮子
	public WheelCollider wfr; //前右轮子
	public WheelCollider wbl; //后左轮子
	public WheelCollider wbr; //后右轮子
	public Light rightLight; //右灯
	public Light leftLight; //左灯
	//点尾灯用的	
	public float nowCarBreakToque; //现在的刹车力度
	public float maxSteer = 30;		   //the max angle the wheel can steer
	public float maxMoto = 10;		   //the motor torque of the back wheel
	public float carBreakToque = 5;    //the playerCar's break toque of the back wheel
	
	public AudioSource motoSound;
	
	private static Car instance;

	public GameObject godPoint;
	
	public Camera fistCamera;
	
	public static Car GetInstance(){
		return instance;
	}
	
	void Awake () {
		// Moves the car up one level in the hierarchy. This throws if the car has no parent, and
		// it becomes a root object if its parent has none.
		transform.parent = transform.parent.parent;
		gameObject.name = "Car";
		// The instance is set in Awake so other scripts can use GetInstance in their Start. The
		// last Car to wake is the one kept.
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		nowCarBreakToque = carBreakToque;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
