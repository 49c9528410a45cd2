/*
 * One option of a radio group whose parent object is the group controller. Clicking an unlit
 * option sends updateMessage with this object's name, and clicking the lit one sends messageNull.
 * The controller then calls acender or apagar back on the options.
 */
using System;
using UnityEngine;

[Serializable]
public class botaoRadio : MonoBehaviour
{
	public AudioClip som;
	public AudioClip somClick;
	public bool ativado;
	private string str;
	private GameObject obj;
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
	}

	public void OnMouseExit ()
	{
		// On exit the button returns to green if lit, so the red hover tint does not stay.
		if (!ativado)
			renderer.material.color = col;
		else
			renderer.material.color = Color.green;
	}

	public void acender ()
	{
		renderer.material.color = Color.green;
		ativado = true;
	}

	public void apagar ()
	{
		renderer.material.color = col;
		ativado = false;
	}

	public void OnMouseDown ()
	{
		if (!ativado)
			obj.SendMessage ("updateMessage", str, SendMessageOptions.DontRequireReceiver);
		else
			obj.SendMessage ("messageNull", SendMessageOptions.DontRequireReceiver);
		if (somClick) {
			audio.clip = somClick;
			audio.Stop ();
			audio.Play ();
		}
	}

	public void Awake ()
	{
		col = renderer.material.color;
		obj = transform.parent.gameObject;
		str = gameObject.name;
	}

}
