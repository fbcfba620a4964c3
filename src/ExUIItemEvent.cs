/*
 * Relays the sibling tk2dUIItem's down, up, click and release events to target through
 * SendMessage, using the method name configured for each event and passing this component as the
 * argument; an event with an empty name is ignored.
 */
using UnityEngine;
/**
 *ui  按钮时间触发，发送消息给目标gameobject
 * 
 **/
public class ExUIItemEvent : MonoBehaviour {
    public GameObject target;
	
	public string ondown = string.Empty;
	public string onup = string.Empty;
	public string onclick = string.Empty;
	public string onrelease = string.Empty;
	public bool onlyClick = true;

	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIItem>().OnDown += OnDown;
		GetComponent<tk2dUIItem>().OnUp += OnUp;
		GetComponent<tk2dUIItem>().OnClick += OnClick;
		GetComponent<tk2dUIItem>().OnRelease+=OnRelease;
	}
	
	void OnDown()
	{
		DoSendMessage(this.ondown);
	}
	
	void OnUp()
	{
		DoSendMessage(this.onup);
	}
	
	void OnClick()
	{
		DoSendMessage(this.onclick);
	}
	
	void OnRelease()
	{
		DoSendMessage(this.onrelease);
	}
	
	private void DoSendMessage(string methodName) {
		if (target != null && methodName.Length > 0) {
			
			// RequireReceiver makes Unity log an error when no script on target has the named
			// method.
			target.SendMessage(methodName,this,SendMessageOptions.RequireReceiver);
		}
	}
	
}
