/*
 * Draws a spirograph-style curve by rolling a small gear (targetR) around a fixed circle and
 * recording the path of a pen dot that moves with it. Pointer drags that start on an "iner" or
 * "dot" collider, or device tilt, become an angle, and runStep turns that angle into fixed-size
 * rotation steps. Each step moves and spins the gear, then stores the dot's world position in a
 * Vectrosity line. Messenger events change gear sizes, tooth counts, pen colour and pause state,
 * start new lines, or erase everything. Drawing only begins after calc has run init and set isRun.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Vectrosity;

public class Painter : MonoBehaviour
{
	public GameObject panel_line;
	public Vector2 touchPreEnd=Vector2.zero;
	public Vector2 scale=new Vector2();
	//画笔颜色
	private Color colorPen = Color.white;
	public decimal degM;
	public float deg;
	//小齿轮
	public GameObject targetR;
	//静止的齿轮
	public GameObject staticR;
	public float rIn = 0.5f;
	public float ROut = 1f;
	public int colorNum;
	public Texture2D baseTX;
	public GameObject bg;
	public Rect r;
	public Vector4 v4;
	public GameObject p1;
	public GameObject p2;
	public GameObject p3;
	public GameObject p4;
	public Vector2 touchStart;
	public Vector2 touchEnd;
	public Vector2 touchPoint;
	private bool isPause=false;
	public static int[,] all;
	private Color[] pixels;
	public GameObject dot;
	/// <summary>
	/// Kept in decimal so that repeated 0.2 steps add up exactly and the angle lands exactly on 360
	/// instead of drifting as a float sum would.
	/// </summary>
	public decimal increaseDegM=0.2m;//当前的度数变化值
	public decimal increaseDegMABS=0.2m;//固定的度数变化值
	public float increaseDeg=0.2f;
	private Vector2 dotV2=Vector2.zero;
	private bool isRun=false;
	private bool isCheck=false;
	private bool isAcceleration=false;
	public float stepRotation;
	public decimal stepRotationM;
	public decimal stepRotationIncreaseMABS;
	public decimal stepRotationIncreaseM; 
	public decimal stepRotationRatioM; 
	public float gearInerNum;
	public float gearOuterNum;
	public Material lineMaterial;
	private Vector3[] pathPoints;
	/// <summary>
	/// Capacity of each point buffer; when it fills, a new VectorLine is started so the curve can
	/// grow without limit.
	/// </summary>
	public int maxPoints = 500;
	private Vector2 vInputLast=Vector2.zero;
	public float thick=15;
	public VectorLine pathLine;
	public int pathIndex = 0;
	volatile private bool isMove=false;
	public List<VectorLine> VectorLineList=new List<VectorLine>();
	/// <summary>
	/// Suffix for the next line's GameObject name ("vector1", "vector2", ...).
	/// </summary>
	private int lineCount=1;
	private GameObject touchDot;
	private GameObject touchIner;
	public int sortingOrderVectorLine=1;
	/// <summary>
	/// Countdown of gear-count events received while Exchange.isChangeGear is set; onMoveOut runs
	/// on every second one.
	/// </summary>
	private int gearMoveOutDone = 2;

	// Use this for initialization
	void Start ()
	{
		Messenger.AddListener<bool>("pause",onPause);
		Messenger.AddListener("changeNewVectorLine",onChangeNewVectorLine);
		Messenger.AddListener<Color>("changePenColor",onChangePenColor);
		Messenger.AddListener<float,float>("changeGearNum",onChangeGearNum);
		Messenger.AddListener<float>("changeRotation",onChangeRotation);
		Messenger.AddListener<float,float,GameObject>("changeCircle",onChangeCircle);
		Messenger.AddListener("easer",onEaser);
		VectorLine.SetCamera(Camera.main, true);
		VectorLine.SetVectorCamDepth(1);
		pathPoints = new Vector3[maxPoints];
		// Create the Vector3 array and VectorLine for the line
		pathLine = new VectorLine("DrawnLine", pathPoints, lineMaterial, thick, LineType.Continuous,Joins.Fill);
		pathLine.sortingOrder = sortingOrderVectorLine;
		pathLine.smoothColor=true;
		pathLine.SetColor(colorPen);
		VectorLineList.Add(pathLine);
		pathLine.vectorObject.transform.parent=panel_line.transform;
		pathLine.vectorObject.name="vector"+lineCount;
		lineCount++;
	}
	
	/// <summary>
	/// Invoked by name through SendMessage("calc"); it places the gears and then turns on input
	/// handling in Update.
	/// </summary>
	private void calc ()
	{
		init ();
		isRun = true;
	}
	
	void Update ()
	{
		if (isRun&&!isPause) {
			if (Input.GetMouseButtonDown (0)) {
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				if (Physics.Raycast (ray, out hit)) {
					GameObject go=hit.collider.gameObject;
					// A press on the inner gear is remembered so that a release without any drag
					// can be reported as a tap ("touchIn"); drag input is ignored while tilt
					// control is on.
					if(go.tag.Equals("iner")&&!isAcceleration){
						isMove=false;
						touchIner=go;
						vInputLast=Camera.main.ScreenToWorldPoint(Input.mousePosition);
						isCheck = true;
					}else if(go.tag.Equals("dot")){
						touchDot=go;
						if(!isAcceleration){
							vInputLast=Camera.main.ScreenToWorldPoint(Input.mousePosition);
							isCheck = true;
						}
					}
				}
			}

			// On release, dragging stops and "gearMove" false always tells listeners that the gear
			// has stopped; "touchIn" is sent only when the inner gear was pressed and the pointer
			// never moved.
			if (Input.GetMouseButtonUp (0)) {
				isCheck = false;
				if(touchIner!=null){
					if(!isMove){
						Messenger.Broadcast("touchIn");
					}else{
						isMove=false;
					}
					touchIner=null;
				}else{
					isMove=false;
					touchIner=null;
				}
				Messenger.Broadcast("gearMove",false,0.0f);
			}
			if(isCheck){
				Vector2 vInput=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// An unchanged pointer position means no motion this frame, so the stop event is
				// sent and the rest of Update is skipped.
				if(vInput.Equals(vInputLast)){
					Messenger.Broadcast("gearMove",false,0.0f);
					return;
				}
				isMove=true;
				Vector2 vec2Move = vInput - vInputLast;
				Vector2 vec1 = vInput - new Vector2 (this.transform.position.x, this.transform.position.y);
				Vector2 vec2 = vInputLast - new Vector2 (this.transform.position.x, this.transform.position.y);
				// Vector2.Angle is unsigned (0 to 180 degrees), so it gives only the size of the
				// swept angle about this object's position; the direction comes from the cross
				// product below.
				float aRad = Vector2.Angle (vec1, vec2) * Mathf.Deg2Rad;
				Vector2 vec3 = new Vector2 (targetR.transform.localPosition.x, targetR.transform.localPosition.y);
				vInputLast = vInput;
				// Sign of the 2D cross product of (origin − move) and (gear position − move); a
				// positive value rolls forward, anything else rolls backward.
				float cross = (0.0f - vec2Move.x) * (vec3.y - vec2Move.y) - (0.0f - vec2Move.y) * (vec3.x - vec2Move.x);
				if (cross > 0) {
					runStep (aRad);
				} else {
					runStep (-aRad);
				}
			}
			if (isAcceleration) {
				if (Input.acceleration.x != 0 || Input.acceleration.y != 0) {
					// Tilt is scaled by 5 and compared with the gear's world position; the
					// resulting angle is divided by 10 so that tilting rolls the gear more slowly
					// than dragging.
					Vector2 vInput = new Vector2 (Input.acceleration.x * 5, Input.acceleration.y * 5);
					Vector2 vec2 = new Vector2 (targetR.transform.position.x, targetR.transform.position.y);
					float aRad = Vector2.Angle (vInput, vec2) * Mathf.Deg2Rad;
					float cross = (0.0f - vInput.x) * (vec2.y - vInput.y) - (0.0f - vInput.y) * (vec2.x - vInput.x);
					if (cross > 0) {
						runStep (aRad/10);
					} else {
						runStep (-aRad/10);
					}
				}
			}
		}
	}

	void onPause(bool b){
		isPause=b;
	}

	/// <summary>
	/// Angles below one step of increaseDeg are dropped. Example: increaseDeg 0.2 and a 1.1° drag
	/// gives step = (int)(1.1/0.2) = 5, so the gear advances 5 × 0.2° = 1.0° and the leftover 0.1°
	/// is lost.
	/// </summary>
	private void runStep (float Rad)
	{
		if(Rad>=0 && Rad*Mathf.Rad2Deg<increaseDeg){
			return;
		}
		if(Rad<0 && Rad*Mathf.Rad2Deg>-increaseDeg){
			return;
		}
		int step=Mathf.Abs((int)(Rad*Mathf.Rad2Deg/increaseDeg));
		if(step>=1){
			// The draw window starts two points back from the current end, so that only the newly
			// added tail is redrawn and it joins the points already drawn.
			int pathBeginIndex = pathIndex - 2;
			Messenger.Broadcast("gearMove",true,Rad);
			for(int i=1;i<=step;i++){
				if(Rad>0){
					increaseDegM=increaseDegMABS;
					stepRotationIncreaseM=stepRotationIncreaseMABS;
				}else {
					increaseDegM=-increaseDegMABS;
					stepRotationIncreaseM=-stepRotationIncreaseMABS;
				}
				degM+=increaseDegM;
				// Keeps the orbit angle roughly within ±360 so it does not grow without bound; for
				// example 360.2 becomes 0.2.
				if(degM>360){
					degM-=360;
				}else if(degM<-360){
					degM+=360;
				}
				deg=(float)degM;
				// Ring mode runs the gear inside the fixed circle at centre distance ROut−rIn and
				// spins it against the orbit direction. The other mode runs it outside at ROut+rIn
				// and spins it with the orbit. Example: tooth counts 96 and 24 give a ring ratio
				// of 3, so each +0.2° of orbit turns the gear −0.6°.
				if(Exchange.CT==CircleTpye.Ring){
					float x = (ROut - rIn) * Mathf.Cos (deg * Mathf.Deg2Rad);
					float y = (ROut - rIn) * Mathf.Sin (deg * Mathf.Deg2Rad);
					targetR.transform.localPosition = new Vector3 (x, y, 1);
					stepRotationM += -stepRotationRatioM* increaseDegM;
					// Truncating modulo 360 keeps the sign: 370 becomes 10 and −370 becomes −10.
					stepRotationM = stepRotationM - (int)(stepRotationM / 360) * 360;
					stepRotation=(float)stepRotationM;
				}else{
					float x = (ROut + rIn) * Mathf.Cos (deg * Mathf.Deg2Rad);
					float y = (ROut + rIn) * Mathf.Sin (deg * Mathf.Deg2Rad);
					targetR.transform.localPosition = new Vector3 (x,y,1);
					stepRotationM +=stepRotationRatioM * increaseDegM;
					stepRotationM = stepRotationM - (int)(stepRotationM / 360) * 360;
					stepRotation=(float)stepRotationM;
				}
				targetR.transform.localEulerAngles=new Vector3(0,0,stepRotation);
				dotV2.x=dot.transform.position.x;
				dotV2.y=dot.transform.position.y;
				// Only the first sub-step, every 40th sub-step and the last sub-step are recorded,
				// so a large drag adds only a few points to the buffer.
				if (i%40==0||i==step||i==1) {
					pathPoints[pathIndex] = dot.transform.position;
					pathIndex++;
					// When the buffer is full, the finished line is drawn one last time, and a
					// fresh line starts with the current dot position as its first point so the
					// curve stays continuous.
					if(pathIndex == maxPoints) {
						pathLine.minDrawIndex=pathBeginIndex;
						pathLine.maxDrawIndex=pathIndex-1;
						pathLine.Draw();
						pathBeginIndex=0;
						pathIndex = 0;
						// We need a new array so we create one here
						pathPoints = new Vector3[maxPoints];
						pathPoints[0] = dot.transform.position;
						pathIndex++;
						// Create a new line as well
						pathLine = new VectorLine("DrawnLine", pathPoints, lineMaterial, thick, LineType.Continuous,Joins.Fill);
						pathLine.SetColor(colorPen);
						pathLine.sortingOrder = sortingOrderVectorLine;
						VectorLineList.Add(pathLine);
						pathLine.vectorObject.transform.parent=panel_line.transform;
						pathLine.vectorObject.name="vector"+lineCount;
						lineCount++;
					}else{
						// We only want to display the part of the line that has been drawn,
						// up to the current point
						pathLine.maxDrawIndex = pathIndex-1;
					}
				}
			}
			pathLine.minDrawIndex=pathBeginIndex;
			pathLine.Draw();
		}else {
			return;
		}
	}

	/// <summary>
	/// Places the gear at angle 0 on the +x axis at its rolling distance and works out the spin
	/// ratio from the tooth counts. Ring mode resets the spin to 0; the other mode keeps
	/// stepRotationM, which onChangeRotation may have set.
	/// </summary>
	private void init(){
		increaseDegMABS = (decimal)increaseDeg;
		if(Exchange.CT==CircleTpye.Ring){
			stepRotationRatioM=(decimal)((gearOuterNum-gearInerNum)/gearInerNum);
			float x = (ROut - rIn);
			float y = 0;
			targetR.transform.localPosition = new Vector3 (x, y, 1);
			stepRotationM=0;
			degM=0;
			targetR.transform.localEulerAngles=new Vector3(0,0,0);
		}else{
			stepRotationRatioM=(decimal)((gearOuterNum+gearInerNum)/gearInerNum);
			float x = (ROut + rIn);
			float y = 0;
			degM=0;
			targetR.transform.localPosition = new Vector3 (x, y, 1);
			targetR.transform.localEulerAngles=new Vector3(0,0,(float)stepRotationM);
		}
	}

	/// <summary>
	/// Does the same setup as init, but animates the gear into place: its y is snapped to 0, it
	/// slides in x over 0.2s, the fixed gear slides to x = 0 over 0.21s, and when that finishes
	/// "pause" false is broadcast to resume input.
	/// </summary>
	void onMoveOut(){
		increaseDegMABS = (decimal)increaseDeg;
		if(Exchange.CT==CircleTpye.Ring){
			stepRotationRatioM=(decimal)((gearOuterNum-gearInerNum)/gearInerNum);
			float xF = (ROut - rIn);
			float yF = 0;
			stepRotationM=0;
			degM=0;
			targetR.transform.localEulerAngles=new Vector3(0,0,0);
			targetR.transform.localPosition=new Vector3(targetR.transform.localPosition.x,0,1);
			targetR.transform.DOLocalMoveX(xF,0.2f).SetEase(Ease.OutQuad);
			staticR.transform.DOLocalMoveX(0,0.21f).SetEase(Ease.OutQuad).OnComplete(()=>{Messenger.Broadcast("pause",false);});
		}else{
			stepRotationRatioM=(decimal)((gearOuterNum+gearInerNum)/gearInerNum);
			float xF = (ROut + rIn);
			float yF = 0;
			degM=0;
			targetR.transform.localEulerAngles=new Vector3(0,0,(float)stepRotationM);
			targetR.transform.localPosition=new Vector3(targetR.transform.localPosition.x,0,1);
			targetR.transform.DOLocalMoveX(xF,0.2f).SetEase(Ease.OutQuad);
			staticR.transform.DOLocalMoveX(0,0.21f).SetEase(Ease.OutQuad).OnComplete(()=>{Messenger.Broadcast("pause",false);});
		}
	}

	/// <summary>
	/// Moves the gear one increaseDeg step inside the ring. It then turns the dot position, taken
	/// relative to r's corner, into a pixel: the offset is multiplied by 100, divided by scale and
	/// rounded, and that pixel of baseTX is painted black and uploaded.
	/// </summary>
	private void run ()
	{
		deg += increaseDeg;
		float x = (ROut - rIn) * Mathf.Cos (deg * Mathf.Deg2Rad);
		float y = (ROut - rIn) * Mathf.Sin (deg * Mathf.Deg2Rad);
		targetR.transform.position = new Vector3 (x, y, 0);
		float vTargetRotation = -increaseDeg * (ROut / rIn - 1);
		targetR.transform.eulerAngles += new Vector3 (0, 0, vTargetRotation);
		dotV2.x=dot.transform.position.x;
		dotV2.y=dot.transform.position.y;
		touchStart = dotV2 - new Vector2(r.x,r.y);
		touchStart *=100;
		touchStart.y=Mathf.RoundToInt(touchStart.y/scale.y);
		touchStart.x=Mathf.RoundToInt(touchStart.x/scale.x);
		baseTX.SetPixel((int)touchStart.x,(int)touchStart.y,Color.black);
		baseTX.Apply();
	}

	/// <summary>
	/// A value of 0 or less leaves that radius unchanged. A new dot object starts a new line if the
	/// current one has points, so the old curve is kept. When both radii are negative, the method
	/// returns without re-placing the gear.
	/// </summary>
	void onChangeCircle(float R,float r,GameObject go){
		if(R>0){
			ROut=R;
		}
		if(r>0){
			rIn=r;
		}
		if(go!=null){
			dot=go;
			if(pathIndex>0){
				// Reset the pathIndex so that we start creating a new VectorLine
				pathIndex = 0;
				// A new points array is needed
				pathPoints = new Vector3[maxPoints];
				// Create a new line with the new array
				pathLine = new VectorLine("DrawnLine", pathPoints, lineMaterial, thick, LineType.Continuous,Joins.Fill);
				VectorLineList.Add(pathLine);
				pathLine.sortingOrder = sortingOrderVectorLine;
				pathLine.SetColor(colorPen);
				pathLine.vectorObject.transform.parent=panel_line.transform;
				pathLine.vectorObject.name="vector"+lineCount;
				lineCount++;
			}
		}
		if(R<0&&r<0){
			return;
		}
		// init runs only once both sizes and both tooth counts are known, and not while
		// Exchange.isChangeGear is set.
		if(ROut>0&&rIn>0&&gearInerNum>0&&gearOuterNum>0&&!Exchange.isChangeGear){
			init();
		}
	}

	void onChangeGearNum(float r,float R){
		if(r>0){
			gearInerNum=r;
		}
		if(R>0){
			gearOuterNum=R;
		}
		if(gearInerNum>0&&gearOuterNum>0&&ROut>0&&rIn>0){
			if(!Exchange.isChangeGear){
				init();
			}else {
				// While gears are being changed, only every second valid event triggers the
				// animated move, and the counter is then reset to 2.
				gearMoveOutDone--;
				if(gearMoveOutDone == 0){
					gearMoveOutDone = 2;
					onMoveOut();
				}
			}
		}
	}

	void onChangePenColor(Color c){
		colorPen = c;
		// Only points from pathIndex onwards take the new colour; the part already drawn keeps its
		// old colour.
		pathLine.SetColor(colorPen,pathIndex,maxPoints);
	}
		
	void onChangeRotation(float r){
		stepRotationM=(decimal)r;
	}

	void onChangeNewVectorLine(){
		// Nothing happens when the current line is still empty, so repeated requests do not pile
		// up blank lines.
		if(pathIndex>0){
			// Reset the pathIndex so that we start creating a new VectorLine
			pathIndex = 0;
			// A new points array is needed
			pathPoints = new Vector3[maxPoints];
			// Create a new line with the new array
			pathLine = new VectorLine("DrawnLine", pathPoints, lineMaterial, thick, LineType.Continuous,Joins.Fill);
			VectorLineList.Add(pathLine);
			pathLine.SetColor(colorPen);
			pathLine.sortingOrder = sortingOrderVectorLine;
			pathLine.vectorObject.transform.parent=panel_line.transform;
			pathLine.vectorObject.name="vector"+lineCount;
			lineCount++;
		}
	}

	/// <summary>
	/// Destroys every line made so far and sets up one empty line again, named vector1, with
	/// lineCount back to 2 and pathIndex back to 0.
	/// </summary>
	void onEaser(){
		for(int i=1;i<=VectorLineList.Count;i++){
			pathLine=VectorLineList[i-1];
			VectorLine.Destroy(ref pathLine);
		}
		VectorLineList.Clear();
		pathPoints = new Vector3[maxPoints];
		lineCount =1;
		pathLine = new VectorLine("DrawnLine", pathPoints, lineMaterial, thick, LineType.Continuous,Joins.Fill);
		pathLine.SetColor(colorPen);
		pathLine.sortingOrder = sortingOrderVectorLine;
		VectorLineList.Add(pathLine);
		pathLine.vectorObject.transform.parent=panel_line.transform;
		pathLine.vectorObject.name="vector"+lineCount;
		lineCount =2;
		pathIndex = 0;
	}
}
