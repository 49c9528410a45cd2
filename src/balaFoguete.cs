/*
 * A rocket that flies along local X while spinning and explodes on hitting tagged targets or after
 * timeDestroy seconds, dealing distance-scaled splash damage. Start sets the blast radius from
 * upgrade level propsRL[4], then waits; both paths call explodir, which acts only once.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class balaFoguete : MonoBehaviour
{
	public GameObject explo;
	public float speedMove;
	public Vector3 rot;
	public float timeDestroy;
	public float radiusExplo;
	public float timerDest = 0.1f;

	private GameObject atingido;
	public ParticleEmitter[] particlesObjs;
	private bool explodiu;

	public void Update ()
	{
		timerDest -= Time.deltaTime;
		transform.Translate (new Vector3 (speedMove * Time.deltaTime, 0, 0));
		transform.Rotate (rot * Time.deltaTime);
	}

	public void OnTriggerEnter (Collider col)
	{
		// timerDest starts at 0.1 and counts down in Update, so triggers in the first tenth of a
		// second are ignored.
		if (timerDest <= 0)
			if (col.tag == "inimigo" || col.tag == "peao" || col.tag == "bounds" || col.name == "Grass" || col.tag == "tanque") {
				atingido = col.gameObject;
				explodir ();
				col.SendMessage ("addDano", gameManager.drocketLauncher, SendMessageOptions.DontRequireReceiver);
			}
	}

	public void explodir ()
	{
		if (!explodiu) {
			explodiu = true;
			Collider[] hitColliders = Physics.OverlapSphere (transform.position, radiusExplo);
			for (var i = 0; i < hitColliders.Length; i++)
				if (hitColliders [i].tag != "Player" && hitColliders [i].gameObject != atingido)
					hitColliders [i].SendMessage ("addDano", (int)(gameManager.drocketLauncher - (Vector3.Distance (transform.position, hitColliders [i].transform.position) * 50)), SendMessageOptions.DontRequireReceiver);
			Instantiate (explo, transform.position, transform.rotation);
			for (var j = 0; j < particlesObjs.Length; j++) {
				// Emitters stop and are unparented so their particles outlive the destroyed
				// rocket.
				particlesObjs [j].emit = false;
				particlesObjs [j].transform.parent = null;
			}
			Destroy (this.gameObject);
		}
	}

	public IEnumerator Start ()
	{
		radiusExplo = 2 + (0.4f * gameManager.propsRL [4]);
		yield return new WaitForSeconds (timeDestroy);
		explodir ();
	}

}
