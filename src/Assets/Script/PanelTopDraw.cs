/*
 * Turns mouse drags on two concentric wheels into stepped rotations, keeps each wheel's position
 * index in range, and after each step tells both wheel objects which value to show. Update samples
 * the mouse each frame while a tk2dButton press is held. inerRotation and outerRotation pick a
 * step size from drag speed and start DOTween rotations, and the end of the main rotation runs
 * onCompleteIner or onCompleteOuter. Those handlers map the index to a value through getInerR or
 * getOuterR, clamp the other wheel when the pair breaks a fixed table, and broadcast "pause".
 * Messenger events for eye, pause, screenshot and background color toggle visibility, input and
 * buttons.
 */
using UnityEngine;
using DG.Tweening;
using Vectrosity;

public class PanelTopDraw : MonoBehaviour {

	public GameObject buttonShare;
	public GameObject buttonEye;

	public GameObject panel_share;
	public GameObject panel_pureBG;
	public GameObject panel_ban;

	/// <summary>
	/// Each wheel has a main object and an S partner; every rotation is applied to both with the
	/// same angle and duration so they stay aligned, and the IsTweening checks look at both.
	/// </summary>
	public GameObject inerCircle;
	public GameObject outerCircle;
	public GameObject inerCircleS;
	public GameObject outerCircleS;

	/// <summary>
	/// Mesh colliders whose tk2dButton down and up events start and stop dragging; onChangeEye and
	/// onScreenShot disable their MeshCollider so no drag can begin while the wheels are hidden.
	/// </summary>
	public GameObject inerCollider;
	public GameObject outerCollider;


	public GameObject fenbi1;
	public GameObject fenbi2;

	public GameObject p3;
	public GameObject title;
	/// <summary>
	/// Set while the matching collider is held; Update only samples the mouse for a wheel whose
	/// flag is set.
	/// </summary>
	private bool isPressIner = false;
	private bool isPressOuter = false;

	private bool isSendIner = false;
	private bool isSendOuter = false;

	/// <summary>
	/// Mouse position at the previous sample, shared by both wheels; the press handlers and onPause
	/// reset it to the current position so the first delta after a press or a resume starts from
	/// zero.
	/// </summary>
	private Vector2 beforeV2 = Vector2.zero;
	private Vector2 currentV2 = Vector2.zero;

	private Color currentColor = Color.red;

	/// <summary>
	/// Position index of the inner wheel, kept within 1..16 (16 steps of 22.5° make a full turn);
	/// the default 5 maps to 40 in getInerR. It also selects which inerR marker is shown, so inerR
	/// needs at least 16 entries.
	/// </summary>
	public int inerNum = 5;
	/// <summary>
	/// Position index of the outer wheel, kept within 1..18 (18 steps of 20° make a full turn); the
	/// default 18 maps to 105 in getOuterR and also indexes outerR.
	/// </summary>
	public int outerNum = 18;
	/// <summary>
	/// True while the wheels are on screen; onEye flips it, while onScreenShot only reads it.
	/// </summary>
	private bool isEyeOpen = true;

	/// <summary>
	/// Objects that receive the changeR messages and are slid sideways to hide; their tk2dSprite
	/// names carry the current value after the first four characters.
	/// </summary>
	public GameObject inerCircleGO;
	public GameObject outerCircleGO;


	/// <summary>
	/// Marker objects, one per position; after each completed step exactly one marker in the
	/// affected array is left active.
	/// </summary>
	public GameObject[] inerR;
	public GameObject[] outerR;
	/// <summary>
	/// Mirrors the last "pause" broadcast; while true, presses are ignored and Update does nothing.
	/// </summary>
	private bool isPause = false;

	/// <summary>
	/// Scaling runs before the listeners are added; the four Messenger subscriptions route
	/// broadcasts, including the ones this class sends itself, back into the handlers below.
	/// </summary>
	void Start()
	{
		Exchange.HaveSave = false;

		UIAlignment();

		init();

		Messenger.AddListener<bool>("eye", onChangeEye);
		Messenger.AddListener<bool>("pause", onPause);
		Messenger.AddListener<Color>("changeBgColor", onChangeBgColor);
		Messenger.AddListener<bool>("screenShot", onScreenShot);
	}

	private void setCurrentGO()
	{
		keyMonitor.getInstance().CurrentReceiver = this.gameObject;
	}

	/// <summary>
	/// Scales the panel by the adaptation factor, keeping z at 1, then detaches p3 and title. Each
	/// world position is read before the parent is cleared and written back after, so the objects
	/// stay where they were on screen but no longer follow this panel's transform.
	/// </summary>
	private void UIAlignment()
	{
		this.gameObject.transform.localScale= new Vector3(UIadaptation.getOnly()*this.gameObject.transform.localScale.x,UIadaptation.getOnly()*this.gameObject.transform.localScale.y,1f);
		Vector3 v3=p3.transform.position;
		p3.transform.parent=null;
		p3.transform.position=v3;

		v3 = title.transform.position;
		title.transform.parent=null;
		title.transform.position = v3;
		title.transform.localScale=new Vector3(UIadaptation.getOnly(),UIadaptation.getOnly(),1);

		title.transform.localScale = new Vector3(1,1,1);

		// panel_ban is asked to recalculate only after the scale above has been applied.
		panel_ban.SendMessage ("calc");
	}

	private float inerCirclePosSaveX = 0f;

	private void init()
	{
	}

	private void onKeyCode(KeyCode kc)
	{
		if(kc==KeyCode.Escape)
		{
		}
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so disabling and re-enabling the object
	/// does not register each handler twice.
	/// </summary>
	private void OnEnable()
	{
		inerCollider.GetComponent<tk2dButton>().ButtonDownEvent += onPressInerDown;
		inerCollider.GetComponent<tk2dButton>().ButtonUpEvent += onPressInerUp;
		outerCollider.GetComponent<tk2dButton>().ButtonDownEvent += onPressOuterDown;
		outerCollider.GetComponent<tk2dButton>().ButtonUpEvent += onPressOuterUp;
	}

	private void OnDisable()
	{
		inerCollider.GetComponent<tk2dButton>().ButtonDownEvent -= onPressInerDown;
		inerCollider.GetComponent<tk2dButton>().ButtonUpEvent -= onPressInerUp;
		outerCollider.GetComponent<tk2dButton>().ButtonDownEvent -= onPressOuterDown;
		outerCollider.GetComponent<tk2dButton>().ButtonUpEvent -= onPressOuterUp;
	}

	/// <summary>
	/// Drag handling: each frame the mouse delta since the last sample picks the direction, and its
	/// length over Time.deltaTime gives the speed. A delta with x or y exactly zero matches no
	/// branch, so purely horizontal or vertical motion never turns a wheel. For both wheels,
	/// leftward motion (x&lt;0) passes a positive distance and rightward motion a negative one,
	/// whatever the sign of y.
	/// </summary>
	void Update () {
		if(!isPause)
		{
			if(isPressIner)
			{
				currentV2=Input.mousePosition;
				if(!currentV2.Equals(beforeV2))
				{
					// Example: a delta of (-10, 4) in a 0.016 s frame has length about 10.77 and
					// is passed as +10.77; inerRotation then computes about 673 per second, which
					// falls in its two-step band.
					Vector2 direction = currentV2 - beforeV2;
					
					if(direction.x<0&&direction.y>0)
					{
						inerRotation(direction.magnitude,Time.deltaTime);
					}
					else if(direction.x>0&&direction.y<0)
					{
						inerRotation(-direction.magnitude,Time.deltaTime);
					}
					else if(direction.x<0&&direction.y<0)
					{
						inerRotation(direction.magnitude,Time.deltaTime);
					}
					else if(direction.x>0&&direction.y>0)
					{
						inerRotation(-direction.magnitude,Time.deltaTime);
					}
				}
				else
				{
				}
				// The sample is stored even when no step starts, so slow drags are measured frame
				// by frame rather than added up.
				beforeV2 = currentV2;
			}
			// If both flags are set in one frame, the inner block has already stored currentV2, so
			// the delta seen here is zero.
			if(isPressOuter)
			{
				currentV2=Input.mousePosition;
				if(!currentV2.Equals(beforeV2))
				{
					Vector2 direction = currentV2 - beforeV2;
					if(direction.x>0&&direction.y>0)
					{
						outerRotation(-direction.magnitude,Time.deltaTime);
					}
					else if(direction.x<0&&direction.y<0)
					{
						outerRotation(direction.magnitude,Time.deltaTime);
					}
					else if(direction.x<0&&direction.y>0)
					{
						outerRotation(direction.magnitude,Time.deltaTime);
					}
					else if(direction.x>0&&direction.y<0)
					{
						outerRotation(-direction.magnitude,Time.deltaTime);
					}
				}
				else
				{
				}
				beforeV2 = currentV2;
			}
		}
		else//如果是pause
		{

		}
	}

	#region Message callback
	/// <summary>
	/// Also receives this class's own "eye" broadcasts from onEye. Hiding turns off both wheel
	/// MeshColliders, so no press event can start a drag, and deactivates fenbi1 and fenbi2;
	/// showing restores all four.
	/// </summary>
	private void onChangeEye(bool isHide)
	{
		if(isHide)
		{
			outerCollider.GetComponent<MeshCollider>().enabled=false;
			inerCollider.GetComponent<MeshCollider>().enabled=false;
			
			
			fenbi1.SetActive(false);
			fenbi2.SetActive(false);
		}
		else
		{
			outerCollider.GetComponent<MeshCollider>().enabled=true;
			inerCollider.GetComponent<MeshCollider>().enabled=true;
			
			fenbi1.SetActive(true);
			fenbi2.SetActive(true);
		}
	}
	#endregion

	/**
	 * Eye button release handle
	 **/
	private void onEye()
	{
		
		// The button sound plays only when the EffectSound setting is 1 or more.
		if(UserData.getInstance().EffectSound >= 1)
		{
			AudioManagerScript.getInstance().playButton();
		}
		
		// Hiding slides the outer wheel to local x -6.4 and the inner one to +6.4 over 0.2 s. The
		// inner x is saved first because the outer wheel always returns to 0 while the inner wheel
		// returns to where it was. The "eye" broadcast then reaches onChangeEye, which turns off
		// the colliders and fenbi objects.
		if(isEyeOpen)
		{
			isEyeOpen = false;
			inerCirclePosSaveX = inerCircleGO.transform.localPosition.x;
			outerCircleGO.transform.DOLocalMoveX(-6.4f,0.2f);
			inerCircleGO.transform.DOLocalMoveX(6.4f,0.2f);
			buttonEye.GetComponent<tk2dSprite>().SetSprite("hide2");
			Messenger.Broadcast<bool> ("eye", true);
		}
		else
		{
			isEyeOpen = true;

			outerCircleGO.transform.DOLocalMoveX(0,0.2f);
			inerCircleGO.transform.DOLocalMoveX(inerCirclePosSaveX,0.2f);
			buttonEye.GetComponent<tk2dSprite>().SetSprite("hide1");
			Messenger.Broadcast<bool> ("eye", false);
		}
	}

	/// <summary>
	/// Entering screenshot mode hides the wheels as onEye does, but more slowly (0.5 s). It sets
	/// the colliders and fenbi objects directly and leaves isEyeOpen unchanged, so leaving the mode
	/// can tell whether to bring them back. When the eye is already closed, entering and leaving
	/// both do nothing.
	/// </summary>
	private void onScreenShot(bool isTake)
	{
		if(isTake)
		{
			if(isEyeOpen)
			{
				inerCirclePosSaveX = inerCircleGO.transform.localPosition.x;
				outerCircleGO.transform.DOLocalMoveX(-6.4f,0.5f);
				inerCircleGO.transform.DOLocalMoveX(6.4f,0.5f);
				buttonEye.GetComponent<tk2dSprite>().SetSprite("hide2");

				outerCollider.GetComponent<MeshCollider>().enabled=false;
				inerCollider.GetComponent<MeshCollider>().enabled=false;
				
				
				fenbi1.SetActive(false);
				fenbi2.SetActive(false);
			}
			else
			{
			}
		}
		else//关闭截图模式
		{
			if(isEyeOpen)
			{
				// Screen input stays locked until the inner wheel's 0.4 s return tween completes,
				// so nothing can be pressed mid-slide.
				LockScreen.getInstance().lockAll();
				outerCircleGO.transform.DOLocalMoveX(0,0.4f);
				inerCircleGO.transform.DOLocalMoveX(inerCirclePosSaveX,0.4f).OnComplete(()=>{
					LockScreen.getInstance().unlockAll();
				});
				buttonEye.GetComponent<tk2dSprite>().SetSprite("hide1");
				
				outerCollider.GetComponent<MeshCollider>().enabled=true;
				inerCollider.GetComponent<MeshCollider>().enabled=true;
				
				
				fenbi1.SetActive(true);
				fenbi2.SetActive(true);
			}
			else
			{
			}
		}
	}

	/// <summary>
	/// Locks the screen and plays the button sound if enabled. It then broadcasts pause, which
	/// disables the share and eye buttons and stops wheel input here. Last it masks everything and
	/// creates a new share panel instance. This method neither unlocks nor unpauses.
	/// </summary>
	private void onShare()
	{
		LockScreen.getInstance().lockAll();
		
		if(UserData.getInstance().EffectSound >= 1)
		{
			AudioManagerScript.getInstance().playButton();
		}
		Messenger.Broadcast<bool> ("pause", true);
		PanelMask.getInstance().maskAll();
		Instantiate(panel_share);
	}

	/// <summary>
	/// Ignored while paused. Killing with complete set snaps any running rotation of both wheel
	/// parts to its end angle, so the new drag starts from a settled position and inerRotation's
	/// IsTweening check no longer blocks it. The press position becomes the first sample.
	/// </summary>
	private void onPressInerDown(tk2dButton source)
	{
		if(!isPause)
		{
			inerCircle.transform.DOKill(true);
			inerCircleS.transform.DOKill(true);
			beforeV2 = Input.mousePosition;
			isPressIner = true;
		}
	}
	
	/// <summary>
	/// Stops drag sampling; a step already started still runs to its end and then triggers
	/// onCompleteIner.
	/// </summary>
	private void onPressInerUp(tk2dButton source)
	{
		isPressIner = false;
		isSendIner = true;
	}

	/// <summary>
	/// Same as the inner press, for the outer wheel parts and flag.
	/// </summary>
	private void onPressOuterDown(tk2dButton source)
	{
		if(!isPause)
		{
			outerCircle.transform.DOKill(true);
			outerCircleS.transform.DOKill(true);
			beforeV2 = Input.mousePosition;
			isPressOuter = true;
		}
		
	}
	
	private void onPressOuterUp(tk2dButton source)
	{
		isPressOuter = false;
		isSendOuter = true;
	}

	/// <summary>
	/// Disables the share and eye buttons while paused. On resume the last sample is reset to the
	/// current mouse position, so motion made during the pause is not read as one large, fast delta
	/// that would fire a multi-step rotation.
	/// </summary>
	private void onPause(bool b)
	{
		if(b)
		{
			buttonShare.GetComponent<tk2dButton>().enabled=false;
			buttonEye.GetComponent<tk2dButton>().enabled=false;
		}
		else
		{
			buttonShare.GetComponent<tk2dButton>().enabled=true;
			buttonEye.GetComponent<tk2dButton>().enabled=true;
			beforeV2 = Input.mousePosition;
		}
		// Stored last, so Update and the press handlers see the new state from their next call on.
		isPause = b;
	}

	#region change size
	/// <summary>
	/// Turns one drag sample into 0 to 3 steps of the inner wheel. d is the signed distance, t the
	/// frame time and v=d/t the speed. Nothing happens while either inner part is still tweening or
	/// when |v| is under 150. The bands 150–650, 650–850 and 850 and up give 1, 2 or 3 steps of
	/// 22.5°. Positive d lowers inerNum and rotates by a negative angle; negative d does the
	/// opposite. A d of 0 takes the negative branch and returns there, because v is 0.
	/// </summary>
	private void inerRotation(float d,float t)
	{
		if(DOTween.IsTweening(inerCircle.transform)||DOTween.IsTweening(inerCircleS.transform))
		{
			return;
		}
		float realRotationDegree = 22.5f;
		float v=d/t;
		if(d>0)
		{
			if(v<150f)
			{
				return;
			}
			else if(v>=150&&v<650)
			{
				realRotationDegree = 22.5f;
				inerNum--;
				// The wrap keeps inerNum in 1..16: values at or below 0 gain 16, and values of 17
				// or more lose 16. Example: inerNum 1 minus one step gives 0, which becomes 16.
				if(inerNum<=0)
				{
					inerNum = 16+inerNum;
				}

				if(inerNum >= 17)
				{
					inerNum = inerNum - 16;
				}
				// The target angle is relative to the current local z, and both parts rotate over
				// 0.3 s; the sound and onCompleteIner are attached only to the main part's tween.
				inerCircle.transform.DORotate(new Vector3(0,0,inerCircle.transform.localEulerAngles.z-realRotationDegree),0.3f).OnComplete(()=>{
					AudioManagerScript.getInstance().playRotation();
					onCompleteIner();
				});
				inerCircleS.transform.DORotate(new Vector3(0,0,inerCircleS.transform.localEulerAngles.z-realRotationDegree),0.3f);
			}
			else if(v>=650&&v<850)
			{
				realRotationDegree = 45f;
				inerNum = inerNum-2;
				if(inerNum<=0)
				{
					inerNum = 16+inerNum;
				}

				if(inerNum >= 17)
				{
					inerNum = inerNum - 16;
				}
				inerCircle.transform.DORotate(new Vector3(0,0,inerCircle.transform.localEulerAngles.z-realRotationDegree),0.3f).OnComplete(()=>{onCompleteIner();});
				inerCircleS.transform.DORotate(new Vector3(0,0,inerCircleS.transform.localEulerAngles.z-realRotationDegree),0.3f);
				// This move to z 0 runs as two 0.15 s loops, matching the 0.3 s rotation, and
				// plays the rotation sound at the end of each loop, giving one sound per step.
				inerCircleS.transform.DOLocalMoveZ(0f,0.15f).SetLoops(2).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
			}
			else
			{
				realRotationDegree = 67.5f;
				// Example: inerNum 2 minus 3 is -1, which the first check wraps to 15.
				inerNum = inerNum-3;
				if(inerNum <= 0)
				{
					inerNum = 16+inerNum;
				}

				if(inerNum >= 17)
				{
					inerNum = inerNum - 16;
				}
				inerCircle.transform.DORotate(new Vector3(0,0,inerCircle.transform.localEulerAngles.z-realRotationDegree),0.3f).OnComplete(()=>{onCompleteIner();});
				inerCircleS.transform.DORotate(new Vector3(0,0,inerCircleS.transform.localEulerAngles.z-realRotationDegree),0.3f);
				// Three 0.1 s loops give three sounds within the same 0.3 s.
				inerCircleS.transform.DOLocalMoveZ(0f,0.1f).SetLoops(3).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
			}
			
		}
		else
		{

			// Negative speeds mirror the bands above: inerNum rises and the wheel turns by a
			// positive angle.
			if(v>-150f)
			{
				return;
			}
			else if(v<=-150&&v>-650)
			{
				realRotationDegree = 22.5f;
				inerNum++;
				if(inerNum<=0)
				{
					inerNum = 16+inerNum;
				}

				if(inerNum >= 17)
				{
					inerNum = inerNum - 16;
				}
				inerCircle.transform.DORotate(new Vector3(0,0,inerCircle.transform.localEulerAngles.z+realRotationDegree),0.3f).OnComplete(()=>{AudioManagerScript.getInstance().playRotation();onCompleteIner();});
				inerCircleS.transform.DORotate(new Vector3(0,0,inerCircleS.transform.localEulerAngles.z+realRotationDegree),0.3f);
			}
			else if(v<=-650&&v>-850)
			{
				realRotationDegree = 45f;
				inerNum = inerNum+2;
				if(inerNum <= 0)
				{
					inerNum = 16+inerNum;
				}

				if(inerNum >= 17)
				{
					inerNum = inerNum - 16;
				}
				inerCircle.transform.DORotate(new Vector3(0,0,inerCircle.transform.localEulerAngles.z+realRotationDegree),0.3f).OnComplete(()=>{onCompleteIner();});
				inerCircleS.transform.DORotate(new Vector3(0,0,inerCircleS.transform.localEulerAngles.z+realRotationDegree),0.3f);
				inerCircleS.transform.DOLocalMoveZ(0f,0.15f).SetLoops(2).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
			}
			else
			{
				realRotationDegree = 67.5f;
				// Example: inerNum 15 plus 3 is 18, which the second check turns into 2.
				inerNum = inerNum+3;
				if(inerNum <= 0)
				{
					inerNum = 16+inerNum;
				}

				if(inerNum >= 17)
				{
					inerNum = inerNum - 16;
				}
				inerCircle.transform.DORotate(new Vector3(0,0,inerCircle.transform.localEulerAngles.z+realRotationDegree),0.3f).OnComplete(()=>{onCompleteIner();});
				inerCircleS.transform.DORotate(new Vector3(0,0,inerCircleS.transform.localEulerAngles.z+realRotationDegree),0.3f);
				inerCircleS.transform.DOLocalMoveZ(0f,0.1f).SetLoops(3).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
				
			}
			
		}
	}

	/// <summary>
	/// Same scheme as inerRotation for the outer wheel, with 20° steps, 18 positions and the bands
	/// 150–600, 600–850 and 850 and up for 1, 2 or 3 steps. Here positive d raises outerNum while
	/// still rotating by a negative angle, so a leftward drag moves the outer index the opposite
	/// way from the inner one.
	/// </summary>
	private void outerRotation(float d,float t)
	{
		if(DOTween.IsTweening(outerCircle.transform)||DOTween.IsTweening(outerCircleS.transform))
		{
			return;
		}
		float realRotationDegree = 20f;
		float v=d/t;
		if(d>0)
		{
			if(v<150f)
			{
				return;
			}
			else if(v>=150&&v<600)
			{
				realRotationDegree = 20f;
				outerNum++;
				// Keeps outerNum within 1..18; example: 18 plus one step is 19, which becomes 1.
				if(outerNum<=0)
				{
					outerNum = 18+outerNum;
				}

				if(outerNum >= 19)
				{
					outerNum = outerNum - 18;
				}
				outerCircle.transform.DORotate(new Vector3(0,0,outerCircle.transform.localEulerAngles.z-realRotationDegree),0.3f).OnComplete(()=>{
					AudioManagerScript.getInstance().playRotation();
					onCompleteOuter();
				});
				outerCircleS.transform.DORotate(new Vector3(0,0,outerCircleS.transform.localEulerAngles.z-realRotationDegree),0.3f).OnComplete(()=>{});
			}
			else if(v>=600&&v<850)
			{
				realRotationDegree = 40f;
				outerNum = outerNum+2;
				if(outerNum<=0)
				{
					outerNum = 18+outerNum;
				}

				if(outerNum >= 19)
				{
					outerNum = outerNum - 18;
				}
				outerCircle.transform.DORotate(new Vector3(0,0,outerCircle.transform.localEulerAngles.z-realRotationDegree),0.3f).OnComplete(()=>{onCompleteOuter();});
				outerCircleS.transform.DORotate(new Vector3(0,0,outerCircleS.transform.localEulerAngles.z-realRotationDegree),0.3f);
				outerCircleS.transform.DOLocalMoveZ(0f,0.15f).SetLoops(2).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
			}
			else
			{
				realRotationDegree = 60f;
				// Example: outerNum 17 plus 3 is 20, which wraps to 2.
				outerNum = outerNum+3;
				if(outerNum<=0)
				{
					outerNum = 18+outerNum;
				}

				if(outerNum >= 19)
				{
					outerNum = outerNum - 18;
				}
				outerCircle.transform.DORotate(new Vector3(0,0,outerCircle.transform.localEulerAngles.z-realRotationDegree),0.3f).OnComplete(()=>{onCompleteOuter();});
				outerCircleS.transform.DORotate(new Vector3(0,0,outerCircleS.transform.localEulerAngles.z-realRotationDegree),0.3f);
				outerCircleS.transform.DOLocalMoveZ(0f,0.1f).SetLoops(3).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
			}
			
		}
		else
		{

			if(v>-150f)
			{
				return;
			}
			else if(v<=-150&&v>-600)
			{
				realRotationDegree = 20f;
				// Example: outerNum 1 minus 1 is 0, which wraps to 18.
				outerNum = outerNum-1;
				if(outerNum<=0)
				{
					outerNum = 18+outerNum;
				}

				if(outerNum >= 19)
				{
					outerNum = outerNum - 18;
				}
				outerCircle.transform.DORotate(new Vector3(0,0,outerCircle.transform.localEulerAngles.z+realRotationDegree),0.3f).OnComplete(()=>{
					AudioManagerScript.getInstance().playRotation();
					onCompleteOuter();
				});
				outerCircleS.transform.DORotate(new Vector3(0,0,outerCircleS.transform.localEulerAngles.z+realRotationDegree),0.3f);
			}
			else if(v<=-600&&v>-850)
			{
				realRotationDegree = 40f;
				outerNum = outerNum-2;
				if(outerNum <= 0)
				{
					outerNum = 18+outerNum;
				}

				if(outerNum >= 19)
				{
					outerNum = outerNum - 18;
				}
				outerCircle.transform.DORotate(new Vector3(0,0,outerCircle.transform.localEulerAngles.z+realRotationDegree),0.3f).OnComplete(()=>{onCompleteOuter();});
				outerCircleS.transform.DORotate(new Vector3(0,0,outerCircleS.transform.localEulerAngles.z+realRotationDegree),0.3f);
				outerCircleS.transform.DOLocalMoveZ(0f,0.15f).SetLoops(2).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
			}
			else
			{
				realRotationDegree = 60f;
				outerNum = outerNum-3;
				if(outerNum <= 0)
				{
					outerNum = 18+outerNum;
				}

				if(outerNum >= 19)
				{
					outerNum = outerNum - 18;
				}
				outerCircle.transform.DORotate(new Vector3(0,0,outerCircle.transform.localEulerAngles.z+realRotationDegree),0.3f).OnComplete(()=>{onCompleteOuter();});
				outerCircleS.transform.DORotate(new Vector3(0,0,outerCircleS.transform.localEulerAngles.z+realRotationDegree),0.3f);
				outerCircleS.transform.DOLocalMoveZ(0f,0.1f).SetLoops(3).OnStepComplete(()=>{AudioManagerScript.getInstance().playRotation();});
				
			}

		}
	}
	#endregion

	/// <summary>
	/// Runs when an inner rotation ends. It looks up the inner wheel's new value and reads the
	/// outer value from the outer sprite name. It shows the marker for inerNum, sets
	/// Exchange.isChangeGear and broadcasts pause, which reaches onPause here and blocks further
	/// drags. It then picks what to send the outer wheel: -1 in Ring mode, otherwise the chain
	/// below may force the outer wheel down to a limit and snap it there. The inner wheel gets its
	/// changeR last.
	/// </summary>
	private void onCompleteIner()
	{
		isSendIner = true;
		if(isSendIner)
		{
			isSendIner = false;
			int newInerR = getInerR();
			string currOuterRS = outerCircleGO.GetComponent<tk2dSprite>().CurrentSprite.name;
			// The value is the text after the first four characters; int.Parse throws if that text
			// is not a whole number, and Substring throws if the name is shorter than four
			// characters.
			int currOuterR = int.Parse(currOuterRS.Substring(4,currOuterRS.Length-4));
			for(int i=1;i<=inerR.Length;i++)
			{
				inerR[i-1].SetActive(false);
			}
			// inerNum is 1-based, so the marker index is inerNum-1.
			inerR[inerNum-1].SetActive(true);
			Exchange.isChangeGear = true;
			Messenger.Broadcast<bool> ("pause", true);	
			if(Exchange.CT == CircleTpye.Ring)
			{
				outerCircleGO.SendMessage("changeR",-1);
			}
			else if(newInerR>=72)
			{
				// Inner values 72, 75, 80 and 84 always send the outer value 105, and the wheel is
				// turned only when it is not already at index 18. The angle 20 equals -(18-1)*20
				// modulo 360, so it matches the position formula used in the branches below.
				outerCircleGO.SendMessage("changeR",105);
				if(outerNum!=18)
				{
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 18;
					outerCircle.transform.DORotate(new Vector3(0,0,20),0.3f).OnComplete(()=>{
						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,20),0.3f);
				}
				
			}
			else if(newInerR == 64)
			{
				// An inner value of 64 always sends the outer value 24, and a wheel not already at
				// index 1 is turned to angle 0.
				outerCircleGO.SendMessage("changeR",24);
				if(outerNum!=1)
				{
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 1;
					outerCircle.transform.DORotate(new Vector3(0,0,0),0.3f).OnComplete(()=>{

						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,0),0.3f);
				}
			}
			else if(newInerR==60)
			{
				// For inner values 36 through 60 the outer value has a cap. When the parsed outer
				// value is above the cap, the outer wheel is set to the cap and snapped to the
				// index that getOuterR maps to it; otherwise it receives -1. Example: inner 60
				// with outer 45 is above 36, so the outer wheel gets 36, outerNum 4 and angle
				// -(4-1)*20 = -60.
				if(currOuterR>36)
				{
					outerCircleGO.SendMessage("changeR",36);
					// Any running outer tween is finished first, so the absolute rotation below
					// starts from a settled angle.
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 4;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{

						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						// The marker update waits for the end of the snap rotation and uses
						// outerNum at that moment.
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
				}
				else
				{
					outerCircleGO.SendMessage("changeR",-1);
				}
			}
			else if(newInerR==56)
			{
				if(currOuterR>40)
				{
					outerCircleGO.SendMessage("changeR",40);
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 5;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{

						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
				}
				else
				{
					outerCircleGO.SendMessage ("changeR", -1);
				}
			}
			else if(newInerR==52)
			{
				if(currOuterR>45)
				{
					outerCircleGO.SendMessage("changeR",45);
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 6;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{

						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
					
				}
				else
				{
					outerCircleGO.SendMessage ("changeR", -1);
				}
			}
			else if(newInerR==50)
			{
				if(currOuterR>52)
				{
					outerCircleGO.SendMessage("changeR",52);
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 9;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{

						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
				}
				else
				{
					outerCircleGO.SendMessage("changeR",-1);
				}
			}
			else if(newInerR==48)
			{
				if(currOuterR>56)
				{
					outerCircleGO.SendMessage("changeR",56);
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 10;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
				}
				else
				{
					outerCircleGO.SendMessage("changeR",-1);
				}
			}
			else if(newInerR==45)
			{
				if(currOuterR>64)
				{
					outerCircleGO.SendMessage("changeR",64);
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 12;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
				}
				else
				{
					outerCircleGO.SendMessage("changeR",-1);
				}
			}
			else if(newInerR==40)
			{
				if(currOuterR>72)
				{
					outerCircleGO.SendMessage("changeR",72);
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 13;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
				}
				else
				{
					outerCircleGO.SendMessage("changeR",-1);
				}
			}
			else if(newInerR==36)
			{
				if(currOuterR>75)
				{
					outerCircleGO.SendMessage("changeR",75);
					outerCircle.transform.DOKill(true);
					outerCircleS.transform.DOKill(true);
					outerNum = 14;
					float nextOuterRotation = -(outerNum-1)*20;
					outerCircle.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=outerR.Length;i++)
						{
							outerR[i-1].SetActive(false);
						}
						outerR[outerNum-1].SetActive(true);
					});
					outerCircleS.transform.DORotate(new Vector3(0,0,nextOuterRotation),0.3f);
				}
				else
				{
					outerCircleGO.SendMessage("changeR",-1);
				}
			}
			else if(newInerR<=32)
			{
				// Inner values 24, 30 and 32 put no cap on the outer wheel and send -1.
				outerCircleGO.SendMessage("changeR",-1);
			}

			inerCircleGO.SendMessage ("changeR",newInerR);
		}
	}
	
	/// <summary>
	/// Mirror of onCompleteIner for an outer step. The outer value is sent first, and the inner
	/// wheel then always gets a changeR: either its current parsed value or a lower one. Each outer
	/// value from 84 down to 24 has a threshold. If the current inner value reaches it, the inner
	/// value is lowered and the wheel snapped to the matching index at (inerNum-1)*22.5°. Outer
	/// values 96 and 105 leave the inner value as it is.
	/// </summary>
	private void onCompleteOuter()
	{
		isSendOuter = true;
		if(isSendOuter)
		{
			
			isSendOuter = false;
			int newOuterR = getOuterR();
			string currInerRS = inerCircleGO.GetComponent<tk2dSprite>().CurrentSprite.name;
			// Parsed the same way as in onCompleteIner, with the same exceptions for a short name
			// or a non-numeric suffix.
			int currInerR = int.Parse(currInerRS.Substring(4,currInerRS.Length-4));
			for(int i=1;i<=outerR.Length;i++)
			{
				outerR[i-1].SetActive(false);
			}
			outerR[outerNum-1].SetActive(true);
			
			Exchange.isChangeGear = true;
			Messenger.Broadcast<bool> ("pause", true);
			outerCircleGO.SendMessage ("changeR", newOuterR);
			
			if(newOuterR>=96)
			{
				inerCircleGO.SendMessage ("changeR", currInerR);
			}
			else if(newOuterR == 84)
			{
				// Example: outer 84 with inner 40 meets the threshold of 36, so the inner value
				// becomes 32, inerNum 3, and the wheel turns to 45°.
				if(currInerR>=36)
				{
					inerCircleGO.SendMessage("changeR", 32);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 3;
					// The angle is positive because raising inerNum turns the inner wheel by
					// positive angles in inerRotation.
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 80)
			{
				if(currInerR>=40)
				{
					inerCircleGO.SendMessage("changeR", 36);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 4;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 75)
			{
				if(currInerR>=40)
				{
					inerCircleGO.SendMessage("changeR", 36);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 4;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 72)
			{
				if(currInerR>=45)
				{
					inerCircleGO.SendMessage("changeR", 40);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 5;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 64)
			{
				if(currInerR>=45)
				{
					inerCircleGO.SendMessage("changeR", 40);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 5;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 60)
			{
				if(currInerR>=48)
				{
					inerCircleGO.SendMessage("changeR", 45);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 6;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 56)
			{
				if(currInerR>=50)
				{
					inerCircleGO.SendMessage("changeR", 48);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 7;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 52)
			{
				if(currInerR>=52)
				{
					// Outer 52 with an inner value of 52 or more lowers the inner value to 50 at
					// index 8, which is 157.5°.
					inerCircleGO.SendMessage("changeR", 50);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 8;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 50)
			{
				if(currInerR>=56)
				{
					inerCircleGO.SendMessage("changeR", 52);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 9;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 48)
			{
				if(currInerR>=56)
				{
					inerCircleGO.SendMessage("changeR", 52);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 9;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 45)
			{
				if(currInerR>=56)
				{
					inerCircleGO.SendMessage("changeR", 52);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 9;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 40)
			{
				if(currInerR>=60)
				{
					inerCircleGO.SendMessage("changeR", 56);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 10;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 36)
			{
				if(currInerR>=64)
				{
					inerCircleGO.SendMessage("changeR", 60);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 11;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 32)
			{
				if(currInerR>=64)
				{
					inerCircleGO.SendMessage("changeR", 60);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 11;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 30)
			{
				if(currInerR>=64)
				{
					inerCircleGO.SendMessage("changeR", 60);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 11;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			else if(newOuterR == 24)
			{
				if(currInerR>=72)
				{
					// The smallest outer value, 24, lowers any inner value of 72 or more to 64 at
					// index 12, which is 247.5°.
					inerCircleGO.SendMessage("changeR", 64);
					inerCircle.transform.DOKill(true);
					inerCircleS.transform.DOKill(true);
					inerNum = 12;
					float nextInerRotation = (inerNum-1)*22.5f;
					inerCircle.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f).OnComplete(()=>{
						for(int i=1;i<=inerR.Length;i++)
						{
							inerR[i-1].SetActive(false);
						}
						inerR[inerNum-1].SetActive(true);
					});
					inerCircleS.transform.DORotate(new Vector3(0,0,nextInerRotation),0.3f);
				}
				else
				{
					inerCircleGO.SendMessage ("changeR", currInerR);
				}
			}
			
			
		}
		
	}

	/// <summary>
	/// Recolors the plain background panel on each "changeBgColor" broadcast.
	/// </summary>
	private void  onChangeBgColor(Color c)
	{
		panel_pureBG.GetComponent<tk2dSlicedSprite>().color=c;
	}

	/// <summary>
	/// Maps inerNum 1..16 to a value rising from 24 to 84. Any index outside that range returns 0,
	/// which in onCompleteIner falls into the &lt;=32 branch.
	/// </summary>
	private int getInerR()
	{
		int result = 0;
		string rs = "gear"; 
		if(inerNum == 1)
		{
			result = 24;
		}
		else if(inerNum == 2)
		{
			result = 30;
		}
		else if(inerNum == 3)
		{
			result = 32;
		}
		else if(inerNum == 4)
		{
			result = 36;
		}
		else if(inerNum == 5)
		{
			result = 40;
		}
		else if(inerNum == 6)
		{
			result = 45;
		}
		else if(inerNum == 7)
		{
			result = 48;
		}
		else if(inerNum == 8)
		{
			result = 50;
		}
		else if(inerNum == 9)
		{
			result = 52;
		}
		else if(inerNum == 10)
		{
			result = 56;
		}
		else if(inerNum == 11)
		{
			result = 60;
		}
		else if(inerNum == 12)
		{
			result = 64;
		}
		else if(inerNum == 13)
		{
			result = 72;
		}
		else if(inerNum == 14)
		{
			result = 75;
		}
		else if(inerNum == 15)
		{
			result = 80;
		}
		else if(inerNum == 16)
		{
			result = 84;
		}

		return result;
	}

	/// <summary>
	/// Maps outerNum 1..18 to the same first sixteen values as getInerR, followed by 96 and 105. An
	/// out-of-range index returns 0, which matches no branch in onCompleteOuter, so the inner wheel
	/// would then get no changeR.
	/// </summary>
	private int getOuterR()
	{
		int result = 0;
		if(outerNum == 1)
		{
			result = 24;
		}
		else if(outerNum == 2)
		{
			result = 30;
		}
		else if(outerNum == 3)
		{
			result = 32;
		}
		else if(outerNum == 4)
		{
			result = 36;
		}
		else if(outerNum == 5)
		{
			result = 40;
		}
		else if(outerNum == 6)
		{
			result = 45;
		}
		else if(outerNum == 7)
		{
			result = 48;
		}
		else if(outerNum == 8)
		{
			result = 50;
		}
		else if(outerNum == 9)
		{
			result = 52;
		}
		else if(outerNum == 10)
		{
			result = 56;
		}
		else if(outerNum == 11)
		{
			result = 60;
		}
		else if(outerNum == 12)
		{
			result = 64;
		}
		else if(outerNum == 13)
		{
			result = 72;
		}
		else if(outerNum == 14)
		{
			result = 75;
		}
		else if(outerNum == 15)
		{
			result = 80;
		}
		else if(outerNum == 16)
		{
			result = 84;
		}
		else if(outerNum == 17)
		{
			result = 96;
		}
		else if(outerNum == 18)
		{
			result = 105;
		}
		return result;
	}
}
