using UnityEngine;

public class PreLoad : MonoBehaviour {
	/********************内部方法分割线********************/
	// Use this for initialization
	void Start () {
		// Calling getInstance creates the UserData singleton at startup. This object then survives
		// scene loads.
		UserData.getInstance();
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
