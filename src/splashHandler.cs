/*
 * A splash screen. It loads gManager once, fades flashMesh from opaque to clear, waits waitTime
 * seconds, then fades back to opaque over about one second and loads the scene named by cena.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class splashHandler : MonoBehaviour
{
	public Renderer flashMesh;
	public float waitTime= 2;
	
	public String cena;
	
	/// <summary>
	/// 0 means no fade, 1 means fade to opaque, and 2 means fade to clear. It starts at 2 so the
	/// splash opens by fading in.
	/// </summary>
	private int stateFlash= 2;
	
	public IEnumerator Start (){
		if(!gameManager.carregoume){
			Application.LoadLevelAdditive("gManager");
			gameManager.carregoume = true;
		}
		yield return new WaitForSeconds(waitTime);
		stateFlash = 1;
		// This one-second wait matches how long the alpha takes to reach 1, so the next scene
		// loads only once the screen is covered.
		yield return new WaitForSeconds(1);
		Application.LoadLevel(cena);
	}
	
	public virtual void Update (){
		if(stateFlash == 1){
			if(flashMesh.material.color.a < 1){
				var newColor= flashMesh.material.color;
				newColor.a += Time.deltaTime;
				flashMesh.material.color = newColor;
			} else {
				var newColor= flashMesh.material.color;
				newColor.a = 1;
				flashMesh.material.color = newColor;
				stateFlash = 0;
			}
		} else if(stateFlash == 2){
			if(flashMesh.material.color.a > 0){
				var newColor= flashMesh.material.color;
				newColor.a -= Time.deltaTime;
				flashMesh.material.color = newColor;
			} else {
				var newColor= flashMesh.material.color;
				newColor.a = 0;
				flashMesh.material.color = newColor;
				stateFlash = 0;
			}
		}
	}
	
}
