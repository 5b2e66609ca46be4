/*
 * Animates a gear-train panel driven by Messenger events. gearMove starts or stops the gears, sets
 * their direction and shakes z1 and z2 while they run. touchIn, touchOut and screenShot slide the
 * panel between two heights. Start must run before the first gearMove stop, since it saves the
 * resting angles of z1 and z2 that a stop restores.
 */
using UnityEngine;
using DG.Tweening;

public class PanelUIGear: MonoBehaviour {
	/*******************************************************************/
	public GameObject gear1,gear2,gear3,gear4,gear5;
	public GameObject gear1s,gear2s,gear3s,gear4s,gear5s;
	public GameObject z1,z2;
	private float z1Save,z2Save;
	/*******************************************************************/
	/*******************************************************************/
	void Start () {
		Messenger.AddListener<bool, float>("gearMove", onMove);
		Messenger.AddListener("touchIn", touchIn);
		Messenger.AddListener("touchOut", touchOut);
		Messenger.AddListener<bool> ("screenShot", onScreenShot);
		
		z1Save=z1.transform.localEulerAngles.z;
		z2Save=z2.transform.localEulerAngles.z;
	}
	private float r1=20f;
	private float r2=20f;
	private float r3=12f;
	private float r4=20f;
	private float r5=24f;
	private float dir=1;
	/// <summary>
	/// While running, gear1 turns 4 degrees a frame and the others 4 × r2 over their own radius,
	/// alternating sign; e.g. gear3 turns 4 × 20 / 12 ≈ 6.67 degrees and gear5 ≈ 3.33. The step is
	/// per frame, so speed follows frame rate.
	/// </summary>
	void Update(){
		if(isRun){
			gear1.transform.localEulerAngles+=new Vector3(0,0,4f*dir);
			gear1s.transform.localEulerAngles+=new Vector3(0,0,4f*dir);
			gear2.transform.localEulerAngles+=new Vector3(0,0,-4f*dir);
			gear2s.transform.localEulerAngles+=new Vector3(0,0,-4f*dir);
			gear3.transform.localEulerAngles+=new Vector3(0,0,4f*(r2/r3)*dir);
			gear4.transform.localEulerAngles+=new Vector3(0,0,-4f*(r2/r4)*dir);
			gear5.transform.localEulerAngles+=new Vector3(0,0,4f*(r2/r5)*dir);
			gear3s.transform.localEulerAngles+=new Vector3(0,0,4f*(r2/r3)*dir);
			gear4s.transform.localEulerAngles+=new Vector3(0,0,-4f*(r2/r4)*dir);
			gear5s.transform.localEulerAngles+=new Vector3(0,0,4f*(r2/r5)*dir);
		}
	}
	void UIAlignment(){
		gameObject.transform.localScale=new Vector3(UIadaptation.getOnly()*gameObject.transform.localScale.x,UIadaptation.getOnly()*gameObject.transform.localScale.y,1);
	}
	/*************************内部方法分割线********************/
	bool isPunch=false;
	bool isRun=false;
	void onMove(bool isMove,float _dir){
		isRun=isMove;
		// Only the sign of _dir is kept; zero counts as reverse.
		if(_dir>0){
			dir=1;
		}else{
			dir=-1;
		}
		if(isMove){
			if(isPunch){
			}else{
				isPunch=true;
				z1.transform.DOPunchRotation(new Vector3(0,0,2),0.2f,10,1f).SetLoops(-1,LoopType.Yoyo);
				z2.transform.DOPunchRotation(new Vector3(0,0,2),0.2f,10,1f).SetLoops(-1,LoopType.Yoyo);
			}
		}else{
			isPunch=false;
			// Killing the tweens leaves z1 and z2 at whatever angle the shake reached, so the
			// saved angles are written back.
			z1.transform.DOKill(false);
			z2.transform.DOKill(false);
			z1.transform.localEulerAngles=new Vector3(0,0,z1Save);
			z2.transform.localEulerAngles=new Vector3(0,0,z2Save);
		}
	}
	void touchIn(){
		transform.DOLocalMoveY(4.8f,0.3f);
	}
	void touchOut(){
		transform.DOLocalMoveY(1.7198f,0.3f);
	}
	void inCome(){
		transform.localPosition=new Vector3(0,4.8f,0);
		transform.DOLocalMoveY(1.7198f,0.5f);
	}
	
	void onScreenShot(bool isTake){
		if(isTake){
			transform.DOLocalMoveY(4.8f,0.5f);
		}else{
			transform.DOLocalMoveY(1.7198f,0.4f);
		}
	}
	/********************我只是华丽的分割线********************/
	
}
