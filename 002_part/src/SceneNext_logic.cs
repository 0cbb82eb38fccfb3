/*
 * Counts myDelay down by frame time and then loads nextStageToLoad, while OnGUI scales the GUI
 * from a 250 by 211 reference to the screen size.
 */
using UnityEngine;
[System.Serializable]
public class SceneNext_logic : MonoBehaviour {
	private bool faded;
	public string nextStageToLoad = "_Chapter01Complete";
	public AudioClip[] sounds = new AudioClip[0];
	public float myDelay = 1.0f;
	// Use this for initialization
	public virtual void  Awake (){
	}
	public virtual void  Start (){
	}
	public virtual void  Update (){
		// Once the delay runs out, this branch repeats every frame until the scene changes.
		if (myDelay <= 0) {
			LoadNextLevel ();
		} else {
			myDelay -= 1 * Time.deltaTime;
		}
	}
	public virtual void  OnGUI (){
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / 250f, Screen.height / 211f), new Vector2(0, 0));
	}
	public virtual void  LoadNextLevel (){
		Application.LoadLevel (nextStageToLoad);
	}
}
