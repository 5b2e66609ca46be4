/*
 * Pops up a two-page picture chooser for one coloring book. init grows the panel from position v3
 * to the center and fills the title, background and eight thumbnails for book n. Once the grow
 * finishes, init hands key focus to this panel. onL and onR slide the two pages sideways while the
 * screen is locked, then refresh the arrows and page counter after both slides end. Each on1…on8
 * handler stores the book name and picture number in Exchange, asks AndroidAndUnity to show a
 * progress message and loads colorGame. onClose reverses the opening animation and gives key focus
 * back to panel_books.
 */
using UnityEngine;
using DG.Tweening;

public class PanelIner: MonoBehaviour {
	/********************我是主体分割线********************/
	public tk2dSpriteCollectionData dinosaur, car, animal, fruit, cat, dog, kid, girl;
	public GameObject title,bg;
	public GameObject panel_books, panel1, panel2;
	public GameObject buttonL, buttonR;
	public GameObject num;
	/// <summary>
	/// Thumbnail sprites; setPic writes pic[0] to pic[7], so the array needs at least eight
	/// entries.
	/// </summary>
	public GameObject[] pic;
	/********************属性分割线********************/
	private int currentNum = 1;
	/// <summary>
	/// Start position from init, reused by onClose as the target of the shrink.
	/// </summary>
	private Vector3 v3Save;
	private float scale;
	/// <summary>
	/// Counts finished slide tweens in onL/onR; the refresh runs only when it reaches 2, after both
	/// pages have stopped.
	/// </summary>
	private int moveOver;
	private string strName;
	/********************自我实现分割线********************/
	void Start () {
		UIAlignment();
	}
	
	void Update () {
	
	}
	/*************************公共方法********************/
	public GameObject mask;

	/*************************内部方法********************/
	void setCurrentGO(){
		keyMonitor.getInstance().CurrentReceiver = gameObject;
	}
	/// <summary>
	/// Sizes the collider so that, once init scales the transform by getOnly(), it covers 6.4 by
	/// 9.6 units; e.g. at scale 0.8 the local size is 8 by 12, which the scale brings back to 6.4
	/// by 9.6.
	/// </summary>
	void UIAlignment(){
		scale=UIadaptation.getOnly();
		gameObject.GetComponent<BoxCollider>().size =new Vector3((640.0f/100.0f)/UIadaptation.getOnly(),(960.0f/100.0f)/UIadaptation.getOnly(),0.1f);
	}
	
	/// <summary>
	/// Escape closes the panel through the same path as the close button.
	/// </summary>
	void onKeyCode(KeyCode kc){
		if(kc==KeyCode.Escape){
			onClose();
		}
	}
	
	public void init(Vector3 v3,int n){
		currentNum = 1;
		scale=UIadaptation.getOnly();
		v3Save=v3;
		this.transform.position=v3;
		// Starts at zero size so the DOScale tween below shows the panel growing in.
		this.transform.localScale=new Vector3(0,0,1);
		this.transform.DOLocalMove(new Vector3(0,0,-2),0.3f);
		// Key focus, unlocking and the mask are switched on only after the 0.3 second grow, so no
		// input reaches the panel mid-animation.
		this.transform.DOScale(new Vector3(scale,scale,1),0.3f).OnComplete(()=>{
			keyMonitor.getInstance().CurrentReceiver = gameObject;
			LockScreen.getInstance().unlockAll();
			mask.SetActive(true);
		});
		// Page 1 centered, page 2 parked 5 units right, left arrow at half alpha and disabled,
		// counter 1/2.
		if(currentNum==1){
			panel1.transform.localPosition=new Vector3(0,0,0);
			panel2.transform.localPosition=new Vector3(5,0,0);
			buttonL.GetComponent<tk2dSprite>().color=Color.white+new Color(0,0,0,-0.5f);
			buttonR.GetComponent<tk2dSprite>().color=Color.white;
			buttonL.GetComponent<tk2dButton>().enabled=false;
			buttonR.GetComponent<tk2dButton>().enabled=true;
			num.GetComponent<tk2dTextMesh>().text="1/2";
		}else if(currentNum==2){
			panel2.transform.localPosition=new Vector3(0,0,0);
			panel1.transform.localPosition=new Vector3(-5,0,0);
			buttonR.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
			buttonL.GetComponent<tk2dSprite>().color=Color.white;
			buttonR.GetComponent<tk2dButton>().enabled=false;
			buttonL.GetComponent<tk2dButton>().enabled=true;
			num.GetComponent<tk2dTextMesh>().text="2/2";
		}
		setPic(n);
	}
	
	/// <summary>
	/// Maps book number n (1 to 8) to its background, Exchange name and sprite collection, then
	/// loads sprites x1…x8 from that collection into pic; for any other n, strName and tcd keep
	/// what an earlier call set.
	/// </summary>
	void setPic(int n){
		title.GetComponent<tk2dSprite>().SetSprite("title"+n);
		if(n == 1){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg1");
			strName = "dinosaur";
			tcd = dinosaur;
		}else if(n == 2){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg2");
			strName = "cars";
			tcd = car;
		}else if(n == 3){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg3");
			strName = "animals";
			tcd = animal;
		}else if(n == 4){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg4");
			strName = "fruits";
			tcd = fruit;
		}else if(n == 5){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg5");
			strName = "cat";
			tcd = cat;
		}else if(n == 6){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg6");
			strName = "kids";
			tcd = kid;
		}else if(n == 7){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg7");
			strName = "girls";
			tcd = girl;
		}else if(n == 8){
			bg.GetComponent<tk2dSprite>().SetSprite("coloring_sbg1");
			strName = "dogs";
			tcd = dog;
		}
		for(int i = 1;i <= 8;i++){
			pic[i-1].GetComponent<tk2dSprite>().SetSprite(tcd,"x"+i);
		}
	}
	
	tk2dSpriteCollectionData tcd;
	//外部接口
	void on1(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=1;
		// Needs an object named AndroidAndUnity in the scene; SendMessage calls its
		// UTAshowProgress with the text.
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}
	void on2(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=2;
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}
	void on3(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=3;
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}
	void on4(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=4;
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}
	void on5(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=5;
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}
	void on6(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=6;
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}
	void on7(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=7;
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}
	void on8(){
		if(UserData.getInstance().EffectSound>=1){
			AudioManagerScript.getInstance().playButton();
		}
		Exchange.name=strName;
		Exchange.id=8;
		GameObject.Find("AndroidAndUnity").SendMessage ("UTAshowProgress", "加载中");
		Application.LoadLevel("colorGame");
	}

	/// <summary>
	/// Hides the mask and locks the screen first, so no input arrives while the panel shrinks back
	/// to v3Save; on completion it deactivates itself, gives focus to panel_books and unlocks.
	/// </summary>
	void onClose(){
		mask.SetActive(false);
		LockScreen.getInstance().lockAll();
		this.transform.DOLocalMove(v3Save,0.3f);
		this.transform.DOScale(new Vector3(0,0,1),0.3f).OnComplete(()=>{
			this.gameObject.SetActive(false);
			keyMonitor.getInstance().CurrentReceiver=panel_books;
			LockScreen.getInstance().unlockAll();
		});
	}
	/// <summary>
	/// currentNum is set before the tweens start, so the completion callbacks see the new page.
	/// </summary>
	void onL(){
		if(currentNum==1){
			return;
		}
		moveOver=0;
		currentNum=1;
		LockScreen.getInstance().lockAll();
		panel1.transform.DOLocalMoveX(0,0.4f).OnComplete(()=>{
			moveOver++;
			// Both callbacks are identical, so whichever tween ends second unlocks and refreshes,
			// whatever the order.
			if(moveOver==2){
				moveOver=0;
				LockScreen.getInstance().unlockAll();
				if(currentNum==1){
					// Dims the disabled arrow by lowering its alpha by 0.5.
					buttonL.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonR.GetComponent<tk2dSprite>().color=Color.white;
					buttonL.GetComponent<tk2dButton>().enabled=false;
					buttonR.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="1/2";
				}else if(currentNum==2){
					buttonR.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonL.GetComponent<tk2dSprite>().color=Color.white;
					buttonR.GetComponent<tk2dButton>().enabled=false;
					buttonL.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="2/2";
				}
			}
		});
		panel2.transform.DOLocalMoveX(5,0.4f).OnComplete(()=>{
			moveOver++;
			if(moveOver==2){
				moveOver=0;
				LockScreen.getInstance().unlockAll();
				if(currentNum==1){
					buttonL.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonR.GetComponent<tk2dSprite>().color=Color.white;
					buttonL.GetComponent<tk2dButton>().enabled=false;
					buttonR.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="1/2";
				}else if(currentNum==2){
					buttonR.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonL.GetComponent<tk2dSprite>().color=Color.white;
					buttonR.GetComponent<tk2dButton>().enabled=false;
					buttonL.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="2/2";
				}
			}
		});
	}
	/// <summary>
	/// Mirror of onL: page 1 goes to x -5 and page 2 to x 0, ending on page 2 with the right arrow
	/// dimmed and disabled.
	/// </summary>
	void onR(){
		if(currentNum==2){
			return;
		}
		moveOver=0;
		currentNum=2;
		LockScreen.getInstance().lockAll();
		panel1.transform.DOLocalMoveX(-5,0.4f).OnComplete(()=>{
			moveOver++;
			if(moveOver==2){
				moveOver=0;
				LockScreen.getInstance().unlockAll();
				if(currentNum==1){
					buttonL.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonR.GetComponent<tk2dSprite>().color=Color.white;
					buttonL.GetComponent<tk2dButton>().enabled=false;
					buttonR.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="1/2";
				}else if(currentNum==2){
					buttonR.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonL.GetComponent<tk2dSprite>().color=Color.white;
					buttonR.GetComponent<tk2dButton>().enabled=false;
					buttonL.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="2/2";
				}
			}
		});
		panel2.transform.DOLocalMoveX(0,0.4f).OnComplete(()=>{
			moveOver++;
			if(moveOver==2){
				moveOver=0;
				LockScreen.getInstance().unlockAll();
				if(currentNum==1){
					buttonL.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonR.GetComponent<tk2dSprite>().color=Color.white;
					buttonL.GetComponent<tk2dButton>().enabled=false;
					buttonR.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="1/2";
				}else if(currentNum==2){
					buttonR.GetComponent<tk2dSprite>().color+=new Color(0,0,0,-0.5f);
					buttonL.GetComponent<tk2dSprite>().color=Color.white;
					buttonR.GetComponent<tk2dButton>().enabled=false;
					buttonL.GetComponent<tk2dButton>().enabled=true;
					num.GetComponent<tk2dTextMesh>().text="2/2";
				}
			}
		});
	}
}
