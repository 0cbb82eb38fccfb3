using UnityEngine;

public class GameStickNot : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
		// Runs only on wake, so the flag must already be set then.
		if(initialLoader_logic.static_isGameStick == true)
		Destroy(this.gameObject);
	}
}
