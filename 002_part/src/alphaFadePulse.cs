/*
 * Makes an object's material alpha pulse. Awake records the starting alpha and swaps in alphaTo,
 * then Update hands iTween a ping-pong fade back toward the recorded value.
 */
using UnityEngine;
 
[System.Serializable]
public class alphaFadePulse : MonoBehaviour {
	public float alphaTo;
	public float INITalpha;
	public float tweenTime = 2.5f;

	public virtual void Awake () {
	  INITalpha = renderer.material.color.a;
	
	  Color _INITcol = renderer.material.color;
      _INITcol.a = alphaTo;
      renderer.material.color = _INITcol;

	}

	public virtual void Update () {
		
	  iTween.FadeTo(this.transform.gameObject,
				    iTween.Hash("alpha", INITalpha, "time", tweenTime, "looptype", "pingPong")
				   );
	}
}
