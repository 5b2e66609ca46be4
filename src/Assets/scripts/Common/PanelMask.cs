/*
 * Singleton that shows or hides the screen mask by toggling the MeshRenderer of the object tagged
 * masker, which is looked up once when the static instance is built; if none was found then, both
 * calls do nothing.
 */
using UnityEngine;

public class PanelMask {
	/*************************方法分割线*************************/
	
	private PanelMask() {
		masker = GameObject.FindGameObjectWithTag("masker");
	}
	static PanelMask pm = new PanelMask();
	public static PanelMask getInstance() {
		return pm;
	}

	public void maskAll(){
		if(masker!=null){
			masker.GetComponent<MeshRenderer>().enabled = true;
		}
	}
	
	public void unMaskAll(){
		if(masker!=null){
			masker.GetComponent<MeshRenderer>().enabled = false;
		}
	}
	/*************************属性分割线*************************/
	private GameObject masker;             		// 屏幕蒙板
}
