/*
 * Looks up the Player and PlayerExtraCollider tagged objects on Awake. Its trigger handler
 * forwards a kill message to whatever enters, so it acts as a damaging hitbox.
 */
using UnityEngine;

[System.Serializable]
public class HammerCollider : MonoBehaviour {


	public GameObject player;
	public GameObject playerExtraCollider;

	public virtual void Awake(){
		player = GameObject.FindGameObjectWithTag("Player");
		playerExtraCollider = GameObject.FindGameObjectWithTag("PlayerExtraCollider");
	}
	
	
	public virtual void Update(){
		
	}

	// A hit Dalek is killed; objects without OnKilled ignore it.
	public virtual void OnTriggerEnter(Collider other){
		other.gameObject.SendMessage("OnKilled", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main(){}
}
