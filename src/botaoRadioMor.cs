/*
 * A radio-group controller. It turns all child options off, lights the one picked, and forwards
 * the choice to obj through messageToObj as an int, with -1 meaning none is selected.
 */
using System;
using UnityEngine;

[Serializable]
public class botaoRadioMor : MonoBehaviour
{
	public GameObject[] filhos;
	public GameObject obj;
	public string ativado;
	public string messageToObj;

	public void Update ()
	{
	}

	public void messageNull ()
	{
		ativado = string.Empty;
		foreach (GameObject i in filhos)
			i.SendMessage ("apagar", SendMessageOptions.DontRequireReceiver);
		mandarMensagem ();
	}

	public void updateMessage (string message)
	{
		ativado = message;
		foreach (GameObject i in filhos)
			i.SendMessage ("apagar", SendMessageOptions.DontRequireReceiver);
		// Option names must parse as ints that index filhos, e.g. a child named "2" lights
		// filhos[2].
		filhos [int.Parse (ativado)].SendMessage ("acender", SendMessageOptions.DontRequireReceiver);
		mandarMensagem ();
	}

	public void mandarMensagem ()
	{
		if (ativado != string.Empty)
			obj.SendMessage (messageToObj, int.Parse (ativado), SendMessageOptions.DontRequireReceiver);
		else
			obj.SendMessage (messageToObj, -1, SendMessageOptions.DontRequireReceiver);
	}

}
