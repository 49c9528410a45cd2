/*
 * A plasma projectile. After Awake fixes its direction, it flies in a straight line, spins, and is
 * destroyed on a timer. On hitting a tagged object, it explodes once. The object it hit gets
 * addDano, tank clones in the blast radius get distance-scaled damage, and any other collider in
 * range gets plasmaHit with no argument.
 */
using System;
using UnityEngine;

[System.Serializable]
public class plasmaBall : MonoBehaviour
{
	public GameObject explo;
	//velocidade
	public float speedMove;
	//rotacao total
	public Vector3 rot;
	//tempo para destruir
	public float timeDestroy;
	public float speedAnim;
	
	public float radiusExplo;
	public float timerDest= 0.1f;
	
	//desloca para
	private Vector3 vec;
	
	private bool explodiu;
	private GameObject atingido;
	
	public virtual void Update (){
		// A grace period of about 0.1 seconds in which triggers are ignored, so a shot does not
		// explode at the spot it was spawned.
		timerDest -= Time.deltaTime;
		//animação dos raios
		animation["raios"].speed = speedAnim;
		//3.Vector Loco movimento constante p frente
		transform.Translate(vec * Time.deltaTime, Space.World);
		//girar
		transform.Rotate(rot * Time.deltaTime);
	}
	
	public virtual void OnTriggerEnter (Collider col){
		if(timerDest <= 0){
			if(col.tag == "inimigo" || col.tag == "peao" || col.tag == "bounds" || col.tag == "tanque"){
				atingido = col.gameObject;
				// Destroy is deferred to the end of the frame, so addDano is still sent after
				// explodir returns.
				explodir();
				col.SendMessage("addDano", gameManager.drbemp, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void explodir (){
		float dam = gameManager.drbemp;
		// Guard against a second explosion if more than one trigger arrives before the object is
		// actually removed.
		if(!explodiu){
			explodiu = true;
			//push back/screen
			dronePlayer.droneObj.SendMessage("empurrarPlasma", Vector3.zero, SendMessageOptions.DontRequireReceiver);
			//instancia explosão....
			Instantiate(explo, transform.position, Quaternion.Euler(0, 0, 0));
			Collider[] hitColliders = Physics.OverlapSphere(transform.position, radiusExplo);
			foreach(var hitCollider in hitColliders){
				if(hitCollider.name == "tank(Clone)" || hitCollider.name == "tank2(Clone)"){
					if(hitCollider.tag != "Player"){
						if(hitCollider.gameObject != atingido){
							// Damage falls off linearly over 20 units. With dam 40 and a distance
							// of 5, the result is 40 - 10 = 30. At a distance of 20 or more, the
							// clamp brings it down to 0. The object hit directly is skipped here,
							// because it already gets addDano.
							hitCollider.SendMessage("plasmaHit", (int)(dam - Mathf.Clamp((Vector3.Distance(transform.position, hitCollider.transform.position)*dam/20), 0, dam)), SendMessageOptions.DontRequireReceiver);
						}
					}
				} else {
					// Any collider in range that is not one of the named tank clones gets this
					// message with no damage value.
					hitCollider.SendMessage("plasmaHit", SendMessageOptions.DontRequireReceiver);
				}
			}
			Destroy(gameObject);
		}
	}
	
	public virtual void Awake (){
		Destroy(gameObject, timeDestroy);
		//1.Vector Loco inicio
		vec = transform.TransformDirection(new Vector3(speedMove,0,0));
		// The blast radius grows by 2 for each point in propsRbemp[4]: 0 gives 10, and 3 gives 16.
		radiusExplo = 10 + 2 * gameManager.propsRbemp[4];
	}
}
