/*
 * Applies newColor1 to the renderer's material at Start and again every frame, so changes to the
 * field show at once.
 */
using UnityEngine;

[System.Serializable]
public class setRendererMaterialMainColor : MonoBehaviour {
	public Color newColor1 = Color.white;
	
	public virtual void Start (){
		renderer.material.color = newColor1;
	}

	public virtual void Update (){
		renderer.material.color = newColor1;
	}

	public virtual void Main (){

	}
}
