/*
 * Keeps one global lock state as the enabled flag of a BoxCollider on the object tagged "locker".
 * lockAll enables it, unlockAll disables it, and isLocking reads it.
 */
using UnityEngine;

public class LockScreen{

	private LockScreen() {
		locker = GameObject.FindGameObjectWithTag ("locker");
	}

	/// <summary>
	/// The tag lookup happens once, when the type is initialized.
	/// </summary>
	private static LockScreen ls = new LockScreen();

	public static LockScreen getInstance(){
		return ls;
	}

	private GameObject locker;

	public void lockAll()
	{
		if (locker != null) {
			locker.GetComponent<BoxCollider>().enabled = true;
		}
	}

	public void unlockAll()
	{
		if (locker != null) {
			locker.GetComponent<BoxCollider>().enabled = false;
		}		
	}

	public bool isLocking ()
	{
		if (locker.GetComponent<BoxCollider>().enabled) {
			return true;
		}
		return false;
	}

}
