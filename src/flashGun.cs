/*
 * Shows a short flash. piscar, received by message, restores the light's intensity and the
 * material tint to their starting values and turns the object to a random yaw. Update then fades
 * both each frame and switches the light off at zero.
 */
using System;
using UnityEngine;


[Serializable]
public class flashGun : MonoBehaviour
{
	public float veloxFade;
	public float veloxFadeLuz;
	public Light luz;
	public float luzIntensity;
	public Color ColorSet;
	private Material mat;
	private Color initColor;

	public virtual void piscar()
	{
		luz.enabled = true;
		luz.intensity = luzIntensity;
		transform.Rotate(0f, UnityEngine.Random.Range(0, 360), 0f);
		ColorSet = initColor;
		mat.SetColor("_TintColor", initColor);
	}

	public virtual void Start()
	{
		luz.intensity = 0f;
		luz.enabled = false;
		ColorSet.a = 0;
		mat.SetColor("_TintColor", ColorSet);
	}

	public virtual void Update()
	{
		// Fading stops once alpha is no longer positive; the last step may leave it slightly
		// negative.
		if ((mat.GetColor("_TintColor").a > 0))
		{
			ColorSet.a = (ColorSet.a - (veloxFade * Time.deltaTime));
			mat.SetColor("_TintColor", ColorSet);
		}
		if ((luz.intensity > 0))
		{
			luz.intensity = (luz.intensity - (veloxFadeLuz * Time.deltaTime));
		}
		else
		{
			luz.enabled = false;
		}
	}

	public virtual void Awake()
	{
		// Awake runs before Start and supplies the material and tint that Start and piscar use.
		mat = renderer.material;
		initColor = mat.GetColor("_TintColor");
		ColorSet = initColor;
	}
}
