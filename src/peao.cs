/// <summary>
/// Runs a spinning enemy that first moves its parent forward until it exits a "bounds" trigger,
/// then glides between randomly chosen "peaoZada" objects, pausing delayRandom seconds at each.
/// Weapon-tagged triggers deal damage and spawn sparks. Overlap with another "peao" or "inimigo"
/// picks a new target, at most once every 0.5 s. Death by damage or plasma awards cash and destroys
/// the whole root object.
/// </summary>
[System.Serializable]
public class peao : UnityEngine.MonoBehaviour
{
	public int cash = 250;
	public int hp = 1500;
	public bool morto;
	public string state;
	public UnityEngine.GameObject sparkBasico;
	public UnityEngine.GameObject sparkLaser;
	/// <summary>
	/// Seconds spent at each reached point before choosing the next.
	/// </summary>
	public float delayRandom = 1;
	/// <summary>
	/// Lerp fraction per frame. At 10 and about 60 fps it covers roughly 0.16 of the remaining
	/// distance, slowing near the target until the 1-unit check stops it.
	/// </summary>
	public float speedLerp = 10;
	public float speedMove = 6;
	public UnityEngine.GameObject explo;
	public UnityEngine.Transform vertRot;
	public UnityEngine.Transform serra;
	/// <summary>
	/// Current target in arrayCubo, starting at 0.
	/// </summary>
	public int index;
	public UnityEngine.GameObject[] arrayCubo;
	private bool waitTime;
	private float waitFloat;
	/// <summary>
	/// Time since the last bump reaction. It gates OnTriggerStay.
	/// </summary>
	private float delayTimer;

	public virtual void Start()
	{
		arrayCubo = UnityEngine.GameObject.FindGameObjectsWithTag("peaoZada");
	}

	public virtual void LateUpdate()
	{
		// Constant world-space spin of 100°/s. vertRot turns at speedMove °/s and serra at twice
		// that.
		this.transform.Rotate(0, - 100 * UnityEngine.Time.deltaTime, 0, UnityEngine.Space.World);
		vertRot.Rotate(speedMove * UnityEngine.Time.deltaTime, 0, 0);
		serra.Rotate(0, - speedMove * 2 * UnityEngine.Time.deltaTime, 0);
		if (state == "init")
		{
			// Moves the parent rather than this object during entry.
			this.transform.parent.Translate(0, 0, 4 * UnityEngine.Time.deltaTime);
		}
		else if (state == "fight")
		{
			delayTimer += UnityEngine.Time.deltaTime;
			if (waitTime)
			{
				waitFloat += UnityEngine.Time.deltaTime;
				if (waitFloat > delayRandom)
				{
					waitFloat = 0;
					waitTime = false;
					// The new target can equal the current one, which makes the next frame start
					// another wait.
					index = UnityEngine.Random.Range(0, arrayCubo.Length);
				}
			}
			else if (UnityEngine.Vector3.Distance(this.transform.position, arrayCubo[index].transform.position) < 1)
			{
				// Counted as arrived within 1 unit.
				waitTime = true;
			}
			else
			{
				this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, arrayCubo[index].transform.position, speedLerp * UnityEngine.Time.deltaTime);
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
	}

	public virtual void OnTriggerStay(UnityEngine.Collider col)
	{
		if (delayTimer <= 0.5F)
		{
			// Ignores contacts for 0.5 s after the last reaction.
			return;
		}
		if (col.tag == "peao" || col.tag == "inimigo")
		{
			// Retargets without starting a wait, so movement continues toward the new point.
			index = UnityEngine.Random.Range(0, arrayCubo.Length);
			UnityEngine.Object.Instantiate(sparkBasico, (this.transform.position + col.transform.position) * 0.5F, this.transform.rotation);
			delayTimer = 0;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider col)
	{
		// Entry ends the first time a "bounds" trigger is exited.
		if (col.tag == "bounds" && state == "init")
		{
			state = "fight";
		}
	}

	public virtual void addDano(int qtd)
	{
		// Immune during entry. morrer's morto check makes repeated lethal hits harmless.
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
			gameManager.addCash(cash);
			gameManager.minusTarget();
			morto = true;
			UnityEngine.Object.Instantiate(explo, this.transform.position, this.transform.rotation);
			// Destroys the root so the parent moved during entry goes too.
			UnityEngine.Object.Destroy(this.transform.root.gameObject);
		}
	}

	public virtual void plasmaHit()
	{
		// Kills at once regardless of hp. It uses the same explosion and cash as morrer but is
		// ignored during entry.
		if (state != "init" && !morto)
		{
			gameManager.addCash(cash);
			gameManager.minusTarget();
			morto = true;
			UnityEngine.Object.Instantiate(explo, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.transform.root.gameObject);
		}
	}
}
