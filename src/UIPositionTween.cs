/*
 * Moves this transform to toPosition with MoveTo and back to its starting point with MoveBack,
 * using HOTween with the configured ease, update loop and delay; islocal chooses local or world
 * coordinates for both the recorded start and the tweens.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIPositionTween : MonoBehaviour {
    public EaseType easeType;
	public float anitime=0.5f;
	public Vector3 toPosition= new Vector3(0,0,0);
	private Vector3 oldPosition=new Vector3(0,0,0);
	public UpdateType updateType = UpdateType.Update;
	public float delaytime=0;
	public bool islocal=false;
	// Use this for initialization
	void Start () {
		// The start is captured once here, so islocal must keep the same value afterwards or
		// MoveBack reads the stored point in the other space.
		if(islocal){
			oldPosition = this.transform.localPosition;
		}else{
			oldPosition = this.transform.position;
		}
	}
	
	public void MoveTo()
	{
		if(islocal){
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("localPosition",this.toPosition).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}else{
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("position",this.toPosition).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}
	}
	
	public void MoveBack()
	{
		if(islocal){
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("localPosition",this.oldPosition).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}else{
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("position",this.oldPosition).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}
		
	}
	
	
}
