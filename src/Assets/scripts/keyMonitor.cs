/*
 * Single shared holder of one receiver GameObject. It forwards Escape to that receiver as
 * SendMessage("onKeyCode"), ignoring other keys and a null receiver.
 */
using UnityEngine;

public class keyMonitor{

	private keyMonitor() {}

	private static keyMonitor km = new keyMonitor();

	public static keyMonitor getInstance(){
		return km;
	}
	//当前RR接受者
	private GameObject currentReceiver;
	//RR的接受
	public void receiverKeyCode (KeyCode kc)
	{
		if(kc == KeyCode.Escape && currentReceiver != null)
		{
			currentReceiver.SendMessage("onKeyCode" , kc);
		}
	}
	public GameObject CurrentReceiver {
		get {
			return currentReceiver;
		}
		set {
			currentReceiver = value;
		}
	}
}
