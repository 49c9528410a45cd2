/*
 * Controls an enemy tank through a string state. In "init" it drives straight ahead and ignores
 * damage until it leaves the "bounds" trigger. In "andar" it steers toward "centroStage" objects,
 * turns its torso toward the drone and fires in bursts; from there it may switch to "rajada", a
 * six-second spin while firing, and then return. Hits arrive through trigger contacts with tagged
 * projectiles or through plasmaHit. The first time hp reaches zero, it pays cash, reports to
 * gameManager, explodes and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class roboTanque : MonoBehaviour
{
	public int cash = 4000;
	public int hp = 15000;
	public bool morto;
	public string state;
	public GameObject bala;
	public GameObject sparkBasico;
	public GameObject sparkLaser;
	public int randomRotB = 3;
	public Transform[] balaPosit;
	public Renderer[] balaFlash;
	public float speedTrack = 10f;
	public float speedMove = 6f;
	public float delayTiro = 0.4f;
	public GameObject explo;
	public Vector2 speedEsteira;
	public Renderer esteira;
	public Transform torso;
	public Transform rodaF;
	public Transform rodaT;
	private float timerTiro;
	private float randomTiro;
	private int indexTiro;
	private Transform droneTransform;
	private bool pronto;
	private GameObject[] cubos;
	private int cuboIndex;
	private float distToCubo;
	private float delayStates;
	private float veloxRotTorso;
	private float timerSom;
	private Quaternion quaTorso;
	private float[] flashAlpha = new float[2];

	public virtual IEnumerator Start()
	{
		// The AI waits a tenth of a second before caching the drone and waypoints; pronto keeps
		// Update's AI branch off until then.
		yield return new WaitForSeconds(0.1f);
		droneTransform = dronePlayer.droneObj.transform;
		pronto = true;
		cubos = GameObject.FindGameObjectsWithTag("centroStage");
		// Random.Range with ints excludes the upper bound, so this picks 0 to 3 and needs at least
		// four tagged objects.
		cuboIndex = UnityEngine.Random.Range(0, 4);
	}

	public virtual void Update()
	{
		timerSom += Time.deltaTime;
		// This driving block runs regardless of pronto or morto, so the tank rolls forward from
		// its first frame.
		if ((state == "init"))
		{
			esteira.material.mainTextureOffset = (esteira.material.mainTextureOffset + (speedEsteira * Time.deltaTime));
			esteira.material.SetTextureOffset("_BumpMap", esteira.material.mainTextureOffset);
			rodaF.Rotate((speedMove * 50f * Time.deltaTime), 0f, 0f);
			rodaT.Rotate((speedMove * 50f * Time.deltaTime), 0f, 0f);
			transform.Translate(0f, 0f, (speedMove * Time.deltaTime));
		}
		if (!morto && pronto)
		{
			Quaternion torsoRot = torso.rotation;
			// Zeroing the quaternion's x and z each frame keeps the torso turning only about the
			// vertical axis.
			torsoRot.x = 0f;
			torso.rotation = torsoRot;
			torsoRot = torso.rotation;
			torsoRot.z = 0f;
			torso.rotation = torsoRot;
			// Barrel flashes fade at 3 per second, so the 0.35 set by atira is gone in about 0.12
			// s.
			flashAlpha[0] = (flashAlpha[0] - (3f * Time.deltaTime));
			flashAlpha[1] = (flashAlpha[1] - (3f * Time.deltaTime));
			balaFlash[0].material.SetColor("_TintColor", new Color(1f, 0.2f, 0.13f, flashAlpha[0]));
			balaFlash[1].material.SetColor("_TintColor", new Color(1f, 0.2f, 0.13f, flashAlpha[1]));
			if ((state == "andar"))
			{
				if ((timerSom > 0.34f))
				{
					audio.Play();
					timerSom = 0f;
				}
				delayStates += Time.deltaTime;
				timerTiro += Time.deltaTime;
				randomTiro += Time.deltaTime;
				// timerTiro cycles over 6 s: there is a shot every delayTiro seconds during the
				// first 5 s, then a 1 s pause.
				if ((timerTiro > 6f))
				{
					timerTiro = 0f;
				}
				else if (((timerTiro < 5f) && (randomTiro > delayTiro)))
				{
					atira();
					randomTiro = 0f;
				}
				esteira.material.mainTextureOffset = (esteira.material.mainTextureOffset + (speedEsteira * Time.deltaTime));
				esteira.material.SetTextureOffset("_BumpMap", esteira.material.mainTextureOffset);
				rodaF.Rotate((speedMove * 50f * Time.deltaTime), 0f, 0f);
				rodaT.Rotate((speedMove * 50f * Time.deltaTime), 0f, 0f);
				transform.Translate(0f, 0f, (speedMove * Time.deltaTime));
				distToCubo = Vector3.Distance(transform.position, cubos[cuboIndex].transform.position);
				if ((distToCubo < 3f))
				{
					cuboIndex = UnityEngine.Random.Range(0, 4);
				}
				else
				{
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(((transform.position - cubos[cuboIndex].transform.position) * (-1f))), (speedTrack * Time.deltaTime));
					quaTorso = Quaternion.LookRotation(((torso.position - droneTransform.position) * (-1f)));
					quaTorso.x = 0f;
					quaTorso.z = 0f;
					torso.rotation = Quaternion.Lerp(torso.rotation, quaTorso, (5f * Time.deltaTime));
					Quaternion bodyRot = transform.rotation;
					bodyRot.x = 0f;
					transform.rotation = bodyRot;
					bodyRot = transform.rotation;
					bodyRot.z = 0f;
					transform.rotation = bodyRot;
				}
				// Once per second a draw from 0 to 9 must equal 3, so each check has a 1 in 10
				// chance to start a burst; delayStates is already 0 when rajada begins.
				if ((delayStates > 1f))
				{
					delayStates = 0f;
					int sorteio = UnityEngine.Random.Range(0, 10);
					if ((sorteio == 3))
					{
						state = "rajada";
					}
				}
			}
			else if ((state == "rajada"))
			{
				delayStates += Time.deltaTime;
				timerTiro += Time.deltaTime;
				randomTiro += Time.deltaTime;
				torso.Rotate(0f, (veloxRotTorso * Time.deltaTime), 0f);
				if ((randomTiro > 0.2f))
				{
					atira();
					randomTiro = 0f;
				}
				// Spin speed rises by 300 degrees per second during the first second, holds until
				// 5 s and falls during the next second; at 6 s the state returns to andar.
				if ((delayStates < 1f))
				{
					veloxRotTorso += (300f * Time.deltaTime);
				}
				else if ((delayStates > 6f))
				{
					delayStates = 0f;
					state = "andar";
				}
				else if ((delayStates > 5f))
				{
					veloxRotTorso -= (300f * Time.deltaTime);
				}
			}
		}
	}

	public virtual void atira()
	{
		// Alternates the two barrels (indexTiro goes 0, 1, 0, 1), and each shot gets a random
		// whole-degree yaw offset.
		flashAlpha[indexTiro] = 0.35f;
		balaFlash[indexTiro].material.SetColor("_TintColor", new Color(1f, 0.2f, 0.13f, flashAlpha[indexTiro]));
		UnityEngine.Object.Instantiate(bala, balaPosit[indexTiro].position, Quaternion.Euler((balaPosit[indexTiro].eulerAngles + new Vector3(0f, UnityEngine.Random.Range(-randomRotB, randomRotB), 0f))));
		indexTiro++;
		if ((indexTiro > 1))
		{
			indexTiro = 0;
		}
	}

	public virtual void plasmaHit(int qtd)
	{
		// Damage is ignored during init, so the tank cannot be hurt before it exits the bounds
		// trigger.
		if ((state != "init"))
		{
			hp = hp - qtd;
			if (((hp <= 0) && !morto))
			{
				gameManager.addCash(cash);
				gameManager.minusTarget();
				morto = true;
				UnityEngine.Object.Instantiate(explo, transform.position, transform.rotation);
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void addDano(int qtd)
	{
		if ((state != "init"))
		{
			hp = hp - qtd;
			if ((hp <= 0))
			{
				morrer();
			}
		}
	}

	public virtual void morrer()
	{
		// morto makes cash and the target count apply only once, even if several hits land in one
		// frame.
		if (!morto)
		{
			gameManager.addCash(cash);
			gameManager.minusTarget();
			morto = true;
			UnityEngine.Object.Instantiate(explo, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if ((col.tag == "tanque"))
		{
			cuboIndex = UnityEngine.Random.Range(0, 4);
		}
		if (!morto)
		{
			if ((col.tag == "basicCannon"))
			{
				// Damage comes from values stored in gameManager. basicCannon's Start writes
				// dbasicCannon, so at level 0 each hit removes 10 of the default 15000 hp and 1500
				// hits are needed.
				addDano(gameManager.dbasicCannon);
				UnityEngine.Object.Instantiate(sparkBasico, ((transform.position + col.transform.position) * 0.5f), transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if ((col.tag == "smg"))
			{
				addDano(gameManager.dsmg);
				UnityEngine.Object.Instantiate(sparkBasico, ((transform.position + col.transform.position) * 0.5f), transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if ((col.tag == "shotgun"))
			{
				addDano(gameManager.dshotgun);
				UnityEngine.Object.Instantiate(sparkBasico, ((transform.position + col.transform.position) * 0.5f), transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if ((col.tag == "superCannon"))
			{
				addDano(gameManager.dsuperCannon);
				UnityEngine.Object.Instantiate(sparkBasico, ((transform.position + col.transform.position) * 0.5f), transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if ((col.tag == "laser"))
			{
				addDano(gameManager.dlaser);
				UnityEngine.Object.Instantiate(sparkLaser, ((transform.position + col.transform.position) * 0.5f), transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if ((col.tag == "triLaser"))
			{
				addDano(gameManager.dtriLaser);
				UnityEngine.Object.Instantiate(sparkLaser, ((transform.position + col.transform.position) * 0.5f), transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
		}
	}

	public virtual void OnTriggerExit(Collider col)
	{
		// The tank leaves init only on exiting this trigger, which makes it damageable and starts
		// the AI movement.
		if (((col.tag == "bounds") && (state == "init")))
		{
			state = "andar";
		}
	}
}
