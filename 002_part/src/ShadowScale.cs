using UnityEngine;
[System.Serializable]
public class ShadowScale : MonoBehaviour{
	public Transform ObjectCastingShadow;
	public float shadowScale = 0.1f;
	public float shadowSizeMin = 0.05f;
	public float shadowSizeMax = 0.2f;
	public float distanceFromMe;


	
	 public virtual void  Start (){

	}
	
	 public virtual void  Update (){
	distanceFromMe = (Vector3.Distance(transform.position, ObjectCastingShadow.transform.position)); // this variabel can control the size of your shawdow over time
	// With the defaults, a distance of 1.5 × 0.1 = 0.15 gives a scale of 0.2 - 0.15 = 0.05. At 2
	// units the shadow reaches zero.
	distanceFromMe *= shadowScale;
        if (distanceFromMe < 0) {distanceFromMe = 0;}
        if (distanceFromMe > shadowSizeMax) {distanceFromMe = shadowSizeMax;}
		
		var scale = shadowSizeMax - distanceFromMe;
	
		
		Vector3 newScale = transform.localScale;
		newScale.y = scale;   // set the y (heigth ) of the shadow to the scale;
		transform.localScale = newScale;
		// Only x and y are set, so z keeps its value.
		newScale = transform.localScale;
		newScale.x = scale;
		transform.localScale = newScale;
	}
	
	public virtual void Main (){
		
	}
}
