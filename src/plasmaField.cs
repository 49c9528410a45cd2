/*
 * An expanding plasma effect. Each frame it grows by veloxScale per second and spins 50 degrees
 * per second about z. It fades its _TintColor alpha by veloxFade per second. Its light dims at
 * veloxFadeLuz per second while the light's range grows four times as fast.
 */
using System;
using UnityEngine;

[System.Serializable]
public class plasmaField : MonoBehaviour
{
	public float veloxFade;
	public Vector3 veloxScale;
	public float veloxFadeLuz;
	public Light luz;
	
	private Material mat;
	private Color ColorSet;
	
	public virtual void Update (){
		//scale
		transform.localScale = transform.localScale + (veloxScale * Time.deltaTime);
		//rot
		transform.Rotate(0, 0, 50 * Time.deltaTime);
		//tint color
		if(mat.GetColor("_TintColor").a > 0){
			ColorSet.a -= (Time.deltaTime*veloxFade);
			mat.SetColor("_TintColor",ColorSet);
		}
		
		if(luz){
			if(luz.intensity > 0){
				luz.intensity -= veloxFadeLuz*Time.deltaTime;
				luz.range += veloxFadeLuz*4*Time.deltaTime;
			}
		}
	}
	
	public virtual void Awake (){
		// renderer.material gives this object its own material instance, so the fade does not
		// touch other objects.
		mat = renderer.material;
		ColorSet = mat.GetColor("_TintColor");
	}
}
