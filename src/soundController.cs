/*
 * Drives the attached AudioSource volume. It starts by fading up to maxVol at speedFade per
 * second, which from 0 to 1 at 0.4 takes 2.5 seconds. fadeOut turns this into a fade down to zero.
 * State 2 holds the volume, and setClip swaps the clip without changing the fade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class soundController : MonoBehaviour
{
	public float speedFade= 0.4f;
	public float maxVol= 1;
	
	private int stateFade;
	
	public virtual void Update (){
		if(stateFade == 0){
			if(audio.volume < maxVol){
				audio.volume = audio.volume + (Time.deltaTime*speedFade);
			} else {
				audio.volume = maxVol;
				stateFade = 2;
			}
		} else if(stateFade == 1){
			if(audio.volume > 0){
				audio.volume = audio.volume - (Time.deltaTime*speedFade);
			} else {
				audio.volume = 0;
				stateFade = 2;
			}
		}
	}
	
	public virtual void fadeOut (){
		stateFade = 1;
	}
	
	public virtual void setClip (AudioClip som){
		audio.Stop();
		audio.clip = som;
		audio.Play();
	}
	
}
