using UnityEngine;

public class ItselfMask: MonoBehaviour {
	/*******************************************************************/
	void Start () {
		DontDestroyOnLoad(this as Object);
	}
	
	void Update () {
		
	}
	/*******************************************************************/


}
