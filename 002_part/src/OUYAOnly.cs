using UnityEngine;

public class OUYAOnly : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
		// Runs only on wake, so the flag must already be set then.
		if(initialLoader_logic.static_isOUYA == false)
		Destroy(this.gameObject);
	}
}
