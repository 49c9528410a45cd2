/*
 * Drives a walking enemy whose states are tied to four animation clips. It walks in during "init",
 * then chases the player. Within distToAttack it picks either a crush or a kick, and each attack
 * turns on its hit collider object for the second half of its clip. Start hides both collider
 * objects, caches the clip states, then waits half a second before caching the player and the
 * stage-centre objects and setting pronto. Each attack clip ends through perseguir(), and so does
 * the detour toward a random stage centre taken when overlapping another "inimigo"; perseguir()
 * rewinds the attack clips, hides the colliders and restarts the attack delay.
 */
using System;
[System.Serializable]
public class AIDronePezao : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Index 0 is the footstep clip and index 1 the crush clip, so at least two entries are read.
    /// </summary>
    public UnityEngine.AudioClip[] soms;
    /// <summary>
    /// Amount handed to gameManager.addCash on either death path.
    /// </summary>
    public int cash = 500;
    public int hp = 40;
    public string state;
    /// <summary>
    /// Activated for the second half of the crush clip, then deactivated by perseguir() or crush().
    /// </summary>
    public UnityEngine.GameObject ColCab;
    /// <summary>
    /// Activated for the second half of the kick clip, then deactivated by perseguir() or chutar().
    /// </summary>
    public UnityEngine.GameObject ColPe;
    public UnityEngine.GameObject sparkBasico;
    public UnityEngine.GameObject sparkLaser;
    public float speedTrack = 10;
    public float speedMove = 6;
    /// <summary>
    /// Below this distance the walker stops advancing and may attack.
    /// </summary>
    public float distToAttack = 4.5f;
    public UnityEngine.GameObject explo;
    /// <summary>
    /// Filled in Start from the Animation component by clip name; writing .time rewinds a clip, and
    /// normalizedTime drives state exits.
    /// </summary>
    public UnityEngine.AnimationState patandar;
    public UnityEngine.AnimationState patacar;
    public UnityEngine.AnimationState patachutar;
    public UnityEngine.AnimationState pataparar;
    private float distToDrone;
    private UnityEngine.Transform droneTransform;
    private UnityEngine.GameObject[] cubos;
    private float distToCubo;
    private bool pronto;
    private float rotX;
    private float posY;
    private bool morto;
    /// <summary>
    /// Here an index into cubos, drawn from 0 to 3, not a direction.
    /// </summary>
    private int dirDesencav;
    private float timerDesencav;
    /// <summary>
    /// Seconds since the last perseguir() call; attacks wait until it passes 1.
    /// </summary>
    private float delayStates;
    /// <summary>
    /// Limits attack rolls to one per second; reset only when an attack is chosen.
    /// </summary>
    private float delayRandom;

    public virtual System.Collections.IEnumerator Start()
    {
        // Both hit collider objects start inactive so they only hurt during an attack's second
        // half.
        this.ColCab.active = false;
        this.ColPe.active = false;
        // Legacy Animation indexer by clip name; the names must match the clips on the component.
        this.patandar = this.animation["patandar"];
        this.patacar = this.animation["patacar"];
        this.patachutar = this.animation["patachutar"];
        this.pataparar = this.animation["pataparar"];
        // Uma gambiarra, enquanto o lerp nao finaliza a AI do AIDroneInfo, ela random gira em Y pq o lerp nao consegue passar do 180
        this.rotX = this.transform.rotation.x;
        // Captured before the wait and written back every frame in Update.
        this.posY = this.transform.position.y;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // dronePlayer.droneObj must exist by now; droneTransform is read every AI frame.
        this.droneTransform = dronePlayer.droneObj.transform;
        this.cubos = UnityEngine.GameObject.FindGameObjectsWithTag("centroStage");
        this.pronto = true;
    }
    
    public virtual void Update()
    {
        // Setando o Y e X
        UnityEngine.Quaternion rotacaoX = this.transform.rotation;
        // Zeroes the quaternion's x and then z, leaving y and w, which is a turn about the
        // vertical axis only.
        rotacaoX.x = 0;
        this.transform.rotation = rotacaoX;
        UnityEngine.Quaternion rotacaoZ = this.transform.rotation;
        rotacaoZ.z = 0;
        this.transform.rotation = rotacaoZ;
        UnityEngine.Vector3 posicao = this.transform.position;
        // Height is pinned every frame, even before pronto and during init.
        posicao.y = this.posY;
        this.transform.position = posicao;
        // AndocaoajaAndandooooo
        if (this.state == "init")
        {
            // Fixed 5 units per second entry walk with the walk clip, until OnTriggerExit leaves
            // "bounds".
            this.transform.Translate(0, 0, (5 * UnityEngine.Time.deltaTime));
            this.animation.CrossFade("patandar", 0.1f);
        }
        // Update da AI
        if ((!this.morto && this.pronto))
        {
            // Rotacao da animacao
            this.delayRandom += UnityEngine.Time.deltaTime;
            // Rewinds the walk clip by hand after each cycle, so the step-sound windows see
            // normalizedTime in 0..1; during desencavalar it runs on, so that state's one-cycle
            // timeout can see it pass 1.
            if (((this.patandar.normalizedTime >= 1) && (this.state != "desencavalar")))
            {
                // Rewinding by time rather than relying on wrap mode is what keeps normalizedTime
                // inside one cycle.
                this.patandar.time = 0;
            }
            // Distancia do target
            this.distToDrone = UnityEngine.Vector3.Distance(this.transform.position, this.droneTransform.position);
            // Counts from the last perseguir() call, which resets it.
            this.delayStates += UnityEngine.Time.deltaTime;
            // Modos
            // In case of: "perseguir"
            if (this.state == "perseguir")
            {
                // Turns partway toward the player each frame; (position - target) * -1 points from
                // the walker to the player.
                this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(((this.transform.position - this.droneTransform.position) * -1)), (this.speedTrack * UnityEngine.Time.deltaTime));
                // Sons de passos; a step already playing is not restarted.
                if (!this.audio.isPlaying && (((this.patandar.normalizedTime > 0.2f) && (this.patandar.normalizedTime < 0.3f)) || ((this.patandar.normalizedTime > 0.7f) && (this.patandar.normalizedTime < 0.8f))))
                {
                    // Plays a step at 20 to 30 percent and at 70 to 80 percent of the walk cycle,
                    // with pitch between 0.8 and 1.
                    this.audio.clip = this.soms[0];
                    this.audio.pitch = UnityEngine.Random.Range(0.8f, 1f);
                    this.audio.Play();
                }
                // Logica com o target
                if ((this.distToDrone >= this.distToAttack))
                {
                    // Keeps walking while at or beyond distToAttack.
                    this.transform.Translate(0, 0, (this.speedMove * UnityEngine.Time.deltaTime));
                    this.animation.CrossFade("patandar", 0.1f);
                }
                else
                {
                    // In range and more than a second after perseguir(): once per second,
                    // Random.Range(0, 10) values 0 to 4 start a crush and 5 to 9 a kick.
                    if (((this.distToDrone < this.distToAttack) && (this.delayStates > 1)))
                    {
                        if ((this.delayRandom >= 1))
                        {
                            this.delayRandom = 0;
                            if ((UnityEngine.Random.Range(0, 10) < 5))
                            {
                                this.patacar.time = 0;
                                this.crush();
                            }
                            else
                            {
                                this.patachutar.time = 0;
                                this.chutar();
                            }
                        }
                    }
                    else
                    {
                        if ((this.distToDrone < this.distToAttack))
                        {
                            // In range but still within the first second after perseguir(): plays
                            // the idle clip.
                            this.animation.CrossFade("pataparar", 0.1f);
                        }
                    }
                }
            }
            else
            {
                // In case of: "crush"
                if (this.state == "crush")
                {
                    // Crossfades every frame; the head collider object turns on at half the clip,
                    // and at the end perseguir() turns it off again.
                    this.animation.CrossFade("patacar", 0.1f);
                    if ((this.patacar.normalizedTime >= 1))
                    {
                        this.ColCab.active = false;
                        this.perseguir();
                    }
                    else
                    {
                        if ((this.patacar.normalizedTime >= 0.5f))
                        {
                            this.ColCab.active = true;
                        }
                    }
                    // The crush sound plays once, in the 50 to 60 percent window, only if nothing
                    // else is playing.
                    if (!this.audio.isPlaying)
                    {
                        if ((this.patacar.normalizedTime > 0.5f))
                        {
                            if ((this.patacar.normalizedTime < 0.6f))
                            {
                                this.audio.clip = this.soms[1];
                                this.audio.Play();
                            }
                        }
                    }
                }
                else
                {
                    // In case of: "chutar"
                    if (this.state == "chutar")
                    {
                        // Same timing as the crush with the foot collider object, and no sound.
                        this.animation.CrossFade("patachutar", 0.1f);
                        if ((this.patachutar.normalizedTime >= 1))
                        {
                            this.ColPe.active = false;
                            this.perseguir();
                        }
                        else
                        {
                            if ((this.patachutar.normalizedTime >= 0.5f))
                            {
                                this.ColPe.active = true;
                            }
                        }
                    }
                    else
                    {
                        // In case of: "desencavalar"
                        if (this.state == "desencavalar")
                        {
                            // Turns and walks toward cubos[dirDesencav], which needs at least four
                            // stage-centre objects. It ends within 5 units or when the unrewound
                            // walk clip passes one cycle.
                            this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(((this.transform.position - this.cubos[this.dirDesencav].transform.position) * -1)), (this.speedTrack * UnityEngine.Time.deltaTime));
                            this.timerDesencav += UnityEngine.Time.deltaTime;
                            // Movimento
                            this.transform.Translate(0, 0, (this.speedMove * UnityEngine.Time.deltaTime));
                            this.animation.CrossFade("patandar", 0.1f);
                            if ((((UnityEngine.Vector3.Distance(this.transform.position, this.cubos[this.dirDesencav].transform.position) <= 5) || (this.patandar.normalizedTime > 1))))
                            {
                                this.timerDesencav = 0;
                                this.perseguir();
                            }
                        }
                    }
                }
            }
        }
    }
    
    // ============= FUNCOES E CALLBACKS
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        // MAIOR paiorando lubulubu de layers padra na O.O.P
        if (!this.morto)
        {
            // Weapon tags map to damage values from gameManager; a spark spawns halfway between
            // walker and projectile, and the projectile is destroyed. The two laser tags use
            // sparkLaser.
            if ((col.tag == "basicCannon"))
            {
                this.addDano(gameManager.dbasicCannon);
                UnityEngine.Object.Instantiate(this.sparkBasico, ((this.transform.position + col.transform.position) * 0.5f), this.transform.rotation);
                UnityEngine.Object.Destroy(col.gameObject);
            }
            else
            {
                if ((col.tag == "smg"))
                {
                    this.addDano(gameManager.dsmg);
                    UnityEngine.Object.Instantiate(this.sparkBasico, ((this.transform.position + col.transform.position) * 0.5f), this.transform.rotation);
                    UnityEngine.Object.Destroy(col.gameObject);
                }
                else
                {
                    if ((col.tag == "shotgun"))
                    {
                        this.addDano(gameManager.dshotgun);
                        UnityEngine.Object.Instantiate(this.sparkBasico, ((this.transform.position + col.transform.position) * 0.5f), this.transform.rotation);
                        UnityEngine.Object.Destroy(col.gameObject);
                    }
                    else
                    {
                        if ((col.tag == "superCannon"))
                        {
                            this.addDano(gameManager.dsuperCannon);
                            UnityEngine.Object.Instantiate(this.sparkBasico, ((this.transform.position + col.transform.position) * 0.5f), this.transform.rotation);
                            UnityEngine.Object.Destroy(col.gameObject);
                        }
                        else
                        {
                            if ((col.tag == "laser"))
                            {
                                this.addDano(gameManager.dlaser);
                                UnityEngine.Object.Instantiate(this.sparkLaser, ((this.transform.position + col.transform.position) * 0.5f), this.transform.rotation);
                                UnityEngine.Object.Destroy(col.gameObject);
                            }
                            else
                            {
                                if ((col.tag == "triLaser"))
                                {
                                    this.addDano(gameManager.dtriLaser);
                                    UnityEngine.Object.Instantiate(this.sparkLaser, ((this.transform.position + col.transform.position) * 0.5f), this.transform.rotation);
                                    UnityEngine.Object.Destroy(col.gameObject);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    public virtual void OnTriggerStay(UnityEngine.Collider col)
    {
        // Overlap with another "inimigo" is ignored during attacks, init and an ongoing
        // "desencavalar".
        if (((this.state != "chutar") && (this.state != "crush")))
        {
            if ((this.state != "init"))
            {
                if ((col.tag == "inimigo"))
                {
                    if ((this.state != "desencavalar"))
                    {
                        if ((this.timerDesencav <= 0))
                        {
                            // Int Random.Range(0, 4) yields 0 to 3; the walk clip is rewound so
                            // the one-cycle timeout starts fresh.
                            this.dirDesencav = UnityEngine.Random.Range((0), (4));
                            this.patandar.time = 0;
                            this.state = "desencavalar";
                        }
                    }
                }
            }
        }
    }
    
    public virtual void OnTriggerExit(UnityEngine.Collider col)
    {
        if ((col.tag == "bounds"))
        {
            if ((this.state == "init"))
            {
                // Leaving the "bounds" trigger ends the entry walk and starts the chase.
                this.state = "perseguir";
            }
        }
    }
    
    public virtual void addDano(int qtd)
    {
        // Hits taken during "init" are ignored; zero or less hp calls morrer.
        if ((this.state != "init"))
        {
            this.hp -= qtd;
            if ((this.hp <= 0))
            {
                this.morrer();
            }
        }
    }
    
    public virtual void morrer()
    {
        // The morto guard makes several lethal hits in one frame pay cash and call minusTarget
        // only once.
        if (!this.morto)
        {
            gameManager.addCash(this.cash);
            gameManager.minusTarget();
            this.morto = true;
            UnityEngine.Object.Instantiate(this.explo, this.transform.position, this.transform.rotation);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    public virtual void plasmaHit()
    {
        // Kills at once regardless of hp, with the same explosion as morrer, but not during
        // "init".
        if (((this.state != "init") && !this.morto))
        {
            gameManager.addCash(this.cash);
            gameManager.minusTarget();
            this.morto = true;
            UnityEngine.Object.Instantiate(this.explo, this.transform.position, this.transform.rotation);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    /// <summary>
    /// Single return path from crush, chutar and desencavalar. It rewinds both attack clips so the
    /// next attack starts at zero, hides both collider objects, and restarts the one-second attack
    /// delay.
    /// </summary>
    public virtual void perseguir()
    {
        this.patacar.time = 0;
        this.patachutar.time = 0;
        this.ColCab.active = false;
        this.ColPe.active = false;
        this.state = "perseguir";
        this.delayStates = 0;
    }
    
    public virtual void chutar()
    {
        // Rewinds the kick clip and keeps the foot collider object off until Update reaches half
        // the clip.
        this.patachutar.time = 0;
        this.ColPe.active = false;
        this.state = "chutar";
    }
    
    public virtual void crush()
    {
        // Rewinds the crush clip and keeps the head collider object off until Update reaches half
        // the clip.
        this.patacar.time = 0;
        this.ColCab.active = false;
        this.state = "crush";
    }
}
