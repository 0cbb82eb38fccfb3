/*
 * A GUITexture button swaps to hover and pressed textures and, when released after a press, plays
 * a click, waits a quarter second and loads the _Instructions scene. state counts 1 for hovering
 * and 2 for pressed, and sounds needs a hover clip at 0 and a click clip at 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class guiButt_InstructionsOpen : MonoBehaviour
{
	public Texture normalTexture;
	public Texture hoverTexture;
	public Texture pressedTexture;
	public GameObject messagee;
	public string message = "ButtonPressed";
	public int state;
	private GUITexture myGUITexture;
	public AudioClip[] sounds = new AudioClip[0] {};

	public virtual void Awake ()
	{
	}

	public virtual void Fire ()
	{
	}

	public virtual void OnComplete ()
	{
	}

	public virtual void OnMouseEnter ()
	{
		state++;
		if(state == 1) myGUITexture.texture = hoverTexture;
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 0.5f);
	}

	public virtual void OnMouseDown ()
	{
		state++;
		if(state == 2) myGUITexture.texture = pressedTexture;
	}

	public virtual System.Collections.IEnumerator OnMouseUp ()
	{
		if(state == 2) {
			state--;
			AudioSource.PlayClipAtPoint(sounds[1], transform.position, 1.0f);
			yield return new WaitForSeconds(0.25f);
			Application.LoadLevel("_Instructions");
		}
		else {
			state--;
			if(state < 0) state = 0;
		}
		myGUITexture.texture = normalTexture;
	}

	public virtual void OnMouseExit ()
	{
		state = 0;
		if(state == 0) myGUITexture.texture = normalTexture;
	}

	public virtual void Main ()
	{
		// The mouse handlers swap textures on the component cached here.
		myGUITexture = (GUITexture) GetComponent(typeof(GUITexture));
	}
}
