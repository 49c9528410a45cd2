/*
 * A mouse-driven menu button. Hover tints it red and plays som, and a press tints it green, sends
 * the method named str to obj and plays somClick. Release or exit restores the color captured in
 * Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class botao : MonoBehaviour
{
	public AudioClip som;
	public AudioClip somClick;
	public string str;
	public GameObject obj;
	private Color col;

	public void OnMouseEnter ()
	{
		renderer.material.color = Color.red;
		if (som) {
			audio.clip = som;
			audio.Play ();
		}
	}

	public void OnMouseUp ()
	{
		renderer.material.color = col;
	}

	public void OnMouseExit ()
	{
		renderer.material.color = col;
	}

	public void OnMouseDown ()
	{
		obj.SendMessage (str, SendMessageOptions.DontRequireReceiver);
		renderer.material.color = Color.green;
		if (somClick) {
			audio.clip = somClick;
			audio.Stop ();
			audio.Play ();
		}
	}

	public void Awake ()
	{
		col = renderer.material.color;
	}

}
