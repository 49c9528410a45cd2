/*
 * A GUI toggle for global sound. Clicking flips gameManager.audioActive, sets the listener volume
 * to 0 or 1, and shows mats[0] on hijo when sound is on and mats[1] when it is off.
 */
using System;
using UnityEngine;

[Serializable]
public class botaoAudio : MonoBehaviour
{
	public Texture[] mats;

	public GUITexture hijo;
	private Color col;

	public void Start ()
	{
		if (gameManager.audioActive)
			hijo.texture = mats [0];
		else
			hijo.texture = mats [1];
	}

	public void Update ()
	{
	}

	/// <summary>
	/// Hover tints the texture red, and exit restores the color saved in Awake.
	/// </summary>
	public void OnMouseEnter ()
	{
		guiTexture.color = Color.red;
	}

	public void OnMouseExit ()
	{
		guiTexture.color = col;
	}

	public void OnMouseDown ()
	{
		if (gameManager.audioActive) {
			AudioListener.volume = 0;
			gameManager.audioActive = false;
			hijo.texture = mats [1];
		} else {
			AudioListener.volume = 1;
			gameManager.audioActive = true;
			hijo.texture = mats [0];
		}
	}

	public void Awake ()
	{
		col = guiTexture.color;
	}

}
