/*
 * Sets up the fixed gear of the gear screen. changeR slides it off to x -6.4, optionally swaps its
 * sprite to gear n, then calls init. init reads the sprite name to choose ring or round type, the
 * number R and radius r. It stores the type in Exchange.CT and broadcasts r and R through
 * Messenger. inCome slides the gear in from x -6.4 to its placed x.
 */
using UnityEngine;
using DG.Tweening;

public class StaticCircle: MonoBehaviour {
	/*******************************************************************/
	/*******************************************************************/
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/*********内部方法*********/
	void init(){
		string spriteName=GetComponent<tk2dSprite>().CurrentSprite.name;
		/********齿轮*********/
		MeshCollider box=this.GetComponent<MeshCollider>();
		if(box!=null){
			Destroy(box);
		}
		// If the sprite name matches no case, R and r stay 0, Exchange.CT keeps its earlier value,
		// and the zeros are still broadcast.
		float R=0;
		float r=0;
		// gear105 is tested by a separate if; it still ends with R = 105 because no name in the
		// chain below matches it.
		if(spriteName.Equals("gear105")){
			Exchange.CT=CircleTpye.Ring;
			R=105;
			r=2.11f;
		}
		if(spriteName.Equals("gear96")){
			Exchange.CT=CircleTpye.Ring;
			R=96;
			r=1.94f;
		}else if(spriteName.Equals("gear24")){
			Exchange.CT=CircleTpye.Round;
			R=24;
			r=0.47f;
		}else if(spriteName.Equals("gear30")){
			Exchange.CT=CircleTpye.Round;
			R=30;
			r=0.58f;
		}else if(spriteName.Equals("gear32")){
			Exchange.CT=CircleTpye.Round;
			R=32;
			r=0.63f;
		}else if(spriteName.Equals("gear36")){
			Exchange.CT=CircleTpye.Round;
			R=36;
			r=0.71f;
		}else if(spriteName.Equals("gear40")){
			Exchange.CT=CircleTpye.Round;
			R=40;
			r=0.8f;
		}else if(spriteName.Equals("gear45")){
			Exchange.CT=CircleTpye.Round;
			R=45;
			r=0.88f;
		}else if(spriteName.Equals("gear48")){
			Exchange.CT=CircleTpye.Round;
			R=48;
			r=0.94f;
		}else if(spriteName.Equals("gear50")){
			Exchange.CT=CircleTpye.Round;
			R=50;
			r=0.98f;
		}else if(spriteName.Equals("gear52")){
			Exchange.CT=CircleTpye.Round;
			R=52;
			r=1.02f;
		}else if(spriteName.Equals("gear56")){
			Exchange.CT=CircleTpye.Round;
			R=56;
			r=1.11f;
		}else if(spriteName.Equals("gear60")){
			Exchange.CT=CircleTpye.Round;
			R=60;
			r=1.18f;
		}else if(spriteName.Equals("gear63")){
			Exchange.CT=CircleTpye.Round;
			R=63;
			r=1.24f;
		}else if(spriteName.Equals("gear64")){
			Exchange.CT=CircleTpye.Round;
			R=64;
			r=1.25f;
		}else if(spriteName.Equals("gear72")){
			Exchange.CT=CircleTpye.Round;
			R=72;
			r=1.40f;
		}else if(spriteName.Equals("gear75")){
			Exchange.CT=CircleTpye.Round;
			R=75;
			r=1.47f;
		}else if(spriteName.Equals("gear80")){
			Exchange.CT=CircleTpye.Round;
			R=80;
			r=1.57f;
		}else if(spriteName.Equals("gear84")){
			Exchange.CT=CircleTpye.Round;
			R=84;
			r=1.64f;
		}
		// changeCircle carries r with -1 and null, changeGearNum carries -1 with R; e.g. sprite
		// gear60 sends 1.18 and 60.
		Messenger.Broadcast<float,float,GameObject>("changeCircle",r,-1,null);
		Messenger.Broadcast<float,float>("changeGearNum",-1,R);
	}
	
	void changeR(int n){
		// n = -1 keeps the current sprite and only re-reads it; any other n loads gear+n, e.g. 48
		// gives gear48, before init.
		if(n==-1){
			this.transform.DOLocalMoveX(-6.4f,0.2f).OnComplete(()=>{
				init();
			});
		}else{
			this.transform.DOLocalMoveX(-6.4f,0.2f).OnComplete(()=>{
				GetComponent<tk2dSprite>().SetSprite("gear"+n);
				init();
			});			
		}
	}
	
	void inCome(){
		float x =this.transform.localPosition.x;
		this.transform.localPosition=new Vector3(-6.4f,this.transform.localPosition.y,this.transform.localPosition.z);
		this.transform.DOLocalMoveX(x,0.5f);
	}

}
