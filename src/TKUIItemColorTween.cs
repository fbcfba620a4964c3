/*
 * Fades the color of obj between UpColor and DownColor as the tk2dUIItem is pressed and released,
 * animating its color property with HOTween.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class TKUIItemColorTween : MonoBehaviour {
	public UnityEngine.Object obj;
	public Color UpColor = new Color(1,1,1,1);
	public Color DownColor = new Color(1,1,1,1);
	public tk2dUIItem item;
	public float animatTime=0.5f;
	
	

	// Use this for initialization
	void Start () {
		item.OnDown += OnDown;
		item.OnUp += OnUp;
		// A zero duration snaps obj to UpColor at startup.
		HOTween.To (obj,0,new TweenParms().Prop ("color",UpColor).Ease (EaseType.Linear));
	}
	
	void OnDown()
	{
		
		// Killing tweens on obj first stops an unfinished fade from competing with the new one.
		HOTween.Kill(obj);
		HOTween.To (obj,animatTime,new TweenParms().Prop ("color",DownColor).Ease (EaseType.Linear));
	}
	
	void OnUp()
	{
		HOTween.Kill(obj);
		HOTween.To (obj,animatTime,new TweenParms().Prop ("color",UpColor).Ease (EaseType.Linear));
	}
	
}
