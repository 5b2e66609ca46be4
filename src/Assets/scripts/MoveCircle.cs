/*
 * Drives an interactive gear whose sprite name, "gear" plus a tooth count, sets its geometry.
 * touchIn zooms the parent in; Update then lets a drag rotate the gear in whole-tooth steps or
 * lets a tap pick a dot. Any other tap, or Escape, calls touchOut, which zooms back out and
 * broadcasts the new rotation. init rebuilds a spiral of dot children for the current sprite and
 * broadcasts the radius, rotation and tooth count. Other objects reach this one only through
 * Messenger events and keyMonitor.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class MoveCircle : MonoBehaviour {

	public float ROut = 1f;//外R
	public float rIn = 0.5f;//内r
	public float deg;//旋转角(0~360)
	public float increaseDeg = 0.5f;//不同R的增加角度
	/// <summary>
	/// Dot children made by init. Each init destroys and rebuilds them, and the last one added
	/// becomes the current dot.
	/// </summary>
	public List<GameObject> dotArray;
	public GameObject dotInstantiate;
	private Color penColor = Color.white;
	private GameObject currentDot;
	/// <summary>
	/// True only from the end of touchIn's zoom until the next touchOut; while false, Update
	/// ignores clicks.
	/// </summary>
	private bool isCheck;
	private bool isRotation;
	/// <summary>
	/// savePos and saveScale are the parent's position and x scale from before the zoom, which
	/// touchOut restores. The x value is reused for both axes.
	/// </summary>
	private Vector3 savePos;
	private float saveScale;
	public GameObject mask;

	private Vector2 beforeV2;
	private Vector2 currentV2;
	/// <summary>
	/// Degrees per tooth, set on each press as 360 divided by the tooth count.
	/// </summary>
	private float averageDeg;
	/// <summary>
	/// Signed drag angle, in radians, that has not yet been turned into whole-tooth steps.
	/// </summary>
	private float rad = 0f;

	public GameObject huohua;
	public GameObject arrow1;
	public GameObject arrow2;

	/// <summary>
	/// Chooses what Escape does: when zoomed out, a message to the object tagged "Android"; when
	/// zoomed in, touchOut.
	/// </summary>
	private bool isTouchMe;

	void Start () {
		Messenger.AddListener<float,float,GameObject>("changeCircle", onChangeCircle);
		Messenger.AddListener<Color>("changePenColor", onChangePenColor);
		Messenger.AddListener<bool,float>("gearMove", onMove);
		Messenger.AddListener("touchIn", touchIn);
		// setCurrentGO makes this object the receiver of Escape forwarded by keyMonitor.
		AudioManagerScript.getInstance ().setListener ();
		setCurrentGO ();
	}

	void Update ()
	{
		// Keeps huohua upright in world space while the gear rotates.
		huohua.transform.eulerAngles = Vector3.zero;
		if (isCheck) {
			if (Input.GetMouseButtonDown (0)) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					GameObject go = hit.collider.gameObject;
					if(go.tag.Equals ("iner")) 
					{
						beforeV2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
						string name = GetComponent<tk2dSprite>().CurrentSprite.name;
						// The tooth count is parsed from the sprite name after its first four
						// characters, so "gear36" gives 36 and averageDeg 10. A name that doesn't
						// fit this form makes int.Parse throw.
						int num = int.Parse(name.Substring(4,name.Length - 4));
						averageDeg = 360f/num;
						isRotation = true;
					}
					else if(go.tag.Equals ("dot"))
					{
						AudioManagerScript.getInstance ().playButton ();
						// This object also listens for "changeCircle", so onChangeCircle
						// highlights the tapped dot before the view zooms out.
						Messenger.Broadcast("changeCircle",-1f,-1f,go);
						isCheck = false;
						touchOut ();
					}
					else 
					{
						isCheck = false;
						touchOut ();
					}//点击齿轮中心外面是不可以点击
				}
				else {
					isCheck = false;
					touchOut ();
				}
				
			}
			
			// Releasing the button discards any partial tooth angle, so the next drag starts from
			// zero.
			if(Input.GetMouseButtonUp(0))
			{
				isRotation = false;
				rad = 0;
			}
			if (isRotation) 
			{
				currentV2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if(!currentV2.Equals(beforeV2))
				{
					
					Vector2 o1 = beforeV2 - new Vector2(transform.position.x, transform.position.y);
					Vector2 o2 = currentV2 - new Vector2(transform.position.x, transform.position.y);
					// 通过余弦定理求cos(弧度值inner_角)
					float aRad = Vector2.Angle(o1,o2) * Mathf.Deg2Rad;
					Vector2 vO = new Vector2(transform.position.x, transform.position.y);
					// This is the z value of the 2D cross product of the two radius vectors from
					// the gear centre. A positive value means the pointer moved counterclockwise.
					float cross = (beforeV2.x - vO.x)*(currentV2.y - vO.y)-(beforeV2.y - vO.y)*(currentV2.x - vO.x);
					if (cross > 0) {
						rad += aRad;
						runStep (aRad);

					} else {
						rad -= aRad;
						runStep (-aRad);				
					}
				}
				// Updated every frame, so each frame measures only the new movement.
				beforeV2 = currentV2;
			}
		}
	}

	/// <summary>
	/// Turns the accumulated drag into whole-tooth rotations, doing nothing until |rad| reaches one
	/// tooth. For example, with averageDeg 10 and rad at 25 degrees, num is 2: rad drops by 20
	/// degrees to 5, the gear turns 20 degrees in two steps, and one click plays. The sign of Rad
	/// picks the direction.
	/// </summary>
	private void runStep(float Rad)
	{
		if(rad >= 0 && rad * Mathf.Rad2Deg < averageDeg)
			return;
		if(rad < 0 && rad * Mathf.Rad2Deg > -averageDeg)
			return;
		// The cast truncates toward zero, and Abs makes the count positive for either direction.
		int num =  Mathf.Abs((int)(rad*Mathf.Rad2Deg/averageDeg));
		if(num >= 1)
		{
			AudioManagerScript.getInstance ().playButton ();
			if(Rad > 0) {
				rad -= averageDeg*(Mathf.Deg2Rad)*num;
				
			}else {
				rad += averageDeg*(Mathf.Deg2Rad)*num;
			}
			for(int i = 1;i <= num;i++ ) {
				if(Rad > 0) {
					transform.localEulerAngles = new Vector3(0,0,transform.localEulerAngles.z + averageDeg);
				} else {
					transform.localEulerAngles = new Vector3(0,0,transform.localEulerAngles.z - averageDeg);
				}
			}
		}
		else 
		{
			return ;
		}
	}

	private void setCurrentGO ()
	{
		keyMonitor.getInstance ().CurrentReceiver = gameObject;
	}
	
	private void onKeyCode (KeyCode kc)
	{
		if (kc == KeyCode.Escape) {
			// Escape comes here through keyMonitor.receiverKeyCode by SendMessage.
			if(!isTouchMe)
			{
				//推广页面按键
				GameObject.FindGameObjectWithTag("Android").SendMessage ("UTAshowExitAD",string.Empty);

			}
			else 
			{
				isCheck = false;
				touchOut ();
			}
		}
	}


	/// <summary>
	/// Called from changeR after the slide-out tween.
	/// </summary>
	private void init() {
		if (dotArray.Count > 0) {
			for (int i = 0; i <= dotArray.Count - 1; i++) {
				Destroy(dotArray[i]);
			}
			dotArray.Clear ();
		}
		GameObject cu = null;
		float r = 0;
		// A name matching none of the cases leaves chiNum, r and chiDeg at 0. The loop then breaks
		// at once, no dot is made, and cu stays null.
		string name = GetComponent<tk2dSprite>().CurrentSprite.name;//齿轮齿数 
		float chiNum = 0;
		float chiDeg = 0;

		// Both branches give the same r. chiDeg stays 0 when Exchange.CT is Ring.
		if (name.Equals ("gear24")) {
			chiNum = 24;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.09f;
			else 
			{
				r = 0.5f + 0.09f;
				chiDeg = 7.23f;
			}
		}
		if (name.Equals ("gear30")) {
			chiNum = 30;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.19f;
			else 
			{
				r = 0.5f + 0.19f;
				chiDeg = 6;
			}
		}
		else if (name.Equals ("gear32")) {
			chiNum = 32;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.23f;
			else 
			{
				r = 0.5f + 0.23f;
				chiDeg = 5.18f;
			}
		}
		else if (name.Equals ("gear36")) {
			chiNum = 36;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.31f;
			else 
			{
				r = 0.5f + 0.31f;
				chiDeg = 4.22f;
			}
		}
		else if (name.Equals ("gear40")) {
			chiNum = 40;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.40f;
			else 
			{
				r = 0.5f + 0.40f;
				chiDeg = 3.78f;
			}
		}
		else if (name.Equals ("gear45")) {
			chiNum = 45;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.48f;
			else 
			{
				r = 0.5f + 0.48f;
				chiDeg = 7.55f;
			}
		}
		else if (name.Equals ("gear48")) {
			chiNum = 48;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.54f;
			else 
			{
				r = 0.5f + 0.54f;
				chiDeg = 3.46f;
			}
		}
		else if (name.Equals ("gear50")) {
			chiNum = 50;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.57f;
			else 
			{
				r = 0.5f + 0.57f;
				chiDeg = 3.6f;
			}
		}
		else if(name.Equals("gear52"))
		{
			chiNum = 52;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.62f;
			else 
			{
				r = 0.5f + 0.62f;
				chiDeg = 3.19f;
			}
		}
		else if (name.Equals ("gear56")) {
			chiNum = 56;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.7f;
			else 
			{
				r = 0.5f + 0.7f;
				chiDeg = 2.67f;
			}
		}
		else if (name.Equals ("gear60")) {
			chiNum = 60;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.78f;
			else 
			{
				r = 0.5f + 0.78f;
				chiDeg = 2.52f;
			}
		}
		else if (name.Equals ("gear63")) {
			chiNum = 63;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.83f;
			else 
			{
				r = 0.5f + 0.83f;
				chiDeg = 5.33f;
			}
		}
		else if (name.Equals ("gear64")) {
			chiNum = 64;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 0.85f;
			else 
			{
				r = 0.5f + 0.85f;
				chiDeg = 2.33f;
			}
		}
		else if (name.Equals ("gear72")) {
			chiNum = 72;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 1.0f;
			else 
			{
				r = 0.5f + 1.0f;
				chiDeg = 2.15f;
			}
		}
		else if (name.Equals ("gear75")) {
			chiNum = 75;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 1.06f;
			else 
			{
				r = 0.5f + 1.06f;
				chiDeg = 4.5f;
			}
		}
		else if (name.Equals ("gear80")) {
			chiNum = 80;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 1.17f;
			else 
			{
				r = 0.5f + 1.17f;
				chiDeg = 2f;
			}
		}
		else if (name.Equals ("gear84")) {
			chiNum = 84;
			if(Exchange.CT == CircleTpye.Ring)
				r = 0.5f + 1.24f;
			else 
			{
				r = 0.5f + 1.24f;
				chiDeg = 1.84f;
			}
		}
		// This local hides the field of the same name. Here it is the polar angle of the next dot.
		float averageDeg = 0;
		float toR = 0;
		int count = 0;
		// Lays dots on a spiral: each pass adds 0.07 to the radius and 45 degrees to the angle,
		// stopping at r - 0.5 (56 or more teeth) or at r - 0.3. For gear36, r is 0.81 and the
		// limit is 0.51, so radii 0.07 through 0.49 are tried (seven candidates) and 0.56 breaks.
		for (;;) {
			count++;
			toR += 0.07f;
			if(chiNum >= 56)
			{
				if(toR >= r - 0.5f)
					break;
			}
			else 
			{
				if(toR >= r - 0.3f)
					break;
			}
			
			averageDeg += 45;
			float x = toR * Mathf.Cos(averageDeg * Mathf.Deg2Rad);
			float y = toR * Mathf.Sin (averageDeg * Mathf.Deg2Rad);
			Vector2 v = new Vector3 (x,y,0);
			if(dotArray.Count >= 1)
			{
				// A candidate within 0.15 of the last dot added, not the last one tried, is
				// skipped. This thins the tightly packed inner turns; the first candidate is
				// always added.
				if(Vector3.Distance(v,dotArray[dotArray.Count - 1].transform.localPosition) <= 0.15f)
					continue;
			}
			cu = (GameObject)Instantiate(dotInstantiate);
			dotArray.Add(cu);
			cu.transform.parent = transform;
			cu.transform.localPosition = v;
			// Dot colliders stay off until touchIn enables them, so a dot can be picked only while
			// zoomed in.
			cu.GetComponent<BoxCollider>().enabled = false;	
		}
		currentDot = cu;
		// The "changeCircle" broadcast also reaches this object's onChangeCircle, which highlights
		// cu.
		Messenger.Broadcast ("changeRotation",chiDeg);
		Messenger.Broadcast("changeCircle",-1f,r,cu);
		Messenger.Broadcast ("changeGearNum",chiNum,-1f);
	}

	/// <summary>
	/// Runs on the "touchIn" message. It pauses, locks input, and picks a zoom scale and arrow
	/// positions by tooth count. Counts not listed here, such as 63, keep scale 1 and leave the
	/// arrows where they were.
	/// </summary>
	private void touchIn ()
	{
		isTouchMe = true;
		AudioManagerScript.getInstance ().playButton ();
		mask.SetActive (true);
		arrow1.transform.eulerAngles = Vector3.zero;
		arrow2.transform.eulerAngles = Vector3.zero;
		Messenger.Broadcast ("pause",true);
		LockScreen.getInstance ().lockAll ();
		string name = GetComponent<tk2dSprite>().CurrentSprite.name;//齿轮齿数 
		int num = int.Parse(name.Substring(4,name.Length - 4));
		// The scale falls as the gear grows, from 2 for 24 to 32 teeth down to 1.4 for 80 and 84.
		float scale = 1f; 
		if(num == 24)
		{
			scale = 2f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-1.8f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-1.8f,0);
		}
		else if(num == 30)
		{
			scale = 2f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-1.9f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-1.9f,0);
		}
		else if(num == 32)
		{
			scale = 2f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.0f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.0f,0);
		}
		else if(num == 36)
		{
			scale = 1.9f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.0f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.0f,0);
		}
		else if(num == 40)
		{
			scale = 1.9f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.1f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.1f,0);
		}
		else if(num == 45)
		{
			scale = 1.8f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.1f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.1f,0);
		}
		else if(num == 48)
		{
			scale = 1.8f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.0f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.0f,0);
		}
		else if(num == 50)
		{
			scale = 1.7f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.0f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.0f,0);
		}
		else if(num == 52)
		{
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.1f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.1f,0);
			scale = 1.6f;
		}
		else if(num == 56)
		{
			scale = 1.6f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.1f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.1f,0);
		}
		else if(num == 60)
		{
			scale = 1.6f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.2f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.2f,0);
		}
		else if(num == 64)
		{
			scale = 1.6f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.4f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.4f,0);
		}
		else if(num == 72)
		{
			scale = 1.5f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.5f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.5f,0);
		}
		else if(num == 75)
		{
			scale = 1.5f;
			arrow1.transform.localPosition = new Vector3(-1.44f,-2.7f,0);
			arrow2.transform.localPosition = new Vector3(1.36f,-2.7f,0);
		}
		else if(num == 80)
		{
			scale = 1.4f;
			arrow1.transform.localPosition = new Vector3(-1.6f,-2.7f,0);
			arrow2.transform.localPosition = new Vector3(1.5f,-2.7f,0);
		}
		else if(num == 84)
		{
			scale = 1.4f;
			arrow1.transform.localPosition = new Vector3(-1.6f,-2.9f,0);
			arrow2.transform.localPosition = new Vector3(1.6f,-2.9f,0);
		}
		for (int i = 0; i <= dotArray.Count - 1; i++) {
			dotArray[i].GetComponent<BoxCollider>().enabled = true;	
		}
		// Saved before the tweens start, so touchOut can return exactly here.
		savePos = transform.parent.localPosition;
		saveScale = transform.parent.localScale.x;
		transform.parent.DOScale (new Vector3(scale, scale, 1),0.3f).SetEase (Ease.OutCirc);
		// Moving the parent to minus the gear's scaled local offset puts the gear centre at the
		// parent's origin, for an unrotated parent. For example, a local position of (0.5, -0.3)
		// at scale 2 moves the parent to (-1, 0.6).
		transform.parent.DOLocalMove (new Vector3(-transform.localPosition.x * scale, -transform.localPosition.y * scale, 1), 0.3f).OnComplete (delegate {
			// Input is handled only after the 0.3 s zoom ends, so taps made during it are ignored.
			isCheck = true;
			LockScreen.getInstance().unlockAll ();
			arrow1.SetActive(true);
			arrow2.SetActive(true);
		}).SetEase (Ease.OutCirc);
	}

	/// <summary>
	/// Reverses touchIn. Input stays locked through the 0.3 s zoom-out, and pause is cleared only
	/// when it ends.
	/// </summary>
	private void touchOut()
	{
		isTouchMe = false;
		Messenger.Broadcast ("touchOut");
		mask.SetActive (false);
		arrow1.SetActive(false);
		arrow2.SetActive(false);
		LockScreen.getInstance().lockAll ();
		for (int i = 0; i <= dotArray.Count - 1; i++) {
			dotArray[i].GetComponent<BoxCollider>().enabled = false;	
		}
		// Here "changeRotation" carries the gear's current z angle, whereas init sends chiDeg on
		// the same event.
		Messenger.Broadcast ("changeRotation",transform.localEulerAngles.z);
		Messenger.Broadcast ("changeNewVectorLine");
		transform.parent.DOScale (new Vector3(saveScale, saveScale, 1),0.3f).SetEase (Ease.OutCirc);
		transform.parent.DOLocalMove (savePos, 0.3f).OnComplete (delegate {
			LockScreen.getInstance().unlockAll ();
			Messenger.Broadcast ("pause",false);
		}).SetEase (Ease.OutCirc);
		
	}

	/// <summary>
	/// Slides the gear off to x = -6.4 or 6.4 over 0.2 s, then rebuilds it with init. With n == -1
	/// the sprite is kept. Otherwise it becomes "gear" + n and its mesh collider is refreshed
	/// first.
	/// </summary>
	private void changeR(int n)
	{
		if (n == -1) {
			transform.DOLocalMoveX (-6.4f, 0.2f).OnComplete (delegate {
				init ();
			});
		} else {
			transform.DOLocalMoveX (6.4f,0.2f).OnComplete (delegate {
				GetComponent<tk2dSprite>().SetSprite ("gear" + n);
				GetComponent<tk2dSprite>().refleshMeshCollider ();
				init ();
			});
		}
	}
	
	/// <summary>
	/// Only go is used here. Every dot's "color" child gets alpha 0, the chosen one takes penColor,
	/// and huohua moves onto it. A null go changes nothing.
	/// </summary>
	private void onChangeCircle(float R,float r , GameObject go)
	{
		if (go != null) {
			for (int i =0; i<=dotArray.Count - 1; i++) {
				dotArray [i].transform.FindChild("color").GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0);
			}
			go.transform.FindChild("color").GetComponent<tk2dSprite>().color = penColor;
			currentDot = go;
			huohua.transform.localPosition = currentDot.transform.localPosition;
		}
	}

	private void onChangePenColor (Color c)
	{
		penColor = c;
		// Needs currentDot to be set, either by init or by a dot being picked.
		currentDot.transform.FindChild ("color").GetComponent<tk2dSprite>().color = penColor;
	}

	private void onMove (bool isMove ,float d)
	{
		if (isMove) {
			huohua.GetComponent<MeshRenderer>().enabled = true;
		} else {
			huohua.GetComponent<MeshRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Jumps to x = 6.4 and slides back to the saved x over 0.5 s, then messages the object tagged
	/// "Android".
	/// </summary>
	private void inCome ()
	{
		float saveX = transform.localPosition.x;
		transform.localPosition = new Vector3 (6.4f, transform.localPosition.y,transform.localPosition.z);
		transform.DOLocalMoveX (saveX,0.5f).OnComplete (delegate {
			GameObject.FindGameObjectWithTag ("Android").SendMessage ("UTAshowTableScreen",string.Empty);

		});
	}
}
