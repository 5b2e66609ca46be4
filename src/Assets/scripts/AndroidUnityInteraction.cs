/*
 * Passes calls from the game to the current Android activity, which Awake fetches once from
 * UnityPlayer.currentActivity. Each method calls the activity method of its own name, and
 * UTAGetDir sends the returned folder to the asking object's getDir.
 */
using UnityEngine;

//Unity与Android的交互, on the object AndroidAndUnity
public class AndroidUnityInteraction : MonoBehaviour {
	private AndroidJavaObject activity;

	void Awake () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	void UTAshowExitAD(string str){
		activity.Call("UTAshowExitAD", str);
	}

	void UTAshowTableScreen(string str){
		activity.Call("UTAshowTableScreen", str);
	}

	void UTAshowProgress(string str){
		activity.Call("UTAshowProgress", str);
	}

	void UTAshowToast(string str){
		activity.Call("UTAshowToast", str);
	}

	//取得图片目录, 回传给请求者的getDir
	void UTAGetDir(GameObject go){
		string dir = activity.Call<string>("UTAGetDir");
		go.SendMessage("getDir", dir);
	}

	public void UTAopenSharePoint(string str){
		activity.Call("UTAopenSharePoint", str);
	}
}
