/*
 * Plays sound effects through the AudioSource on its own object, which Awake fetches while storing
 * this instance in the static am that getInstance returns. That gives null before any Awake, and
 * the latest instance after several. One-shot clips leave the source's clip alone, so they can
 * sound over the looping share clip that playShare starts and stops.
 */
using UnityEngine;

public class AudioManagerScript : MonoBehaviour {
	/*******************************************************************/
	public AudioClip buttonClip;
	public AudioClip rotationClip;
	public AudioClip shareClip;
	public AudioClip screenShotClip;
	private AudioSource audioSource;

	private static AudioManagerScript am;
	public static AudioManagerScript getInstance(){
		return am;
	}
	/*******************************************************************/
	void Awake () {
		am = this;
		audioSource = GetComponent<AudioSource>();
	}
	/*************************公共方法********************/
	//音效开关作用于整个监听器
	public void setListener(){
		AudioListener.volume = UserData.getInstance().EffectSound;
	}

	public void playButton(){
		audioSource.PlayOneShot(buttonClip);
	}

	public void playRotation(){
		audioSource.PlayOneShot(rotationClip);
	}

	public void playScreenShot(){
		audioSource.PlayOneShot(screenShotClip);
	}

	//分享面板齿轮的循环音
	public void playShare(bool isPlay){
		if(isPlay){
			audioSource.clip = shareClip;
			audioSource.loop = true;
			audioSource.Play();
		}else{
			audioSource.Stop();
		}
	}
}
