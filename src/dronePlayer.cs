using UnityEngine;
using System.Collections;

[System.Serializable]
public class dronePlayer : MonoBehaviour{
	public static GameObject droneObj;		// referência estática para as armas
	public AudioClip[] coletaneaLoops;
	public GameObject objPause;				// pausa obj (escala 0,0,0)
	public GameObject endObj;				// fim de onda obj (escala 0,0,0)
	public TextMesh totalXp;				// text3dMesh do fim de onda pra xp
	public TextMesh dronesDestroyed;		// text3dMesh do fim de onda pra drones destruidos
	public TextMesh waveClear1,waveClear2;	// onda atual
	public GameObject exploPrefab;			// prefab de explosão
	public Renderer flashMesh;				// dano flash no screen space
	public Renderer droneRenderer;			// renderer do drone pra armadura
	public Material[] armorMaterial;		// materiais de cada armadura
	public Material[] iconMaterials;		// materiais de cada armadura icon
	public Transform[] slots;				// posições das armas
	public GameObject[] weapons;			// todas as armas (melee, ranged, mísseis)
	public Transform moveTransform;			// tranf referencia pra vetores de movimento
	public Renderer[] iconStateWeapon;		// renderer do icone de prontidao das weapon
	public Renderer[] iconSlots;			// renderer dos slots (liga/desliga)
	public Texture[] textureIcons;			// icone de cada weapon pra nosso gui
	public Renderer iconRenderer;			// icone de armadura
	public Transform pivotEner;				// pivot pra HUD energy
	public TextMesh enerText;				// textmesh pra HUD energy
	public Transform pivotShield;			// pivot pra HUD shield
	public TextMesh shieldText;				// textmesh pra HUD shield
	public GameObject danoPrefab;			// dano prefab
	public CharacterController cont;		// char controller pra movimentação do drone
	public float speedMove;					// velocidade de movimento
	public float speedRot;					// velocidade de rotação
	public Camera cam;						// referencia da camera
	public Vector3 vecPos;					// vetor temporario
	public Ray ray;							// raycast da mouse pra rotação
	public RaycastHit hit;					// raycast hit pra rotação
	public LayerMask layerChao;				// layer do chao pra raycast rotação
	public Transform escudoTransform;		// referencia do obj do escudo
	private float timerLeftEscudo;			// quanto de escudo ta disponivel
	private float delayShield;				// tempo de espera pra energia do shield recarregar
	private bool escudoAtivado;				// escudo ta aberto ou n?
	private int flashLight = 2;				// inteiro = 0 pra dar dano ( momento de true tbm) e 2 pra ficar parado(restaurando estado alpha= 0)
	private bool empurrando;				// empurrao = true
	private float timerEmpurrando;			// tempo de empurrao
	private float timerApanhar;				// tempo de imunidade de dano e invincibility frames
	private Vector3 vecEmpurrao;			// vetor do empurrão atual
	private SetTargetPos stpObj;			// referencia pra camera para tremer a tela
	private int maxHp;						// hp maximo
	private float maxShield;				// qtd maxima do shield
	private int hp;							// hp do player
	private bool podePausar;				// a nao ser que seja true nao pausa (evita pausa fora de hora)
	private bool podeMoverWave;				// move o txt da onda, só quando a onda começa
	private bool end;						// lerp do textMesh 
	
	public IEnumerator Start(){
		// Gets a random loop from coletaneaLoops; the array must not be empty.
		cam.SendMessage("setClip",coletaneaLoops[Random.Range(0,coletaneaLoops.Length)]);
		if(! gameManager.carregoume){
			Application.LoadLevelAdditive("gManager");
			gameManager.carregoume = true;
		}
		stpObj = GameObject.Find("TargetPos").GetComponent(typeof(SetTargetPos)) as SetTargetPos;
		// Short wait before droneObj is set and other objects are read.
		yield return new WaitForSeconds(0.1f);
		droneObj = gameObject;
		waveClear1.text = (gameManager.onda+1).ToString("D2");
		waveClear2.text = (gameManager.onda+1).ToString("D2");
		
		// instantiate nas armas com a configuração específica (pos e escala)
		GameObject weapon = null;
		// Six slots; equipedGuns, slots, iconSlots and iconStateWeapon must each have at least 6
		// entries, and -1 means an empty slot.
		for(int i=0;i<6;i++){
			if(gameManager.equipedGuns[i] != -1){
				weapon = Instantiate(weapons[gameManager.equipedGuns[i]],slots[i].position,slots[i].rotation) as GameObject;
				weapon.transform.parent = slots[i];
				weapon.transform.localScale = new Vector3(1,1,1);
				// Weapons 7 and 6 get their own local offsets inside the slot.
				if(gameManager.equipedGuns[i] == 7 ){
					Vector3 pos = weapon.transform.localPosition;
					pos.y = -0.2f+1;
					weapon.transform.localPosition = pos;
				}
				if(gameManager.equipedGuns[i] == 6 ){
					weapon.transform.localPosition = new Vector3(0,1,+0.2f);
				}
				weapon.SendMessage("setGui", iconStateWeapon[i]);
				iconSlots[i].enabled = true;
				iconSlots[i].material.mainTexture = textureIcons[gameManager.equipedGuns[i]];
			}
			else
				iconSlots[i].enabled = false;// quando a arma for -1 desliga
		}
		
		// material é especifico pra cada gundam
		if(gameManager.equipedArmor == 1){
			droneRenderer.material = armorMaterial[0];
			iconRenderer.material = iconMaterials[0];
			maxHp = 200;
		}
		else if(gameManager.equipedArmor == 2){
			droneRenderer.material = armorMaterial[1];
			iconRenderer.material = iconMaterials[1];
			maxHp = 500;
		}
		// speed base +  bonus
		speedMove =      4+ 0.4f *gameManager.propsBonus[0];
		// Adds to the armour base: armour 2 with bonus 3 gives 500 + 100 + 30 = 630 hp.
		maxHp += 100+    gameManager.propsBonus[1]*10;
		hp = maxHp;
		// Shield length in seconds: 3 plus the bonus.
		maxShield =      3+gameManager.propsBonus[2];
		enerText.text = hp+"/"+maxHp;
		shieldText.text = "0/"+maxShield;
		// For 2 s no pausing, then the wave text moves for 2 s and is destroyed.
		yield return new WaitForSeconds(2);
		podePausar = true;
		podeMoverWave = true;
		yield return new WaitForSeconds(2);
		podeMoverWave = false;
		Destroy(waveClear1.transform.parent.gameObject);
	}
	
	public void Update(){
		if (podeMoverWave){
			waveClear1.transform.parent.Translate(0,0,5*Time.deltaTime);
		}
		
		if(end){
			endObj.transform.localPosition = Vector3.Lerp(endObj.transform.localPosition,new Vector3(0.2f,-0.2f,8),5*Time.deltaTime);
		}
		
		// pause; verifica por˜ um bollean pra saber se ja le a configuração de timescale no coroutine se não da lag
		if(Input.GetAxis("Pause") != 0){
			if(podePausar){
				if(Time.timeScale < 1){
					Time.timeScale = 1;
					StartCoroutine(pauseDelay());
					AudioListener.pause = false;
					objPause.SetActiveRecursively(false);
				}
				else{
					// Pause uses a tiny time scale and not 0, so the WaitForSeconds in pauseDelay
					// still finishes.
					Time.timeScale = 0.000001f;
					StartCoroutine(pauseDelay());
					AudioListener.pause = true;
					objPause.SetActiveRecursively(true);
				}
			}
		}
		
		// Everything below is skipped while paused, including invincibility timers, movement and
		// shield.
		if(Time.timeScale < 1)// quando pausado vai travar esse update leadding a menos lag no paused
			return;
			
		
		
		// timerApanhar counts up without limit; addDano compares it with 0.5 and addPrefabDano
		// with 1.
		timerApanhar += Time.deltaTime;
		
		// flashLight 0 means fading: alpha drops by 1 per second from the 0.8 set in flash, so the
		// flash lasts about 0.8 s, then it is clamped to 0 and the state goes back to 2.
		if(flashLight == 0){// fazer efeito de O-O-O-OFF pro screenSpace
			if(flashMesh.renderer.material.color.a > 0){
				var color = flashMesh.renderer.material.color;
				color.a -= Time.deltaTime;
				flashMesh.renderer.material.color = color;
			}
			else{
				var color = flashMesh.renderer.material.color;
				color.a = 0;
				flashMesh.renderer.material.color = color;
				flashLight = 2;
			}
		}
		
		// movimento 
		if(cont.isGrounded)
			cont.Move((vecEmpurrao+ moveTransform.TransformDirection(new Vector3(Input.GetAxis("Vertical")*speedMove,0,Input.GetAxis("Horizontal")*speedMove)))*Time.deltaTime);
		else
			cont.Move((vecEmpurrao+ moveTransform.TransformDirection(new Vector3(Input.GetAxis("Vertical")*speedMove,-10,Input.GetAxis("Horizontal")*speedMove)))*Time.deltaTime);
			
		//vetor que pega a posição do rato em vector3
		ray = cam.ScreenPointToRay(Input.mousePosition);

		// If the ray misses the floor layer, vecPos keeps its last value, so the drone keeps
		// facing the last hit point.
		if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerChao)){
			vecPos = hit.point;
			vecPos.y = transform.position.y;
		}
		//rotação
		transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation((transform.position - vecPos)*-1),speedRot*Time.deltaTime);
		
		if(empurrando){
			timerEmpurrando += Time.deltaTime;
			// Knockback decays by 3% per frame, so it depends on frame rate, and is cut to zero
			// after 0.9 s.
			vecEmpurrao *= 0.97f;
			if(timerEmpurrando > 0.9f ){
				empurrando = false;
				vecEmpurrao = Vector3.zero;
			}
		}
		
		// Shield fires only once delayShield has refilled to the 20 cap (checked as > 19.95 to
		// allow float drift), no shield is up and the Shield axis is held.
		if(!escudoAtivado && delayShield > 19.95f && Input.GetAxis("Shield") > 0){ // escudo ativa 20 em 20
			escudoAtivado = true;
			timerLeftEscudo = maxShield;// onde o shield apareceu vai virar % e prontidao pra ativação 
			escudoTransform.gameObject.active = true;
			shieldText.text = maxShield+"/"+maxShield;
		}
		else if(escudoAtivado){
			timerLeftEscudo -= Time.deltaTime;
			escudoTransform.LookAt(cam.transform.position);// look at camera
			// % e diminui escala da barra
			var scale = pivotShield.localScale;
			scale.x = timerLeftEscudo/maxShield;
			pivotShield.localScale = scale;
			// -------
			delayShield += Time.deltaTime;
			// While the shield is up, delayShield is a one-second text tick and is set back to 0
			// at shutdown, so the 20-second recharge always starts from empty.
			if(delayShield > 1){// 'just' update o shield de 1 em 1 seg
				shieldText.text = Mathf.Ceil(timerLeftEscudo)+"/"+maxShield;
				delayShield = 0;
			}
			if(timerLeftEscudo <= 0){//chegou a 0 tempo/escala - Desativação do escudo
				escudoAtivado = false;
				escudoTransform.gameObject.active = false;
				delayShield = 0;
				shieldText.text = "0/"+maxShield;
			}
				
		}
		else if (!escudoAtivado){//as Á recarregando a prontidao de reação do escudo
			delayShield += Time.deltaTime;//escala e texto 20 segundoos isso
			if(delayShield > 20)
				delayShield = 20;// 20 e n ativa se parado
			// Recharge bar is delayShield over 20: after 5 seconds it is 0.25 wide.
			var scale = pivotShield.localScale;
			scale.x = delayShield/20;
			pivotShield.localScale = scale;
		}
	}
	
	public IEnumerator pauseDelay(){
		Input.ResetInputAxes();
		podePausar = false;
		// The wait scales with timeScale, so it is roughly 0.2 real seconds whether pausing or
		// resuming; without it one held key press would toggle pause every frame.
		yield return new WaitForSeconds(0.2f*Time.timeScale);
		podePausar = true;
	}
	
	public void empurrar(Vector3 forca){
		timerEmpurrando = 0;
		vecEmpurrao = forca;
		empurrando = true;
	}
	
	public IEnumerator empurrarPlasma(Vector3 forca){
		timerEmpurrando = 0;
		flash();
		yield return new WaitForSeconds(0.15f);
		stpObj.tremeTela(1,1.5f);
	}
	
	public void addDano(int qtd){
		// Damage is ignored while the shield is up or within 0.5 s of the last hit; the death
		// check below still runs.
		if(!escudoAtivado && timerApanhar > 0.5f){ //sem escudo #e não ta apanhando 
			hp -= qtd;
			timerApanhar = 0;// 0.5 seg de invencibilidade frame
			if(hp < 0)
				hp = 0;// dont show negative total
			var scale = pivotEner.localScale;
			scale.x = (float)hp/maxHp;// update novo hp
			pivotEner.localScale = scale;
			enerText.text = hp+"/"+maxHp;
		}
		// Sits outside the damage branch, so any call with hp already at 0 calls morrer again.
		if(hp <= 0){// morto e
			morrer();
		}
	}
	
	public void morrer(){
		Instantiate(exploPrefab,transform.position,transform.rotation);
		cam.SendMessage("gameOver");
		gameObject.SetActiveRecursively(false);
	}
	
	public void addPrefabDano(Vector3 pos){
		// Uses a 1 s window, longer than the 0.5 s damage window, so some hits deal damage without
		// spawning the prefab.
		if(timerApanhar > 1)
			Instantiate(danoPrefab,pos,transform.rotation);
	}
	
	public void OnTriggerEnter ( Collider col ){
		// ---------
		// dano por balas, 1 de 1 por balas, balas despawnando aqui
		// ---------
		if(col.tag == "danoBasico")	{
			Destroy(col.gameObject);
			// The hit prefab spawns halfway between the drone and the collider.
			addPrefabDano((transform.position+col.transform.position)*0.5f);
			addDano(5);
		}
		// ---------
		// dano por inimigos, e faz empurrar o player
		// -----------
		else if(col.tag == "peao")	{
			if(!escudoAtivado){
				Vector3 vec =(transform.position - col.transform.position);
				// Zero y keeps the push horizontal; the shield blocks the push but addDano still
				// gets called and filters by shield itself.
				vec.y = 0; // empurrar nao ativa na vertical
				empurrar(vec.normalized*10);
			}
			addPrefabDano((transform.position+col.transform.position)*0.5f);
			addDano(20);
		}
		else if(col.tag == "danoMedio" || col.tag == "tanque")	{
			if(!escudoAtivado){
				Vector3 vec2 =(transform.position - col.transform.position);
				vec2.y = 0;
				empurrar(vec2.normalized*14);
			}
			addPrefabDano((transform.position+col.transform.position)*0.5f);
			addDano(50);
		}
	}

	public IEnumerator endWave(){
		yield return new WaitForSeconds(1);
		end = true;
		totalXp.text = gameManager.cash.ToString();
		dronesDestroyed.text = gameManager.initTarget.ToString();
		yield return new WaitForSeconds(4);
		cam.SendMessage("fadeOut");
		yield return new WaitForSeconds(2);
		// Wave 30 leads to the end scene; any other wave goes back to the hangar.
		if(gameManager.onda == 30){
			Application.LoadLevel("end");
			PlayerPrefs.SetInt("gc",1);
			Application.ExternalCall("kongregate.stats.submit","GameCompleted",1);
			Application.ExternalCall("kongregate.stats.submit","Day",gameManager.onda);
		}
		else{
			Application.LoadLevel("hangar");
		}
	}
	
	public void flash(){
		flashMesh.material.color = new Color(1,1,1,.8f);
		flashLight = 0;
	}
	
	public void Awake(){
		Application.targetFrameRate = 60;
		cam = Camera.main;
		// Shifts 8 left by 5 bits, giving 256, which is the mask for layer 8.
		layerChao = 8<<5;
		droneObj = gameObject;
	}
}
