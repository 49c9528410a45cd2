/*
 * Runs a Fire1 shotgun. Each shot spends one shell but spawns qtdShells pellets, each with its own
 * yaw spread and small local offset. Start sets stats from gameManager.propsShotgun and writes the
 * damage back. Update handles the rate of fire, the flash and animation, and a backward 'empurrar'
 * message to the drone. It empties and reloads as the other weapons do.
 */
using System;
using UnityEngine;


[Serializable]
public class shotgun : MonoBehaviour
{
	public Renderer rendererGui;
	public int qtdShells = 5;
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
	private GameObject bulletInstantiated;
	private float rndPos;
	private bool esvaziamos;

	public virtual void Start()
	{
		dano = 10 + gameManager.propsShotgun[0];
		gameManager.dshotgun = dano;
		bpc = 8 + gameManager.propsShotgun[1];
		// Example: propsShotgun[2] = 3 gives 1 - 0.3 = 0.7 s between shots.
		fireRate = (1f - (0.1f * gameManager.propsShotgun[2]));
		speedReload = (4f - (0.2f * gameManager.propsShotgun[3]));
		// The default 5 pellets are overwritten: 4 plus the upgrade level, so level 2 fires 6.
		qtdShells = 4 + gameManager.propsShotgun[4];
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
			if ((!isreload && (Input.GetAxis("Fire1") != 0) && tfire >= fireRate && (actualBullets > 0)))
			{
				if ((animate != string.Empty))
				{
					animation[animate].time = 0f;
					animation.Play(animate);
				}
				flashObj.SendMessage("piscar");
				tfire = 0f;
				// On every shot the vector points opposite the weapon's forward direction, with
				// length 2.
				dronePlayer.droneObj.SendMessage("empurrar", (transform.forward * -2f));
				audio.PlayOneShot(soms[0]);
				for (int i = 0; (i < qtdShells); i++)
				{
					bulletInstantiated = (UnityEngine.Object.Instantiate(bala, positBala.position, Quaternion.Euler((positBala.eulerAngles + new Vector3(0f, UnityEngine.Random.Range(-rndRotBullet, rndRotBullet), 0f)))) as GameObject);
					rndPos = UnityEngine.Random.Range(-0.2f, 0.2f);
					// Each pellet is moved in its own local space, up to 0.25 sideways and 0.2
					// forward or back, so the pellets don't all start at one point.
					bulletInstantiated.transform.Translate(UnityEngine.Random.Range(-0.25f, 0.25f), 0f, rndPos);
				}
				// One shell is spent per trigger pull regardless of pellet count.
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
