/*
 * Destroys its GameObject on Awake unless the GameStick or OUYA flag is set.
 */
using UnityEngine;

public class AndroidConsolesOnly : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
		if(initialLoader_logic.static_isGameStick == false && initialLoader_logic.static_isOUYA == false)
		Destroy(this.gameObject);
	}
}
