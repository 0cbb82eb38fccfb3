/*
 * Highlights the GUI button whose buttId matches the one selected by gameplayDirector, only on the
 * two console targets flagged in initialLoader_logic; elsewhere the component destroys itself in
 * Start.
 */
using UnityEngine;
[System.Serializable]
public class guiButtonSelectedChecker : MonoBehaviour {
	public bool myBoolIsTrue;
	public bool thisIsActiveBool;
	public int buttId;
	[System.NonSerialized]
	public static int static_buttIdActivated = 50;
	public Texture[] graphics = new Texture[2];
	public AudioClip[] sounds = new AudioClip[0];
	public virtual void Start() {
		if (!initialLoader_logic.static_isGameStick && !initialLoader_logic.static_isOUYA) {
			Destroy(this);
		} else {
			renderer.material.mainTexture = graphics[0];
			((thisIsActive)gameObject.GetComponent(typeof(thisIsActive))).enabled = false;
		}
	}
	public virtual void Update() {
		// Ids are one-based: a wanted button of 0 highlights buttId 1.
		static_buttIdActivated = gameplayDirector.static_wantedGuiButton + 1;
		if (static_buttIdActivated != buttId) {
			((thisIsActive)gameObject.GetComponent(typeof(thisIsActive))).enabled = false;
			thisIsActiveBool = false;
			renderer.material.mainTexture = graphics[0];
			myBoolIsTrue = false;
		} else {
			renderer.material.mainTexture = graphics[1];
			myBoolIsTrue = true;
		}
	}
	public virtual void Main() {
	}
}
