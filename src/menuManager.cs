/*
 * Runs the main menu. Start loads the gManager scene additively if no earlier scene has done so,
 * then enables input after one second. Each button method checks the podemos flag, switches state
 * and blocks input for a moment. Update eases the menu toward the offset for the current state and
 * fades flashMesh alpha. The buttons that change scenes fade to opaque, wait one second, then load
 * the next level. Some of them first reset the static progress data on gameManager.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menuManager : MonoBehaviour
{
	public Renderer flashMesh;
	public TextMesh qGui;
	public TextMesh laserGui;
	
	/// <summary>
	/// Input gate. Every guarded button method returns at once while this is false, so double
	/// clicks and clicks during a slide are ignored.
	/// </summary>
	public bool podemos;
	/// <summary>
	/// Chooses where Update slides the menu. States such as "newGame" or "start" have no branch
	/// there, so the menu stays where it is while the fade runs.
	/// </summary>
	public string state = "init";
	
	private Vector3 initPos;
	/// <summary>
	/// 0 means no fade, 1 means fade flashMesh to opaque, and 2 means fade it to clear. It starts
	/// at 2 so each scene opens by fading in.
	/// </summary>
	private int stateFlash = 2;
	
	/// <summary>
	/// The static carregoume flag keeps gManager from being loaded a second time when the player
	/// comes back to the menu.
	/// </summary>
	public IEnumerator Start (){
		if(!gameManager.carregoume){
			Application.LoadLevelAdditive("gManager");
			gameManager.carregoume = true;
		}
		initPos = transform.position;
		yield return new WaitForSeconds(1);
		podemos = true;
	}
	
	public virtual void Update (){
		if(stateFlash == 1){
			if(flashMesh.material.color.a < 1){
				var newColor= flashMesh.material.color;
				// Alpha changes by deltaTime per frame, so a full fade takes about one second. The
				// else branch clamps alpha to exactly 1 or 0 and stops the fade.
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
		if(state == "creditos"){
			// A Lerp factor of 5*deltaTime gives an eased slide. At 60 fps that is about 0.083, so
			// each frame closes roughly 8% of the gap that is left.
			transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(15, 0, 0), 5*Time.deltaTime);
		} else if(state == "init"){
			transform.position = Vector3.Lerp(transform.position, initPos, 5*Time.deltaTime);
		} else if(state == "options"){
			transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-15, 0, 0), 5*Time.deltaTime);
		} else if(state == "confirmClearData"){
			transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-15, 9.8f, 0), 5*Time.deltaTime);
		} else if(state == "tutorial1"){
			transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-16, 0, 0), 5*Time.deltaTime);
		} else if(state == "tutorial2"){
			transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-32, 0, 0), 5*Time.deltaTime);
		}
	}
	
	/// <summary>
	/// A plain state switch: set the target, then hold input for 0.5 seconds while the menu slides.
	/// </summary>
	public virtual IEnumerator init (){
		if(podemos){
			podemos = false;
			state = "init";
			yield return new WaitForSeconds(0.5f);
			podemos = true;
		}
	}
	
	public virtual IEnumerator options (){
		if(podemos){
			podemos = false;
			state = "options";
			yield return new WaitForSeconds(0.5f);
			podemos = true;
		}
	}
	
	public virtual IEnumerator newGame (){
		if(podemos){
			// Input is never turned back on here, because the scene is replaced after the
			// one-second fade.
			stateFlash = 1;
			//'fade ou sumir
			podemos = false;
			state = "newGame";
			yield return new WaitForSeconds(1);
			
			
			// The reset below comes after the LoadLevel call in the same coroutine step, so it
			// still runs.
			Application.LoadLevel("intro");
			int i= 0;
			while(i < 11){
				gameManager.acquiredGuns[i] = 0;
				i++;
			}
			// A new game owns only guns 0 and 8, has gun 0 in the first of six equipped slots and
			// -1 (empty) in the rest, and all upgrade arrays are zeroed.
			gameManager.acquiredGuns[0] = 1;
			gameManager.acquiredGuns[8] = 1;
			gameManager.cash = 0;
			gameManager.onda = 0;
			i = 0;
			while(i < 6){
				gameManager.equipedGuns[i] = -1;
				i++;
			}
			gameManager.equipedGuns[0] = 0;
			gameManager.equipedArmor = 0;
			i = 0;
			while(i < 5){
				gameManager.propsBC[i] = 0;
				i++;
			}
			i = 0;
			while(i < 5){
				gameManager.propsSMG[i] = 0;
				i++;
			}
			i = 0;
			while(i < 5){
				gameManager.propsShotgun[i] = 0;
				i++;
			}
			i = 0;
			while(i < 5){
				gameManager.propsSC[i] = 0;
				i++;
			}
			i = 0;
			while(i < 5){
				gameManager.propsRL[i] = 0;
				i++;
			}
			i = 0;
			while(i < 5){
				gameManager.propsLaser[i] = 0;
				i++;
			}
			i = 0;
			while(i < 5){
				gameManager.propsTL[i] = 0;
				i++;
			}
			i = 0;
			while(i < 5){
				gameManager.propsRbemp[i] = 0;
				i++;
			}
			i = 0;
			while(i < 3){
				gameManager.propsBonus[i] = 0;
				i++;
			}
		}
	}
	
	public virtual IEnumerator continueGame (){
		if(podemos){
			stateFlash = 1;
			// The saved progress is restored through gameManager before the fade and the load of
			// the hangar.
			gameManager.continueGame();
			podemos = false;
			state = "continueGame";
			yield return new WaitForSeconds(1);
			Application.LoadLevel("hangar");
		}
	}
	
	public virtual IEnumerator confirmClearData (){
		if(podemos){
			podemos = false;
			state = "confirmClearData";
			yield return new WaitForSeconds(0.5f);
			podemos = true;
		}
	}
	
	/// <summary>
	/// Steps up one level, Fast to Good to Fantastic. Any other level, including Fantastic itself,
	/// is left as it is.
	/// </summary>
	public virtual void qualityPlus (){
		if(QualitySettings.currentLevel == QualityLevel.Fast){
			QualitySettings.currentLevel = QualityLevel.Good;
		} else if(QualitySettings.currentLevel == QualityLevel.Good){
			QualitySettings.currentLevel = QualityLevel.Fantastic;
		}
		updateQGui();
	}
	
	public virtual void qualityMinus (){
		if(QualitySettings.currentLevel == QualityLevel.Fantastic){
			QualitySettings.currentLevel = QualityLevel.Good;
		} else if(QualitySettings.currentLevel == QualityLevel.Good){
			QualitySettings.currentLevel = QualityLevel.Fast;
		}
		updateQGui();
	}
	
	public virtual void laserGood (){
		gameManager.laserGood = true;
		updateLaserGui();
	}
	
	public virtual void laserFast (){
		gameManager.laserGood = false;
		updateLaserGui();
	}
	
	public virtual IEnumerator creditos (){
		if(podemos){
			podemos = false;
			state = "creditos";
			yield return new WaitForSeconds(0.5f);
			podemos = true;
		}
	}
	
	public virtual void updateQGui (){
		// Shows the quality enum's name as the label text.
		qGui.text = ""+QualitySettings.currentLevel;
	}
	
	public virtual void updateLaserGui (){
		if(gameManager.laserGood){
			laserGui.text = "Good";
		} else {
			laserGui.text = "Fast";
		}
	}
	
	public virtual IEnumerator tutorial1 (){
		if(podemos){
			podemos = false;
			state = "tutorial1";
			yield return new WaitForSeconds(0.5f);
			podemos = true;
		}
	}
	
	public virtual IEnumerator tutorial2 (){
		if(podemos){
			podemos = false;
			state = "tutorial2";
			yield return new WaitForSeconds(0.5f);
			podemos = true;
		}
	}
	
	public virtual IEnumerator start (){
		if(podemos){
			stateFlash = 1;
			podemos = false;
			state = "start";
			yield return new WaitForSeconds(1);
			Application.LoadLevel("main");
		}
	}
	
	/// <summary>
	/// Writes default save data to PlayerPrefs only. It does not change the gameManager values in
	/// memory. The data matches what newGame sets: the acqGuns string has a 1 at positions 0 and 8.
	/// The eqGuns string has six pipe-ended entries, gun 0 first and -1 in the rest. The p keys
	/// hold five digits each and pb holds three, the same lengths as the prop arrays.
	/// </summary>
	public virtual void eraseData (){
		PlayerPrefs.SetString("acqGuns", "1" + "0" + "0" + "0" + "0" + "0" + "0" + "0" + "1" + "0" + "0");
		PlayerPrefs.SetInt("cash", 0);
		PlayerPrefs.SetInt("eqA", 0);
		PlayerPrefs.SetString("eqGuns", 0 + "|" + -1 + "|" + -1 + "|" + -1 + "|" + -1 + "|" + -1 + "|");
		PlayerPrefs.SetInt("onda", 0);
		PlayerPrefs.SetString("p0", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("p1", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("p2", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("p3", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("p4", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("p5", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("p6", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("p7", 0 + "0" + "0" + "0" + "0");
		PlayerPrefs.SetString("pb", 0 + "0" + "0");
		PlayerPrefs.SetInt("gc", 0);
		// Returns to the options screen at once and turns input back on, with no delay.
		state = "options";
		podemos = true;
	}
	
	public virtual IEnumerator yesStart (){
		if(podemos){
			// Wave progress is cleared before the fade, so the main scene starts from onda 0.
			gameManager.onda = 0;
			stateFlash = 1;
			podemos = false;
			state = "yesStart";
			yield return new WaitForSeconds(1);
			Application.LoadLevel("main");
		}
	}
	
	public virtual IEnumerator noStart (){
		if(podemos){
			stateFlash = 1;
			podemos = false;
			state = "noStart";
			yield return new WaitForSeconds(1);
			Application.LoadLevel("menuInit");
		}
	}
	
}
