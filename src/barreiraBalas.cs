/*
 * A barrier trigger that destroys entering projectiles. It spawns sp1 where a cannon, shotgun or
 * SMG round was and sp2 for laser rounds, and leaves any other collider untouched.
 */
using System;
using UnityEngine;

[Serializable]
public class barreiraBalas : MonoBehaviour
{
	public GameObject sp1;
	public GameObject sp2;

	public void OnTriggerEnter (Collider col)
	{
		if (col.tag == "basicCannon" || col.name == "balaMedia(Clone)" || col.tag == "shotgun" || col.tag == "smg" || col.tag == "superCannon") {
			Destroy (col.gameObject);
			Instantiate (sp1, col.transform.position, transform.rotation);
		} else if (col.tag == "laser" || col.tag == "triLaser") {
			Destroy (col.gameObject);
			Instantiate (sp2, col.transform.position, transform.rotation);
		}
	}

}
