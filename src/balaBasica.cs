/*
 * Moves a bullet along its local X axis at speedMove units per second and destroys it timeDestroy
 * seconds after it wakes.
 */
using System;
using UnityEngine;

[Serializable]
public class balaBasica : MonoBehaviour
{
	public float speedMove;
	public float timeDestroy;

	public void Update ()
	{
		transform.Translate (new Vector3 (speedMove * Time.deltaTime, 0, 0));
	}

	public void Awake ()
	{
		Destroy (this.gameObject, timeDestroy);
	}

}
