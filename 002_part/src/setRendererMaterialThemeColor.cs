using UnityEngine;

///can only SET one material colour at a time!
[System.Serializable]
public class setRendererMaterialThemeColor : MonoBehaviour {
	///which theme is vowned or selected?
	///which theme is equip(pped)?
	public int touchButtsThemeSelected = 0;


	public Color[] newColours;

	public virtual void Start (){
		// touchButtsThemeSelected must be a valid index into newColours. The colour is set once,
		// at start.
		renderer.material.color = newColours[touchButtsThemeSelected];
	}

	public virtual void Update (){
	}

	public virtual void Main (){

	}
}
