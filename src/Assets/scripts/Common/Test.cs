/*
 * Lays dotArray out on a spiral: each dot sits 0.05 farther out and 30 degrees farther round than
 * the last, starting at radius 0.25 and 30 degrees.
 */
using UnityEngine;
using System.Collections.Generic;

public class Test : MonoBehaviour {
	public float deg;
	public List<GameObject> dotArray;
	public float ROut=1;
	public float rIn=0.5f;
	public float increaseDeg=0.5f;
	// Use this for initialization
	void Start () {
		init(2f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void init(float R){
		float temp=0;
		float temp2 = 0.2f;
		for(int i=0;i<dotArray.Count;i++){
			temp2 = temp2+0.05f;
			
			// Once the radius reaches R, the remaining entries are removed from the list; their
			// GameObjects stay in the scene.
			if(temp2 >= R){
				dotArray.RemoveRange(i,dotArray.Count - i);
				break;
			}
			temp+=30f;
			float x=temp2*Mathf.Cos(temp*Mathf.Deg2Rad);
			float y=temp2*Mathf.Sin(temp*Mathf.Deg2Rad);
			dotArray[i].transform.localPosition=new Vector3(x,y,0);
		}
	}
}
