/*
 * Lays out the drawing area: calc centres this object vertically between two marker objects and
 * scales the gear panel by the UIadaptation factor. It then sends "init" to both circles and
 * "calc" to the painter, in that order.
 */
using UnityEngine;

public class PanelDraw : MonoBehaviour
{
	public GameObject pL1;
	public GameObject pR1;
	public GameObject pL2;
	public GameObject pR2;
	public GameObject paint;
	private bool isPause=false;

	public GameObject inerCircle;
	public GameObject outerCircle;
	public GameObject panel_circle;
	// Use this for initialization
	void Start ()
	{
		Messenger.AddListener<bool>("pause",onPause);
		Messenger.AddListener<bool>("eye",onChangeEye);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	private void calc(){
		float hP = pL1.transform.position.y;
		float hl =pL2.transform.position.y;
		// The vertical gap between pL1 and pL2; the panel's y is set to the midpoint pL2.y + hL/2.
		float hL = hP - hl;
		float hwl = pL1.transform.position.x;
		float hwr = pR1.transform.position.x;
		float hw = hwl-hwr;
		panel_circle.transform.localScale=new Vector3(UIadaptation.getOnly()*panel_circle.transform.localScale.x,UIadaptation.getOnly()*panel_circle.transform.localScale.y,1);
		Vector3 vPanel=new Vector3(0,pL2.transform.position.y+hL/2,0);
		gameObject.transform.position=vPanel;
		// The circles are initialised before the painter's calc runs, because that calc places the
		// gear straight away.
		outerCircle.SendMessage("init");
		inerCircle.SendMessage("init");
		paint.SendMessage("calc");
		onInit();
		return;
	}

	void onPause(bool b){
		isPause=b;
	}

	void onInit(){
	}

	void onChangeEye(bool isHide){
	}
}
