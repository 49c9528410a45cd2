/*
 * Each frame pushes this object from its parent-relative start toward the main camera by
 * layerhieght, but only while farther away than that or when layerhieght is negative.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleLayer : MonoBehaviour
{
	public float layerhieght;
	private Vector3 position;
	
	public void Update ()
	{
		GameObject mObj = Camera.main.gameObject;
		Vector3 camOffset = mObj.transform.position - transform.position;
	
		if (transform.parent)
			if (camOffset.magnitude > layerhieght || layerhieght < 0)
				transform.position = transform.parent.TransformPoint (position) + camOffset.normalized * layerhieght;
	}
	// Store the initial position

	public void Awake ()
	{
		position = transform.localPosition;
	}

}
