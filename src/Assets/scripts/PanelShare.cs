/*
 * Runs a share panel that slides in behind spinning gears, then rolls back up and either closes or
 * saves a cropped screenshot that it hands to an Android bridge object. Start registers the panel
 * for key input, scales it, and tweens panel_gear down; when that tween completes, Update starts
 * turning the gears. Update moves panel_move by 0.15 per frame, and onClose reverses the direction
 * and restarts the movement. On a share or save close, needDir asks the Android object for a
 * folder, the object calls back getDir, and CaptureScreenshot writes the PNG and runs
 * onDestroyDone.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using System.IO;

public class PanelShare : MonoBehaviour {

	public GameObject gear1;
	public GameObject gear2;
	public GameObject gear3;

	public GameObject gear1s;
	public GameObject gear2s;
	public GameObject gear3s;

	public GameObject gear4;

	public GameObject panel_move;
	public GameObject panel_gear;

	public GameObject lightL;
	public GameObject lightR;

	public GameObject buttonClose;

	public GameObject screenShotGO;

	/// <summary>
	/// While true, Update spins the gears and moves panel_move each frame.
	/// </summary>
	bool isGear;

	/// <summary>
	/// Capture mode read by CaptureScreenshot: 0 saves only; onQQ sets 1, onWeChat 2 and onFriend
	/// 3, which are passed on to UTAopenSharePoint.
	/// </summary>
	int t;

	/// <summary>
	/// Movement sign: 1 moves panel_move down (opening), and onClose flips it to -1 (closing).
	/// </summary>
	float dir=1;
	float deg=6f;

	/// <summary>
	/// Chooses which cleanup runs once the closing movement ends.
	/// </summary>
	bool isScreenshot;

	// Use this for initialization
	void Start () {

		setCurrentGO();

		UIAlignment();

		init();
	}
	
	// Update is called once per frame
	void Update () {
		if (isGear) {
			// With deg 6 and dir 1, gear1 turns 6° per frame, gear2 turns -9.6° and gear3 turns
			// 8°.
			gear1.transform.localEulerAngles += new Vector3 (0, 0, deg * dir);
			gear2.transform.localEulerAngles += new Vector3 (0, 0, -deg * 1.6f * dir);
			gear3.transform.localEulerAngles += new Vector3 (0, 0, deg * (4f / 3f) * dir);

			gear1s.transform.localEulerAngles += new Vector3 (0, 0, deg * dir);
			gear2s.transform.localEulerAngles += new Vector3 (0, 0, -deg * 1.6f * dir);
			gear3s.transform.localEulerAngles += new Vector3 (0, 0, deg * (4f / 3f) * dir);

			panel_move.transform.localPosition += new Vector3(0,-0.15f*dir,0);

			// Opening is done: snap to zero, reset the angles of the first three gears, unlock
			// input, and slide the close button out.
			if (panel_move.transform.localPosition.y <= 0) {
				panel_move.transform.localPosition = Vector3.zero;
				isGear = false;
				gear1.transform.localEulerAngles = Vector3.zero;
				gear2.transform.localEulerAngles = Vector3.zero;
				gear3.transform.localEulerAngles = Vector3.zero;

				LockScreen.getInstance ().unlockAll ();

				lightL.SetActive (true);
				lightR.SetActive (true);

				buttonClose.transform.DOLocalMoveX(1.94f,0.2f);

				AudioManagerScript.getInstance().playShare(false);
			}
			// Closing is done; clearing isGear here starts the tween only once.
			if (panel_move.transform.localPosition.y >= 2.53) {
				isGear = false;

				if(!isScreenshot){
					panel_gear.transform.DOLocalMoveY(4.4f,0.5f).OnComplete(()=>{
						AudioManagerScript.getInstance().playShare(false);
						onCLoseDone();});
				}else{
					panel_gear.transform.DOLocalMoveY(4.4f,0.5f).OnComplete(()=>{
						AudioManagerScript.getInstance().playShare(false);
						PanelMask.getInstance().unMaskAll();
						needDir();});
				}
			}
		}
	}

	void setCurrentGO(){
		keyMonitor.getInstance ().CurrentReceiver = this.gameObject;
	}

	void onKeyCode(KeyCode kc){
		if (kc == KeyCode.Escape) {
			this.onClose ();
		}
	}

	void UIAlignment(){
		this.gameObject.transform.localScale = new Vector3 (UIadaptation.getOnly(), UIadaptation.getOnly(), 1f);
		
		// Dividing by the scale keeps the collider's world size at 6.4×9.6; for example, a scale
		// of 0.5 gives a local size of 12.8×19.2.
		this.gameObject.GetComponent<BoxCollider>().size = new Vector3(6.4f/UIadaptation.getOnly(), 9.6f/UIadaptation.getOnly(), 0.1f);

	}

	void onQQ(){
		t=1;
		isScreenshot = true;
		Messenger.Broadcast<bool>("screenShot",true);
		onClose();
	}

	void onWeChat(){
		t=2;
		isScreenshot = true;
		Messenger.Broadcast<bool>("screenShot",true);
		onClose();
	}

	void onSave(){
		t=0;
		isScreenshot = true;
		Messenger.Broadcast<bool>("screenShot",true);
		onClose();
	}

	void onFriend(){
		t=3;
		isScreenshot = true;
		Messenger.Broadcast<bool>("screenShot",true);
		onClose();
	}

	/// <summary>
	/// Shows the Pic1 and Pic2 renderers before capture; the Android object is expected to reply
	/// through getDir.
	/// </summary>
	void needDir(){
		GameObject.FindGameObjectWithTag("Pic1").GetComponent<MeshRenderer> ().enabled = true;
		GameObject.FindGameObjectWithTag("Pic2").GetComponent<MeshRenderer> ().enabled = true;
		GameObject.FindGameObjectWithTag("Android").SendMessage("UTAGetDir",this.gameObject);
	}

	void screenShot(int n,string dir){
		Vector3 v = Camera.main.WorldToScreenPoint(GameObject.FindGameObjectWithTag("p1").transform.position);
		Vector3 v2 = Camera.main.WorldToScreenPoint(GameObject.FindGameObjectWithTag("p3").transform.position);
		// The rect spans p1 to p3, inset by one pixel; for example, p1 (100,200) and p3 (500,800)
		// give Rect(101,201,399,599).
		StartCoroutine(CaptureScreenshot(dir,n,new Rect(v.x+1,v.y+1,v2.x-v.x-1,v2.y-v.y-1)));
	}

	IEnumerator CaptureScreenshot(string dir,int type,Rect rect){
		// ReadPixels must wait until the frame has finished rendering, or it captures an
		// incomplete frame.
		yield return new WaitForEndOfFrame();

		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(rect,0,0);
		screenShot.Apply();

		string strTime = DateTime.Now.ToString("yyyyMMddHHmmss");
		
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy (screenShot);

		string filename =dir + "/" + strTime+".png";

		Debug.Log (filename);
		
		File.WriteAllBytes(filename, bytes);
		if (UserData.getInstance().EffectSound>=1) {
			AudioManagerScript.getInstance().playScreenShot();
		}
		
		GameObject.FindGameObjectWithTag("Android").SendMessage("UTAshowProgress",string.Empty);
		
		LockScreen.getInstance().unlockAll();

		// Type 0 only shows a toast with the path, and the other types pass
		// "type,AndroidAndUnity,path" to the share call.
		if (type==0) {
			GameObject.FindGameObjectWithTag("Android").SendMessage("UTAshowToast","截图保存在："+filename);
			onDestroyDone(); 
		} else {
			GameObject.FindGameObjectWithTag("Android").GetComponent<AndroidUnityInteraction>().UTAopenSharePoint(type+",AndroidAndUnity," + filename);
			onDestroyDone(); 
		}
	}

	/// <summary>
	/// Callback from the Android object, which reuses the t value stored by the button handler.
	/// </summary>
	public void getDir(string dir){
		GameObject.FindGameObjectWithTag("Android").SendMessage("UTAshowProgress","正在截图");
		screenShot (t,dir);
	}

	void onClose(){
		AudioManagerScript.getInstance().playButton();

		LockScreen.getInstance ().lockAll ();

		lightL.SetActive (false);
		lightR.SetActive (false);
		isGear = true;
		// Flipping dir makes Update move panel_move upward until y reaches 2.53.
		dir = -dir;

		AudioManagerScript.getInstance().playShare(true);

		buttonClose.transform.DOLocalMoveX(1.52f,0.2f);
	}

	void onDestroyDone(){

		// The 0.1 s scale tween to 1 delays cleanup, which also hides the Pic renderers and
		// broadcasts screenShot false.
		this.transform.DOScale(new Vector3(1f,1f,1f),0.1f).OnComplete(()=>{
			Messenger.Broadcast<bool>("pause",false);
			LockScreen.getInstance().unlockAll();
			PanelMask.getInstance().unMaskAll();

			keyMonitor.getInstance ().CurrentReceiver = GameObject.FindGameObjectWithTag ("iner");

			GameObject.FindGameObjectWithTag ("Pic1").GetComponent<MeshRenderer> ().enabled = false;
			GameObject.FindGameObjectWithTag ("Pic2").GetComponent<MeshRenderer> ().enabled = false;
			Messenger.Broadcast<bool>("screenShot",false);
			
			Destroy(this.gameObject);
		});

	}

	/// <summary>
	/// Cleanup for a plain close, which returns key input to the object tagged "iner".
	/// </summary>
	void onCLoseDone(){
		Messenger.Broadcast<bool>("pause",false);
		
		LockScreen.getInstance().unlockAll();
		PanelMask.getInstance().unMaskAll();
		
		keyMonitor.getInstance ().CurrentReceiver = GameObject.FindGameObjectWithTag ("iner");

		Destroy (this.gameObject);

	}

	void init(){
						
		AudioManagerScript.getInstance().playShare(true);

		// isGear is set only after the slide finishes, so the gears start turning once the panel
		// is in place.
		panel_gear.transform.DOLocalMoveY(0f,0.5f).OnComplete(()=>{isGear = true;});
	}
}
