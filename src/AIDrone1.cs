/*
 * Drives a flying enemy through a string-keyed state machine that Update steps once per frame. In
 * "init" it flies straight ahead. After that it chases the player's drone, circles it, backs off,
 * fires bursts, and steers toward the nearest stage-centre object after touching a wall. Start
 * waits half a second, then caches the player transform and the "centroStage" objects and sets
 * pronto; the AI part of Update runs only after that. Trigger callbacks switch states and subtract
 * hp. morrer and plasmaHit each check morto before paying cash, so the reward is paid once, and
 * then destroy the object.
 */
using System;
[System.Serializable]
public class AIDrone1 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Amount handed to gameManager.addCash on either death path, morrer or plasmaHit.
    /// </summary>
    public int cash = 100;
    /// <summary>
    /// Hit points; addDano subtracts each hit and calls morrer at zero or below, so a single
    /// 40-damage hit kills from the default 40.
    /// </summary>
    public int hp = 40;
    /// <summary>
    /// Compared by string in Update; the handled values are init, perseguir, recuar, escapeWall,
    /// circunavegar, desencavalar and rajada, and any other value leaves only the height and tilt
    /// pinning running.
    /// </summary>
    public string state;
    public UnityEngine.GameObject bala;
    /// <summary>
    /// Half-range in degrees of random yaw added to each bullet; with int arguments
    /// Random.Range(-3, 3) yields -3 to 2.
    /// </summary>
    public int randomRotB = 3;
    public UnityEngine.Transform balaPosit;
    public UnityEngine.GameObject sparkBasico;
    public UnityEngine.GameObject sparkLaser;
    /// <summary>
    /// Turn rate fed to Quaternion.Lerp as speedTrack * deltaTime, e.g. 10 * 0.016 = 0.16 of the
    /// remaining angle per frame at 60 fps.
    /// </summary>
    public float speedTrack = 10;
    public float speedMove = 6;
    /// <summary>
    /// Seconds between shots while in "rajada".
    /// </summary>
    public float delayTiro = 0.4f;
    public UnityEngine.GameObject explo;
    public UnityEngine.GameObject flyingBot;
    /// <summary>
    /// Distance to the player, refreshed every AI frame before the state branch reads it.
    /// </summary>
    private float distToDrone;
    private UnityEngine.Transform droneTransform;
    /// <summary>
    /// Sideways direction for circling, +1 or -1, rerolled by randomDir.
    /// </summary>
    private int dirCirc = 1;
    /// <summary>
    /// Seconds since the last randomDir call; passing 0.7 triggers the next one.
    /// </summary>
    private float timerDir;
    /// <summary>
    /// Set at the end of Start; until then only the "init" forward motion runs.
    /// </summary>
    private bool pronto;
    /// <summary>
    /// Set once on death so rewards and effects are not repeated by later hits in the same frame.
    /// </summary>
    private bool morto;
    /// <summary>
    /// Time spent in "desencavalar"; it is zero outside that state, which OnTriggerStay uses as the
    /// signal that a new sidestep may begin.
    /// </summary>
    private float timerDesencav;
    private int dirDesencav = 1;
    private UnityEngine.Vector3 dirToCubo;
    private float distToCubo;
    /// <summary>
    /// Index into cubos of the nearest object found by escaparDaParede; "escapeWall" steers toward
    /// it.
    /// </summary>
    private int indexCubos;
    private UnityEngine.GameObject[] cubos;
    /// <summary>
    /// Captured in Start and written back every frame so the drone keeps its initial tilt
    /// component.
    /// </summary>
    private float rotX;
    /// <summary>
    /// Captured in Start and written back every frame so the drone keeps its initial height.
    /// </summary>
    private float posY;
    /// <summary>
    /// Shared by the once-per-second roll in "perseguir", the burst delay in "rajada" and the reset
    /// in atirar.
    /// </summary>
    private float timerShoot;
    /// <summary>
    /// Accumulates only while circling; reset only when a burst is actually started.
    /// </summary>
    private float timerRandomShoot;

    public virtual System.Collections.IEnumerator Start()
    {
        // Uma gambiarra, enquanto o lerp nao finaliza a AI do AIDroneInfo, ela random gira em Y pq o lerp nao consegue passar do 180
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Copies the x component of the rotation quaternion, not an Euler angle, so Update can
        // restore exactly that component.
        this.rotX = this.transform.rotation.x;
        this.posY = this.transform.position.y;
        // dronePlayer.droneObj must exist by now; droneTransform is dereferenced every AI frame.
        this.droneTransform = dronePlayer.droneObj.transform;
        // Holds the objects tagged "centroStage" at this moment; objects tagged later are not
        // seen.
        this.cubos = UnityEngine.GameObject.FindGameObjectsWithTag("centroStage");
        this.pronto = true;
    }
    
    public virtual void Update()
    {
        // AndocaoajaAndandooooo
        if (this.state == "init")
        {
            // Forward motion at a fixed 5 units per second on local z until OnTriggerExit leaves
            // "bounds"; this runs even before pronto is set.
            this.transform.Translate(0, 0, (5 * UnityEngine.Time.deltaTime));
        }
        // Update da AI
        if ((!this.morto && this.pronto))
        {
            // Set Y and X Rotation
            UnityEngine.Quaternion rotacao = this.transform.rotation;
            // Pins the quaternion's x component to the value captured in Start.
            rotacao.x = this.rotX;
            this.transform.rotation = rotacao;
            UnityEngine.Vector3 posicao = this.transform.position;
            // Pins height so translating along a tilted local axis cannot change altitude.
            posicao.y = this.posY;
            this.transform.position = posicao;
            // Measured after the height pin so the state choices use the corrected position.
            this.distToDrone = UnityEngine.Vector3.Distance(this.transform.position, this.droneTransform.position);
            // In case of: "perseguir"
            if (this.state == "perseguir")
            {
                // (position - target) * -1 is the direction from this drone to the player, so
                // LookRotation faces it and Lerp turns partway each frame.
                this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(((this.transform.position - this.droneTransform.position) * -1)), (this.speedTrack * UnityEngine.Time.deltaTime));
                // Advances while 5 or more units away; closer than 5 it switches to circling,
                // which will not chase again until the player is beyond 7.
                if ((this.distToDrone >= 5))
                {
                    this.transform.Translate(0, 0, (this.speedMove * UnityEngine.Time.deltaTime));
                }
                else
                {
                    if ((this.distToDrone < 5))
                    {
                        this.state = "circunavegar";
                    }
                }
                // Once per second rolls Random.Range(0, 10), which yields 0 to 9, and fires on 0,
                // 1 or 2, a 3 in 10 chance.
                this.timerShoot += UnityEngine.Time.deltaTime;
                if ((this.timerShoot > 1))
                {
                    this.timerShoot = 0;
                    if ((UnityEngine.Random.Range(0, 10) <= 2))
                    {
                        this.atirar();
                    }
                }
            }
            else
            {
                // In case of: "recuar"
                if (this.state == "recuar")
                {
                    this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(((this.transform.position - this.droneTransform.position) * -1)), (this.speedTrack * UnityEngine.Time.deltaTime));
                    // Backs away along local z while still facing the player, and resumes circling
                    // once beyond 4 units.
                    this.transform.Translate(0, 0, (this.speedMove * (-UnityEngine.Time.deltaTime)));
                    if ((this.distToDrone > 4))
                    {
                        this.state = "circunavegar";
                    }
                }
                else
                {
                    // In case of: "escapeWall"
                    if (this.state == "escapeWall")
                    {
                        // Turns toward and flies at the stage-centre object chosen by
                        // escaparDaParede, and starts a burst once within 3 units of it.
                        this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(((this.transform.position - this.cubos[this.indexCubos].transform.position) * -1)), (this.speedTrack * UnityEngine.Time.deltaTime));
                        this.transform.Translate(0, 0, (this.speedMove * UnityEngine.Time.deltaTime));
                        if ((UnityEngine.Vector3.Distance(this.transform.position, this.cubos[this.indexCubos].transform.position) <= 3))
                        {
                            this.state = "rajada";
                        }
                    }
                    else
                    {
                        // In case of: "circunavegar"
                        if (this.state == "circunavegar")
                        {
                            this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(((this.transform.position - this.droneTransform.position) * -1)), (this.speedTrack * UnityEngine.Time.deltaTime));
                            // Strafes along local x while facing the player, which moves it around
                            // the player.
                            this.transform.Translate((this.speedMove * this.dirCirc * UnityEngine.Time.deltaTime), 0, 0);
                            this.timerRandomShoot += UnityEngine.Time.deltaTime;
                            // Distance bands: under 4 backs off, over 7 chases, and from 4 to 7 it
                            // stays circling and may start a burst.
                            if ((this.distToDrone < 4))
                            {
                                this.state = "recuar";
                            }
                            else
                            {
                                if ((this.distToDrone > 7))
                                {
                                    this.state = "perseguir";
                                }
                                else
                                {
                                    if ((this.timerRandomShoot > 1))
                                    {
                                        // After a second of circling, each frame rolls 0 to 99 and
                                        // starts a burst on 0 to 20, 21 in 100; a failed roll does
                                        // not reset the timer, so it retries every frame.
                                        if ((UnityEngine.Random.Range(0, 100) <= 20))
                                        {
                                            this.timerRandomShoot = 0;
                                            this.state = "rajada";
                                        }
                                    }
                                }
                            }
                            // Rerolls the strafe direction roughly every 0.7 seconds.
                            this.timerDir += UnityEngine.Time.deltaTime;
                            if ((this.timerDir > 0.7f))
                            {
                                this.randomDir();
                            }
                        }
                        else
                        {
                            // In case of: "desencavalar"
                            if (this.state == "desencavalar")
                            {
                                // Moves forward or back on local z, without turning, for just over
                                // 0.2 seconds, then returns to circling with the timer zeroed.
                                this.transform.Translate(0, 0, (this.speedMove * this.dirDesencav * UnityEngine.Time.deltaTime));
                                this.timerDesencav += UnityEngine.Time.deltaTime;
                                if ((this.timerDesencav > 0.2f))
                                {
                                    this.state = "circunavegar";
                                    this.timerDesencav = 0;
                                }
                            }
                            else
                            {
                                // In case of: "rajada"
                                if (this.state == "rajada")
                                {
                                    // Keeps facing the player and fires every delayTiro seconds;
                                    // after each shot, Random.Range(0, 10) values 0 to 4 end the
                                    // burst, an even chance.
                                    this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(((this.transform.position - this.droneTransform.position) * -1)), (this.speedTrack * UnityEngine.Time.deltaTime));
                                    this.timerShoot += UnityEngine.Time.deltaTime;
                                    if ((this.timerShoot > this.delayTiro))
                                    {
                                        this.atirar();
                                        if ((UnityEngine.Random.Range(0, 10) <= 4))
                                        {
                                            this.timerShoot = 0;
                                            this.state = "perseguir";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    // ============= FUNCOES E CALLBACKS
    public virtual void atirar()
    {
        // Spawns bala at balaPosit with its Euler angles plus a random yaw offset.
        UnityEngine.Object.Instantiate(this.bala, this.balaPosit.position, UnityEngine.Quaternion.Euler((this.balaPosit.eulerAngles + new UnityEngine.Vector3(0, UnityEngine.Random.Range(-this.randomRotB, this.randomRotB), 0))));
        this.timerShoot = 0;
    }
    
    public virtual void randomDir()
    {
        // Random.Range(-10, 10) yields -10 to 9; Mathf.Sign gives -1 for the ten negatives and 1
        // for 0 to 9, so each direction has even odds.
        this.dirCirc = (int)UnityEngine.Mathf.Sign(UnityEngine.Random.Range(-10, 10));
        this.timerDir = 0;
    }
    
    public virtual void plasmaHit()
    {
        // Ignored during "init"; kills at once regardless of hp and leaves flyingBot instead of
        // the explosion.
        if (((this.state != "init") && !this.morto))
        {
            gameManager.addCash(this.cash);
            gameManager.minusTarget();
            this.morto = true;
            UnityEngine.Object.Instantiate(this.flyingBot, this.transform.position, this.transform.rotation);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    public virtual void addDano(int qtd)
    {
        // Hits taken during "init" are ignored.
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
    
    public virtual void escaparDaParede()
    {
        // Linear scan for the nearest cubos entry; the strict < keeps the first of equally near
        // objects.
        this.distToCubo = float.PositiveInfinity;
        float auxDist;
        for (int i = 0; (i < this.cubos.Length); i++)
        {
            auxDist = UnityEngine.Vector3.Distance(this.transform.position, this.cubos[i].transform.position);
            if ((auxDist < this.distToCubo))
            {
                this.distToCubo = auxDist;
                this.indexCubos = i;
            }
        }
        // Zeroing the sidestep timer lets a later overlap start a fresh "desencavalar".
        this.timerDesencav = 0;
        this.state = "escapeWall";
    }
    
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        // MAIOR paiorando lubulubu de layers padra na O.O.P
        if (!this.morto)
        {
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
        // Checked even when morto is set; touching "bounds" after init turns the drone toward the
        // nearest stage centre.
        if ((col.tag == "bounds"))
        {
            if ((this.state != "init"))
            {
                this.escaparDaParede();
            }
        }
    }
    
    public virtual void OnTriggerStay(UnityEngine.Collider col)
    {
        // Overlapping another "inimigo" starts a sidestep in a random direction, except during
        // init, while backing off, or once a sidestep's timer is running.
        if ((this.state != "init"))
        {
            if ((col.tag == "inimigo"))
            {
                if ((this.state != "recuar"))
                {
                    if ((this.timerDesencav <= 0))
                    {
                        this.dirDesencav = (int)UnityEngine.Mathf.Sign(UnityEngine.Random.Range(-10, 10));
                        this.state = "desencavalar";
                    }
                }
            }
        }
    }
    
    public virtual void OnTriggerExit(UnityEngine.Collider col)
    {
        if ((col.tag == "bounds"))
        {
            // Leaving the "bounds" trigger is what ends the entry flight and starts the chase.
            if ((this.state == "init"))
            {
                this.state = "perseguir";
            }
        }
    }
}
