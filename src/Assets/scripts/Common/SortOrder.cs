/*
 * Copies sortOrder into this object's ParticleRenderer once at Start; later changes to the field
 * are not applied.
 */
using UnityEngine;

public class SortOrder: MonoBehaviour {
	/*******************************************************************/
	public int sortOrder=0;
	/*******************************************************************/
	void Start () {
		this.GetComponent<ParticleRenderer>().sortingOrder=sortOrder;
	}
	
	void Update () {
		
	}
	/*******************************************************************/


}
