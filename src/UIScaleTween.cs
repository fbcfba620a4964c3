/*
 * Scales this transform's localScale to toPosition with MoveTo and back to the scale recorded in
 * Start with MoveBack, using HOTween with the configured ease, update loop and delay.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIScaleTween : MonoBehaviour {
    public EaseType easeType;
	public float anitime=0.5f;
	public Vector3 toPosition= new Vector3(0,0,0);
	private Vector3 oldScale=new Vector3(0,0,0);
	public UpdateType updateType = UpdateType.Update;
	public float delaytime=0;
	// Use this for initialization
	void Start () {
		oldScale = this.transform.localScale;
	}
	
	public void MoveTo()
	{
		// toPosition is the target scale; left at its zero default, MoveTo shrinks the object to
		// nothing.
		HOTween.To (this.transform,anitime,new TweenParms().Prop ("localScale",this.toPosition).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
	}
	
	public void MoveBack()
	{
		HOTween.To (this.transform,anitime,new TweenParms().Prop ("localScale",this.oldScale).Ease (easeType).UpdateType (updateType).Delay(this.delaytime));
		
	}
	
	
}
