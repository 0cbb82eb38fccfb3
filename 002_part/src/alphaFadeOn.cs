/*
 * Sets the material alpha to alphaStart on wake, then after delayStart seconds tweens it to
 * alphaTarget over tweenTime with iTween.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class alphaFadeOn : MonoBehaviour 
{
	public float alphaTarget=1f;
	public float alphaStart;
	public float tweenTime=2.5f;
	public float delayStart;

	public void Awake()
	{
		Color startColor = renderer.material.color;
		startColor.a = alphaStart;
		renderer.material.color = startColor;
		// Invoke finds FadeOn by its name string, so renaming that method breaks the delayed fade.
		Invoke("FadeOn",delayStart);
		
	}
	
	public void FadeOn()
	{
		var hash= new Hashtable();
		hash.Add("alpha",alphaTarget);
		hash.Add("time",tweenTime);
		hash.Add("looptype","none");
		iTween.FadeTo(gameObject, hash);
	}
}
