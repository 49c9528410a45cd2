/*
 * Runs a Fire2 launcher that cycles through several barrels. Start derives damage, magazine, shot
 * interval and reload time from gameManager.propsRL and writes the damage back. Update spawns one
 * rocket per shot at the current barrel's position and rotation, and may send the drone an
 * 'empurrar' message. It handles emptying and reloading like the other weapons.
 */
using System;
using UnityEngine;


[Serializable]
public class rocketLauncher : MonoBehaviour
{
	public Renderer rendererGui;
	public GameObject bala;
	public AudioClip[] soms;
	public Transform[] positBala;
	public int dano;
	public float fireRate;
	public float rndRotBullet = 3f;
	public float speedReload;
	public int bpc;
	public float forcaRecuo;
	private float tfire;
	private int actualBullets;
	private int indexCano;
	private float treload;
	private bool isreload;
	private GameObject balaObj;
	private bool esvaziamos;

	public virtual void Start()
	{
		// Example: propsRL = {1, 2, 3, 4} gives 640 damage, 8 rockets, 0.35 s between shots and a
		// 5.6 s reload.
		dano = 600 + (40 * gameManager.propsRL[0]);
		gameManager.drocketLauncher = dano;
		bpc = 6 + gameManager.propsRL[1];
		fireRate = (0.5f - (0.05f * gameManager.propsRL[2]));
		speedReload = (8f - (0.6f * gameManager.propsRL[3]));
		actualBullets = bpc;
	}

	public virtual void Update()
	{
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
			if ((!isreload && (Input.GetAxis("Fire2") != 0) && tfire >= fireRate && (actualBullets > 0)))
			{
				tfire = 0f;
				// The message carries transform.forward scaled by forcaRecuo and is skipped when
				// forcaRecuo is zero.
				if ((forcaRecuo != 0))
				{
					dronePlayer.droneObj.SendMessage("empurrar", (transform.forward * forcaRecuo));
				}
				audio.PlayOneShot(soms[0]);
				UnityEngine.Object.Instantiate(bala, positBala[indexCano].position, positBala[indexCano].rotation);
				actualBullets--;
				// With three barrels indexCano runs 0, 1, 2, 0, so consecutive rockets leave from
				// different barrels.
				if ((indexCano == positBala.Length - 1))
				{
					indexCano = 0;
				}
				else
				{
					indexCano++;
				}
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

	public virtual void Awake()
	{
		// Uses the inspector bpc until Start overwrites it.
		actualBullets = bpc;
	}
}
