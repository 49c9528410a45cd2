/// <summary>
/// Runs a walking enemy that enters the arena and then switches each frame between string-named
/// states: chasing the player drone, firing bursts, sidestep and back-off jumps, steering to the
/// nearest "centroStage" object after touching bounds, and jumping apart from overlapping enemies.
/// Start caches the animation states and, after half a second, the drone transform and stage
/// centres, then sets pronto. Until then Update only runs the "init" walk. Trigger callbacks apply
/// weapon damage. Zero hp or plasmaHit awards cash, calls minusTarget, spawns an effect and
/// destroys the object, guarded by morto so this runs once.
/// </summary>
[System.Serializable]
public class AIDroneSpider : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Passed to gameManager.addCash on death by damage or by plasma.
	/// </summary>
	public int cash = 150;
	public int hp = 40;
	/// <summary>
	/// Update reacts to "init", "perseguir", "escapeWall", "rajada", "desencavalar", "esquivar" and
	/// "recuar". "init" is left only when the spider exits a "bounds" trigger.
	/// </summary>
	public string state;
	public UnityEngine.GameObject bala;
	public UnityEngine.GameObject sparkBasico;
	public UnityEngine.GameObject sparkLaser;
	/// <summary>
	/// Maximum yaw spread per shot in degrees. The int Random.Range excludes its maximum, so 3
	/// gives offsets from -3 to 2.
	/// </summary>
	public int randomRotB = 3;
	public UnityEngine.Transform balaPosit;
	public float speedTrack = 10;
	public float speedMove = 6;
	/// <summary>
	/// Seconds between fire rolls while chasing and between shots in a burst.
	/// </summary>
	public float delayTiro = 0.4F;
	public UnityEngine.GameObject explo;
	public UnityEngine.GameObject flyingBot;
	private float distToDrone;
	private UnityEngine.Transform droneTransform;
	private UnityEngine.Vector3 dirToCubo;
	private float distToCubo;
	private UnityEngine.GameObject[] cubos;
	private int indexCubos;
	private float timerShoot;
	private int tirosRajada;
	private bool finishRajada;
	/// <summary>
	/// Set at the end of Start, so state logic never runs before droneTransform and cubos are
	/// filled.
	/// </summary>
	private bool pronto;
	private bool morto;
	/// <summary>
	/// Raw quaternion x component, not an Euler angle. It is written back every frame together with
	/// posY to keep the tilt and height fixed.
	/// </summary>
	private float rotX;
	private float posY;
	/// <summary>
	/// Sign of the last dodge, ±1. It also scales the sideways part of the separation jump, which
	/// is 0 until esquivar first runs.
	/// </summary>
	private int dirEsquiv;
	/// <summary>
	/// OnTriggerStay starts a separation jump only while this is &lt;= 0. It is reset at the end of
	/// the jump and by escaparDaParede.
	/// </summary>
	private float timerDesencav;
	/// <summary>
	/// Both axes come from Mathf.Sign of an int in -2..1. Sign(0) is 1, so -2 and -1 give -1 and 0
	/// and 1 give +1, an even split.
	/// </summary>
	private int dirDesencavX;
	private int dirDesencavZ;
	public UnityEngine.AnimationState aranhandar;
	public UnityEngine.AnimationState aranhatirar;
	public UnityEngine.AnimationState aranhapular;
	public float speedAnim = 1;

	public virtual System.Collections.IEnumerator Start()
	{
		aranhandar = this.animation["aranhandar"];
		aranhatirar = this.animation["aranhatirar"];
		aranhapular = this.animation["aranhapular"];
		aranhandar.speed = 0.98F;
		aranhapular.speed = 0.7F;
		// Delay before reading the drone and stage objects.
		yield return new UnityEngine.WaitForSeconds(0.5F);
		rotX = this.transform.rotation.x;
		posY = this.transform.position.y;
		droneTransform = dronePlayer.droneObj.transform;
		cubos = UnityEngine.GameObject.FindGameObjectsWithTag("centroStage");
		pronto = true;
	}

	public virtual void Update()
	{
		if (state == "init")
		{
			// Walks forward during entry even before pronto is set.
			this.transform.Translate(0, 0, 5 * UnityEngine.Time.deltaTime);
			this.animation.CrossFade("aranhandar", 0.1F);
		}
		if (!morto && pronto)
		{
			{
				UnityEngine.Quaternion rotation = this.transform.rotation;
				rotation.x = rotX;
				this.transform.rotation = rotation;
				UnityEngine.Vector3 position = this.transform.position;
				position.y = posY;
				this.transform.position = position;
			}
			// Drives the close-range decision in "perseguir".
			distToDrone = UnityEngine.Vector3.Distance(this.transform.position, droneTransform.position);
			if (state == "perseguir")
			{
				timerShoot += UnityEngine.Time.deltaTime;
				this.animation.CrossFade("aranhandar", 0.1F);
				// LookRotation of the negated offset faces the drone. With speedTrack 10 at about
				// 60 fps, each frame turns roughly 0.16 of the remaining angle.
				this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation((this.transform.position - droneTransform.position) * - 1), speedTrack * UnityEngine.Time.deltaTime);
				if (timerShoot > delayTiro)
				{
					timerShoot = 0;
					// Range(0,100) yields 0..99, so only 91..99 fire: a 9% chance per roll, one
					// roll every delayTiro seconds.
					if (UnityEngine.Random.Range(0, 100) > 90)
					{
						atirar();
					}
				}
				// Rolls every frame within 9 units: 40% burst, then a second independent roll
				// gives dodge 0.6×0.7 = 42% and back-off 18%. esquivar changes state only after
				// its coroutine resumes, so rolls can repeat meanwhile.
				if (distToDrone < 9F)
				{
					if (UnityEngine.Random.Range(0, 100) < 40)
					{
						rajada();
					}
					else if (UnityEngine.Random.Range(0, 100) < 70)
					{
						StartCoroutine(esquivar(0));
					}
					else
					{
						recuar();
					}
				}
				else
				{
					this.transform.Translate(0, 0, speedMove * UnityEngine.Time.deltaTime);
				}
			}
			else if (state == "escapeWall")
			{
				this.animation.CrossFade("aranhandar", 0.2F);
				// Steers toward the stage centre chosen by escaparDaParede and dodges once within
				// 6 units of it.
				this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation((this.transform.position - cubos[indexCubos].transform.position) * - 1), speedTrack * UnityEngine.Time.deltaTime);
				this.transform.Translate(0, 0, speedMove * UnityEngine.Time.deltaTime);
				if (UnityEngine.Vector3.Distance(this.transform.position, cubos[indexCubos].transform.position) <= 6)
				{
					StartCoroutine(esquivar(0));
				}
			}
			else if (state == "rajada")
			{
				this.animation.CrossFade("aranhatirar", 0.1F);
				timerShoot += UnityEngine.Time.deltaTime;
				// Fires three shots, each at least delayTiro apart. On the next tick it sets
				// finishRajada and dodges after 0.5 s, keeping the firing animation until then.
				if (!finishRajada && timerShoot > delayTiro)
				{
					timerShoot = 0;
					if (tirosRajada >= 3)
					{
						finishRajada = true;
						StartCoroutine(esquivar(0.5F));
					}
					else if (tirosRajada < 3)
					{
						atirar();
					}
				}
			}
			else if (state == "desencavalar")
			{
				this.animation.CrossFade("aranhapular", 0.1F);
				// Moves only during the 0.5–0.8 span of the jump clip at 12 units/s. The X part
				// also scales by dirEsquiv.
				if (aranhapular.normalizedTime > 0.5F && aranhapular.normalizedTime < 0.8F)
				{
					this.transform.Translate(dirDesencavX * 12 * UnityEngine.Time.deltaTime * dirEsquiv, 0, 12 * dirDesencavZ * UnityEngine.Time.deltaTime);
				}
				timerDesencav += UnityEngine.Time.deltaTime;
				if (aranhapular.normalizedTime >= 1)
				{
					timerDesencav = 0;
					// Rewinds the clip so the next jump starts from its beginning.
					aranhapular.time = 0;
					state = "perseguir";
				}
			}
			else if (state == "esquivar")
			{
				this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation((this.transform.position - droneTransform.position) * - 1), 10 * UnityEngine.Time.deltaTime);
				this.animation.Play("aranhapular");
				if (aranhapular.normalizedTime > 0.5F && aranhapular.normalizedTime < 0.8F)
				{
					// Sidestep along local X, direction set by dirEsquiv.
					this.transform.Translate(- 12 * UnityEngine.Time.deltaTime * dirEsquiv, 0, 0);
				}
				if (aranhapular.normalizedTime >= 1)
				{
					state = "perseguir";
				}
			}
			else if (state == "recuar")
			{
				this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation((this.transform.position - droneTransform.position) * - 1), 10 * UnityEngine.Time.deltaTime);
				this.animation.Play("aranhapular");
				if (aranhapular.normalizedTime > 0.5F && aranhapular.normalizedTime < 0.8F)
				{
					this.transform.Translate(0, 0, - 12 * UnityEngine.Time.deltaTime);
				}
				if (aranhapular.normalizedTime >= 1)
				{
					// A back-off jump always ends by starting a burst.
					aranhapular.time = 0;
					rajada();
				}
			}
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider col)
	{
		if (!morto)
		{
			if (col.tag == "basicCannon")
			{
				addDano(gameManager.dbasicCannon);
				// Spark at the midpoint between the spider and the projectile. Laser tags use
				// sparkLaser and others sparkBasico; the projectile is always destroyed.
				UnityEngine.Object.Instantiate(sparkBasico, (this.transform.position + col.transform.position) * 0.5F, this.transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if (col.tag == "smg")
			{
				addDano(gameManager.dsmg);
				UnityEngine.Object.Instantiate(sparkBasico, (this.transform.position + col.transform.position) * 0.5F, this.transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if (col.tag == "shotgun")
			{
				addDano(gameManager.dshotgun);
				UnityEngine.Object.Instantiate(sparkBasico, (this.transform.position + col.transform.position) * 0.5F, this.transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if (col.tag == "superCannon")
			{
				addDano(gameManager.dsuperCannon);
				UnityEngine.Object.Instantiate(sparkBasico, (this.transform.position + col.transform.position) * 0.5F, this.transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if (col.tag == "laser")
			{
				addDano(gameManager.dlaser);
				UnityEngine.Object.Instantiate(sparkLaser, (this.transform.position + col.transform.position) * 0.5F, this.transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
			else if (col.tag == "triLaser")
			{
				addDano(gameManager.dtriLaser);
				UnityEngine.Object.Instantiate(sparkLaser, (this.transform.position + col.transform.position) * 0.5F, this.transform.rotation);
				UnityEngine.Object.Destroy(col.gameObject);
			}
		}
		// Checked even when dead. It is skipped during "init" so the entry walk can cross the
		// boundary.
		if (col.tag == "bounds" && state != "init")
		{
			escaparDaParede();
		}
	}

	public virtual void OnTriggerStay(UnityEngine.Collider col)
	{
		if (state != "init" && col.tag == "inimigo" && state != "desencavalar" && timerDesencav <= 0)
		{
			// Random.Range(-2,2) gives -2..1, so each sign is equally likely.
			dirDesencavX = (int)UnityEngine.Mathf.Sign(UnityEngine.Random.Range(- 2, 2));
			dirDesencavZ = (int)UnityEngine.Mathf.Sign(UnityEngine.Random.Range(- 2, 2));
			state = "desencavalar";
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider col)
	{
		if (col.tag == "bounds" && state == "init")
		{
			state = "perseguir";
		}
	}

	/// <summary>
	/// Kills at once regardless of hp and leaves a flyingBot wreck instead of an explosion. Ignored
	/// during entry.
	/// </summary>
	public virtual void plasmaHit()
	{
		if (state != "init" && !morto)
		{
			gameManager.addCash(cash);
			gameManager.minusTarget();
			morto = true;
			UnityEngine.Object.Instantiate(flyingBot, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void escaparDaParede()
	{
		float length;
		// Starting at infinity makes the first centre always win. Ties keep the earlier index.
		distToCubo = float.PositiveInfinity;
		for (int i = 0; i < cubos.Length; i++)
		{
			length = UnityEngine.Vector3.Distance(this.transform.position, cubos[i].transform.position);
			if (length < distToCubo)
			{
				distToCubo = length;
				indexCubos = i;
			}
		}
		timerDesencav = 0;
		state = "escapeWall";
	}

	public virtual void addDano(int qtd)
	{
		// Immune during entry. hp may go below zero, and morrer's morto check stops repeat
		// rewards.
		if (state != "init")
		{
			hp = hp - qtd;
			if (hp <= 0)
			{
				morrer();
			}
		}
	}

	public virtual void morrer()
	{
		if (!morto)
		{
			morto = true;
			gameManager.addCash(cash);
			gameManager.minusTarget();
			UnityEngine.Object.Instantiate(explo, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void rajada()
	{
		// Resets the burst counter, since atirar increments it.
		tirosRajada = 0;
		finishRajada = false;
		state = "rajada";
	}

	public virtual System.Collections.IEnumerator esquivar(float del)
	{
		// With del 0, WaitForSeconds still resumes on a later frame.
		yield return new UnityEngine.WaitForSeconds(del);
		aranhapular.normalizedTime = 0;
		// Random.Range(-10,10) yields -10..9. Sign maps ten values to -1 and ten (0..9) to +1.
		dirEsquiv = (int)UnityEngine.Mathf.Sign(UnityEngine.Random.Range(- 10, 10));
		state = "esquivar";
	}

	public virtual void recuar()
	{
		aranhapular.normalizedTime = 0;
		state = "recuar";
	}

	public virtual void atirar()
	{
		tirosRajada++;
		// Spawns at balaPosit, yawed by a random offset within randomRotB.
		UnityEngine.Object.Instantiate(bala, balaPosit.position, UnityEngine.Quaternion.Euler(balaPosit.eulerAngles + new UnityEngine.Vector3(0, UnityEngine.Random.Range(-randomRotB, randomRotB), 0)));
		timerShoot = 0;
	}
}
