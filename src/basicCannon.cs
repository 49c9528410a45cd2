/*
 * Runs a hold-to-fire weapon with a magazine. Start picks damage, magazine size, shot interval and
 * reload time from gameManager level arrays, chosen by which prefab clone this is, and writes the
 * damage back to gameManager. Update then advances a shot timer and fires while Fire1 is held. It
 * starts a reload when the magazine is empty or on the Reload input, and refills once the reload
 * timer runs out. rendererGui, set through setGui, is tinted during a reload and restored
 * afterwards.
 */
using System;
using UnityEngine;


[Serializable]
public class basicCannon : MonoBehaviour
{
	public Renderer rendererGui;
	public GameObject bala;
	public AudioClip[] soms;
	public Transform positBala;
	public int dano;
	public float fireRate;
	public float rndRotBullet = 3f;
	public string animate;
	public GameObject flashObj;
	public float speedReload;
	public int bpc;
	private float tfire;
	private int actualBullets;
	private float treload;
	private bool isreload;
	private bool esvaziamos;

	public virtual void Start()
	{
		// Stats are chosen by the instantiated object's name, so an object with any other name
		// keeps its inspector values.
		if ((gameObject.name == "basicCannon(Clone)"))
		{
			dano = 10 + (2 * gameManager.propsBC[0]);
			gameManager.dbasicCannon = dano;
			bpc = 10 + (2 * gameManager.propsBC[1]);
			// Example: propsBC[2] = 3 gives 0.5 - 0.15 = 0.35 s between shots, and the clip speed
			// becomes 0.5 / 0.35 ≈ 1.43.
			fireRate = (0.5f - (0.05f * gameManager.propsBC[2]));
			speedReload = (3f - (0.2f * gameManager.propsBC[3]));
			animation[animate].speed = (0.5f / fireRate);
		}
		else if ((gameObject.name == "smg(Clone)"))
		{
			dano = 8 + (2 * gameManager.propsSMG[0]);
			gameManager.dsmg = dano;
			bpc = 40 + (4 * gameManager.propsSMG[1]);
			fireRate = (0.1f - (0.01f * gameManager.propsSMG[2]));
			speedReload = (3f - (0.2f * gameManager.propsSMG[3]));
		}
		else if ((gameObject.name == "superCannon(Clone)"))
		{
			dano = 100 + (10 * gameManager.propsSC[0]);
			gameManager.dsuperCannon = dano;
			bpc = 10 + (3 * gameManager.propsSC[1]);
			fireRate = (0.5f - (0.05f * gameManager.propsSC[2]));
			speedReload = (4f - (0.4f * gameManager.propsSC[3]));
			animation[animate].speed = (0.5f / fireRate);
		}
		actualBullets = bpc;
	}

	public virtual void Update()
	{
		// Nothing advances while timeScale is below 1, so pausing or slowing time freezes both
		// firing and reloading.
		if (Time.timeScale >= 1f)
		{
			tfire += Time.deltaTime;
			if ((!esvaziamos && (!isreload && (actualBullets <= 0))))
			{
				esvaziamos = true;
				isreload = true;
				audio.PlayOneShot(soms[1]);
				esvaziamos = false;
				rendererGui.material.color = new Color(0f, 0f, 1f, 0.77f);
			}
			if ((!isreload && (Input.GetAxis("Fire1") != 0) && tfire >= fireRate && (actualBullets > 0)))
			{
				if ((animate != string.Empty))
				{
					animation[animate].time = 0f;
					animation.Play(animate);
				}
				flashObj.SendMessage("piscar");
				// tfire is reset rather than reduced, so the gap between shots is at least
				// fireRate, rounded up to the next frame.
				tfire = 0f;
				audio.PlayOneShot(soms[0]);
				UnityEngine.Object.Instantiate(bala, positBala.position, Quaternion.Euler((positBala.eulerAngles + new Vector3(0f, UnityEngine.Random.Range(-rndRotBullet, rndRotBullet), 0f))));
				actualBullets--;
			}
			if ((!isreload && (Input.GetAxis("Reload") != 0) && (actualBullets < bpc)))
			{
				isreload = true;
				audio.PlayOneShot(soms[1]);
				esvaziamos = false;
				rendererGui.material.color = new Color(0f, 0f, 1f, 0.77f);
			}
			if (isreload)
			{
				treload += Time.deltaTime;
				if ((treload > speedReload))
				{
					treload = 0f;
					actualBullets = bpc;
					isreload = false;
					rendererGui.material.color = new Color(0.21f, 0.4f, 0.4f, 0.77f);
				}
			}
		}
	}

	public virtual void setGui(Renderer rGui)
	{
		rendererGui = rGui;
	}
}
