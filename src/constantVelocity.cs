/*
 * Moves and optionally spins an object at constant rates, in local or world space. With rotRand
 * set, Start picks an integer from 20 to 49 and derives the spin on each axis from it.
 */
using System;
using UnityEngine;

[Serializable]
public class constantVelocity : MonoBehaviour
{
	public Vector3 v;
	public Vector3 rEuler;
	public bool relToSelf;
	public float rnd;
	public bool rotate = true;
	public bool rotRand = true;

	public void Start ()
	{
		if (rotRand) {
			rnd = UnityEngine.Random.Range (20, 50);
			rEuler = new Vector3 (rnd * 1.1f, rnd * 1.5f, rnd * 0.8f);
		}
	}

	public void Update ()
	{
		if (relToSelf)
			transform.Translate (v * Time.deltaTime);
		else
			transform.Translate (v * Time.deltaTime, Space.World);
		if (rotate)
			transform.Rotate (rEuler * Time.deltaTime);
	}

	public void setVelox (Vector3 vec)
	{
		v = vec;
	}

}
