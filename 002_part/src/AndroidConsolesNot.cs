using UnityEngine;

public class AndroidConsolesNot : MonoBehaviour {
	
	// Update is called once per frame
	public void Update () {
		// Checked every frame, so this also removes the object if a flag turns true later.
		if(initialLoader_logic.static_isGameStick == true || initialLoader_logic.static_isOUYA == true)
		Destroy(this.gameObject);
	}
}
