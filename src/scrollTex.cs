/*
 * Scrolls this object's own material texture offset by speedVec units per second.
 */
using System;
using UnityEngine;

[System.Serializable]
public class scrollTex : MonoBehaviour
{
	public Vector2 speedVec;
	
	public Material materialObj;
	
	public virtual void Update (){
		materialObj.mainTextureOffset = materialObj.mainTextureOffset+(speedVec*Time.deltaTime);
	}
	
	public virtual void Awake (){
		materialObj = renderer.material;
	}
	
}
