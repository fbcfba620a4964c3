/*
 * Rotates this transform to the Euler angles in toPosition with MoveTo and back to its starting
 * rotation with MoveBack, using HOTween with the configured ease, update loop and delay; islocal
 * chooses local or world rotation for both the recorded start and the tweens.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIRotationTween : MonoBehaviour {
    public EaseType easeType;
	public float anitime=0.5f;
	public Vector3 toPosition= new Vector3(0,0,0);
	private Vector3 oldRotation=new Vector3(0,0,0);
	public UpdateType updateType = UpdateType.Update;
	public float delaytime=0;
	public bool islocal=false;
	// Use this for initialization
	void Start () {
		if(islocal){
			// The start is kept as Euler angles so MoveBack can rebuild it with Quaternion.Euler,
			// the same way toPosition is converted.
			oldRotation = this.transform.localRotation.eulerAngles;
		}else{
			oldRotation = this.transform.rotation.eulerAngles;
		}
	}
	
	public void MoveTo()
	{
	

		if(islocal){
			// toPosition holds angles in degrees, not a position; for example (0,0,90) turns the
			// object 90 degrees about Z.
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("localRotation", Quaternion.Euler(this.toPosition)).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}else{
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("rotation",Quaternion.Euler(this.toPosition)).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}
	}
	
	public void MoveBack()
	{
		if(islocal){
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("localRotation", Quaternion.Euler(this.oldRotation)).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}else{
			HOTween.To (this.transform,anitime,new TweenParms().Prop ("rotation",Quaternion.Euler(this.oldRotation)).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		}
		
	}
	
	
}
