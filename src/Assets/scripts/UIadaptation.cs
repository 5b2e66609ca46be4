/*
 * Holds screen-fit helpers for a 640 by 960 design size, plus a singleton that staggers button
 * animation times. getXY and getOnly compare aspect ratios by cross-multiplying. getDotXY,
 * getDotScale and getTreasurePos turn design positions into screen positions.
 */
using UnityEngine;

public class ButtonAnimationSys{
	//动画系统
	public ButtonAnimationSys(){}
	private static ButtonAnimationSys ba=new ButtonAnimationSys();
	public static ButtonAnimationSys getInstance(){
		return ba;
	}
	//属性
	private float animationDistance=0.1f;
	public float AnimationDistance{
		get{
			return animationDistance;
		}
	}
	//方法
	public float getTime(float initTime=0,float currentNum=0){
		return initTime+(currentNum-1)*AnimationDistance;
	}
}
public class UIadaptation{
	public UIadaptation(){}
	/*************************************通用屏幕适配方法*****************************************/
	public static float adW=90;
	public static float waveW=134;
	public static Vector2 getXY(){
		float targetW=640;
		float targetH=960;
		
		float targetRatio = targetW * Screen.height;
		float ratio= targetH * Screen.width;
		float scaleX,scaleY;
		// A screen at least as wide as 2:3 keeps X at 1 and shrinks Y; e.g. 1080 × 1920 gives
		// 1,036,800 against 1,228,800, so the else branch sets scaleX to 0.84375.
		if(ratio>=targetRatio){
			scaleX=1;
			scaleY=targetRatio/ratio;
		}else{
			scaleY=1;
			scaleX=ratio/targetRatio;
		}
		return new Vector2(scaleX,scaleY);
	}
	
	/// <summary>
	/// Returns the smaller of getXY's two factors, so always at most 1; an equal aspect gives 1.
	/// </summary>
	public static float getOnly(){
		float targetW=640;
		float targetH=960;
		
		float targetRatio = targetW * Screen.height;
		float ratio= targetH * Screen.width;
		if(ratio>=targetRatio){
			return targetRatio/ratio;
		}else{
			return ratio/targetRatio;
		}
	}
	

	/*************************************点类真实坐标转换*****************************************/
	public static Vector2 getDotXY(){
		float W=640;
		float H=960;
		float ratio=(float)Screen.height/Screen.width;
		float targetRatio=H/W;
		float scaleX,scaleY;
		if(ratio>=targetRatio){
			scaleY=1;
			scaleX=(Screen.width)/(W*(Screen.height/H));
		}else{
			scaleX=1;
			scaleY=(Screen.height)/(H*(Screen.width/W));
		}
		return new Vector2(scaleX,scaleY);
	}
	/*************************************点类真实坐标转换*****************************************/
	public static Vector2 getTreasurePos(Vector3 v3){
		float W=6;
		float H=9;
		Vector3 vec=Vector2.zero;
		vec.x=-W/2*getDotXY().x+(v3.x+W/2)*getDotScale().x;
		vec.y=H/2*getXY().y-((H/2)-v3.y)*getDotScale().y;
		return vec;
	}
	/*************************************点类屏幕适配方法*****************************************/
	public static Vector2 getDotScale(){
		float W=640;
		float H=960;
		float ratio=(float)Screen.height/Screen.width;
		float targetRatio=H/W;
		float scaleX,scaleY;
		if(ratio>=targetRatio){
			scaleY=1;
			// Like getDotXY, but removes waveW scaled by getXY().x from the width, or adW from the
			// height, before taking the ratio.
			scaleX=(Screen.width-waveW*getXY().x)/(W*(Screen.height/H)-waveW*getXY().x);
		}else{
			scaleX=1;
			scaleY=(Screen.height-adW)/(H*(Screen.width/W)-adW);
		}
		return new Vector2(scaleX,scaleY);
	}
}
