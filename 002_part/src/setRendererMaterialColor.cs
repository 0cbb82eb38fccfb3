/*
 * Tints this object's renderer material with TextColor1 once, at Start, and never changes it
 * afterward.
 */
using UnityEngine;

[System.Serializable]
public class setRendererMaterialColor : MonoBehaviour{
	public Color TextColor1 = Color.white;
	
	
	 public virtual void Start (){
		renderer.material.color = TextColor1;
	}

	public virtual void Update (){
		
	}
	
	public virtual void Main (){
		
	}
}
