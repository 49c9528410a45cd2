/*
 * Plays the attached AudioSource on Awake at a pitch from randomRange.
 */
using System;
using UnityEngine;


[Serializable]
public class randomPitchAwake : MonoBehaviour
{
	public Vector2 randomRange;

	public virtual void Awake()
	{
		audio.pitch = UnityEngine.Random.Range(randomRange.x, randomRange.y);
		audio.Play();
	}
}
