/*
 * Runs a charged shot on Fire2, with its own magazine and reload. Start sets stats from
 * gameManager.propsRbemp and makes the first shot available at once. A press starts a one-second
 * charge that fades in fakeBall's tint and spins its grandparent. When the charge ends, the
 * projectile and a fogoTiro effect are spawned and one round is spent. The shot timer then
 * restarts and an 'empurrar' message may go to the drone. Reloading works as in the other weapons
 * but cannot start mid-charge.
 */
using System;
using UnityEngine;


[Serializable]
public class rbemp : MonoBehaviour
{
	public Renderer rendererGui;
	public GameObject bala;
	public AudioClip[] soms;
	public GameObject fogoTiro;
	public GameObject fakeBall;
	public Transform positBala;
	public int dano;
	public float fireRate;
	public float rndRotBullet = 3f;
	public float speedReload;
	public int bpc;
	public float forcaRecuo;
	public float veloxFade;
	private float tfire;
	private int actualBullets;
	private int indexCano;
	private float treload;
	private bool isreload;
	private GameObject balaObj;
	private Material mat;
	private Color ColorSet;
	private Color initColor;
	private float delayAttack;
	private bool atacando;
	private bool esvaziamos;

	public virtual void Start()
	{
		// Example: propsRbemp = {2, 1, 3, 4} gives 12000 damage, 2 rounds, 7 s between shots and a
		// 22 s reload.
		dano = 10000 + (1000 * gameManager.propsRbemp[0]);
		gameManager.drbemp = dano;
		bpc = 1 + gameManager.propsRbemp[1];
		fireRate = 10 - gameManager.propsRbemp[2];
		speedReload = 30 - (2 * gameManager.propsRbemp[3]);
		actualBullets = bpc;
		tfire = fireRate;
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
				esvaziamos = false;
				rendererGui.material.color = new Color(0f, 0f, 1f, 0.77f);
			}
			// A started charge always completes. Starting one needs a loaded round, and manual
			// reload is blocked while charging, so isreload cannot become true mid-charge.
			if ((atacando && !isreload))
			{
				delayAttack += Time.deltaTime;
				ColorSet.a = (ColorSet.a + (Time.deltaTime * veloxFade));
				mat.SetColor("_TintColor", ColorSet);
				fakeBall.transform.parent.parent.Rotate(0f, 0f, (100f * Time.deltaTime));
				if ((delayAttack > 1f))
				{
					audio.Stop();
					audio.PlayOneShot(soms[1]);
					UnityEngine.Object.Instantiate(bala, positBala.position, positBala.rotation);
					balaObj = (UnityEngine.Object.Instantiate(fogoTiro, positBala.position, positBala.rotation) as GameObject);
					balaObj.transform.parent = transform;
					actualBullets--;
					ColorSet.a = 0;
					mat.SetColor("_TintColor", ColorSet);
					// tfire restarts at release, so successive shots are at least fireRate plus
					// the one-second charge apart.
					tfire = 0f;
					atacando = false;
					if ((forcaRecuo != 0))
					{
						dronePlayer.droneObj.SendMessage("empurrar", (transform.forward * forcaRecuo));
					}
					fakeBall.renderer.enabled = false;
				}
			}
			else if ((!atacando && !isreload && (Input.GetAxis("Fire2") != 0) && tfire >= fireRate && (actualBullets > 0)))
			{
				delayAttack = 0f;
				atacando = true;
				audio.PlayOneShot(soms[0]);
				fakeBall.renderer.enabled = true;
			}
			if ((!atacando && !isreload && (Input.GetAxis("Reload") != 0) && (actualBullets < bpc)))
			{
				isreload = true;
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
		mat = fakeBall.renderer.material;
		initColor = mat.GetColor("_TintColor");
		ColorSet = initColor;
		ColorSet.a = 0;
		mat.SetColor("_TintColor", ColorSet);
		// Uses the inspector bpc here; Start replaces it with the computed value.
		actualBullets = bpc;
	}
}
