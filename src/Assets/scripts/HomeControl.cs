/*
 * Plays an opening animation and then hands control to other objects. init locks input and scales
 * dot and dot2 up while the eight huohua objects shrink. When dot's tween ends, it hides the
 * finished pieces, spins and shrinks sp1, and sends "inCome" to four objects. It then unlocks
 * input and destroys its own GameObject. Update holds the huohua objects at zero world rotation
 * every frame.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class HomeControl : MonoBehaviour {
	
	public GameObject dot;
	public GameObject dot2;
	public GameObject huohua1;
	public GameObject huohua2;
	public GameObject huohua3;
	public GameObject huohua4;

	public GameObject huohua5;
	public GameObject huohua6;
	public GameObject huohua7;
	public GameObject huohua8;

	public GameObject bg1;
	public GameObject bg2;

	public GameObject sp1;
	public GameObject sp2;
	public GameObject panel_boom;
	
	private int progress;

	public GameObject panelTopIncome; //手机屏上部
	public GameObject panelDownIncome;//手机屏下部
	public GameObject moveR;//可移动R
	public GameObject staticR;//固定R

	// Use this for initialization
	void Start () {
		init ();
	}

	IEnumerator loadScene() {
		yield return new WaitForSeconds (0.5f);
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Each of the four references must be assigned, and each target needs an inCome method for
	/// SendMessage to reach. Input is unlocked only after all four have been told.
	/// </summary>
	private void inCome ()
	{
		panelTopIncome.SendMessage ("inCome");
		panelDownIncome.SendMessage ("inCome");
		moveR.SendMessage ("inCome");
		staticR.SendMessage ("inCome");
		LockScreen.getInstance().unlockAll ();
	}

	void Update ()
	{
		// Setting world eulerAngles each frame cancels any rotation the objects would take from a
		// parent.
		huohua1.transform.eulerAngles = Vector3.zero;
		huohua2.transform.eulerAngles = Vector3.zero;
		huohua3.transform.eulerAngles = Vector3.zero;
		huohua4.transform.eulerAngles = Vector3.zero;
		huohua5.transform.eulerAngles = Vector3.zero;
		huohua6.transform.eulerAngles = Vector3.zero;
		huohua7.transform.eulerAngles = Vector3.zero;
		huohua8.transform.eulerAngles = Vector3.zero;
	}

	private void init ()
	{
		// Input stays locked for the whole animation and is unlocked only inside inCome.
		LockScreen.getInstance().lockAll ();
		// dot takes 2.5 s to reach 4.07. That tween drives the whole sequence: 2.5 s, then 0.25 s
		// to inCome, then 0.25 s more to Destroy, about 3 s in total.
		dot.transform.DOScale (new Vector3(4.07f, 4.07f, 1), 2.5f).OnComplete (delegate {
			huohua1.SetActive(false);
			huohua2.SetActive(false);
			huohua3.SetActive(false);
			huohua4.SetActive(false);
			sp2.SetActive(false);
			dot.SetActive(false);
			dot2.SetActive(false);
			sp1.GetComponent<tk2dSprite>().SortingOrder = 22;
			// The full 0.5 s turn runs alongside the two 0.25 s scale steps (to 0.5, then to 0),
			// so the spin and the shrink finish together.
			sp1.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360);
			sp1.transform.DOScale(new Vector3(0.5f, 0.5f, 1), 0.25f).OnComplete (delegate {
				inCome ();
				bg1.SetActive(false);
				bg2.SetActive(false);
				sp1.transform.DOScale(new Vector3(0f, 0f, 1), 0.25f).OnComplete (delegate {
					Destroy (gameObject);
				});
			});
		});

		// dot2 runs in parallel for the same 2.5 s. Its completion only hides huohua5 to huohua8
		// and does not advance the sequence.
		dot2.transform.DOScale (new Vector3 (4.07f, 4.07f, 1), 2.5f).OnComplete (delegate {
			huohua5.SetActive(false);
			huohua6.SetActive(false);
			huohua7.SetActive(false);
			huohua8.SetActive(false);
		});
		// All eight shrink over the same 2.5 s, so they finish with dot and dot2.
		huohua1.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
		huohua2.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
		huohua3.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
		huohua4.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
		huohua5.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
		huohua6.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
		huohua7.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
		huohua8.transform.DOScale (new Vector3(0.17199016f, 0.17199016f, 1), 2.5f);
	}

}
