/*
 * Laser weapon logic shared by two prefab clones. Start derives damage, clip size, fire rate,
 * reload time and beam length from upgrade levels. Update handles firing, emptying and timed
 * reloads. Each shot starts laserQueue, which spawns sizeLaser projectiles from the current barrel
 * in quick succession. rendererGui turns blue while reloading and returns to its ready color
 * after.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class triLaser : MonoBehaviour
{
	public Renderer rendererGui;
	public int sizeLaser = 5;
	public GameObject bala;
	public GameObject balaCheap;
	public AudioClip[] soms;
	public Transform[] positBala;
	public int dano;
	public float fireRate;
	public float rndRotBullet = 3;
	public string animate;
	public GameObject flashObj;
	
	public float speedReload;
	public int bpc;
	private float tfire;
	private int actualBullets;
	private int indexCano;
	
	private float treload;
	private bool isreload;
	private bool esvaziamos;
	
	public void Start ()
	{
		if (gameObject.name == "laser(Clone)") {
			dano = 30 + gameManager.propsLaser [0];
			gameManager.dlaser = dano;
			bpc = 30 + (6 * gameManager.propsLaser [1]);
			// Each fire-rate level cuts 0.04 s between shots, e.g. level 3 gives 0.5 - 0.12 = 0.38
			// s.
			fireRate = 0.5f - (0.04f * gameManager.propsLaser [2]);
			speedReload = 4 - (0.4f * gameManager.propsLaser [3]);
			sizeLaser = 1 + gameManager.propsLaser [4];
			actualBullets = bpc;
		} else if (gameObject.name == "triLaser(Clone)") {
			dano = 50 + gameManager.propsTL [0];
			gameManager.dtriLaser = dano;
			bpc = 40 + (8 * gameManager.propsTL [1]);
			fireRate = 0.3f - (0.04f * gameManager.propsTL [2]);
			speedReload = 4 - (0.4f * gameManager.propsTL [3]);
			sizeLaser = 1 + gameManager.propsTL [4];
			actualBullets = bpc;
		}
	}

	public void Update ()
	{
		// Firing and reloading pause whenever time is scaled below 1.
		if (Time.timeScale >= 1) {
			tfire += Time.deltaTime;
			
			// A reload starts automatically once the clip is empty.
			if (!esvaziamos && !isreload && actualBullets <= 0) {
				esvaziamos = true;
				isreload = true;
				audio.PlayOneShot (soms [1]);
				esvaziamos = false;
				rendererGui.material.color = new Color (0, 0, 1, 0.77f);
			}
			if (!isreload && Input.GetAxis ("Fire1") != 0 && tfire >= fireRate && actualBullets > 0) {
				if (animate != string.Empty) {
					animation [animate].time = 0;
					animation.Play (animate);
				}
			
				flashObj.SendMessage ("piscar");
				tfire = 0;
				StartCoroutine (laserQueue ());
				actualBullets--;
				// Barrels are used round-robin. laserQueue copies the index before it advances,
				// because the coroutine runs up to its first yield inside StartCoroutine.
				if (indexCano == positBala.Length - 1)
					indexCano = 0;
				else
					indexCano++;
			}
			if (!isreload && Input.GetAxis ("Reload") != 0 && actualBullets < bpc) {
				isreload = true;
				audio.PlayOneShot (soms [1]);
				esvaziamos = false;
				rendererGui.material.color = new Color (0, 0, 1, 0.77f);
			}
	
			if (isreload) {
				treload += Time.deltaTime;
				// A reload completes after speedReload seconds of accumulated time and refills the
				// clip to bpc.
				if (treload > speedReload) {
					treload = 0;
					actualBullets = bpc;
					isreload = false;
					rendererGui.material.color = new Color (0.21f, 0.4f, 0.4f, 0.77f);
				}
			}
		}
	}

	public IEnumerator laserQueue ()
	{
		int index = indexCano;
		Quaternion rot = positBala [index].rotation;
		Vector3 vec = positBala [index].position;
		audio.clip = soms [0];
		audio.pitch = UnityEngine.Random.Range (0.8f, 1.0f);
		audio.Play ();
	
		for (int i = 0; i < sizeLaser; i++) {
			if (gameManager.laserGood)
				Instantiate (bala, vec, rot);
			else
				Instantiate (balaCheap, vec, rot);
			// Segments are spawned about 8 ms apart, so a sizeLaser of 5 takes roughly 40 ms.
			yield return new WaitForSeconds (0.008f);
		}
	}

	public void setGui (Renderer rGui)
	{
		rendererGui = rGui;
	}

	public void Awake ()
	{
		// Start overwrites this for the two named clones, and other objects keep the bpc set in
		// the inspector.
		actualBullets = bpc;
	}

}
