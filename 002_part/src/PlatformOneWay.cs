using UnityEngine;
[System.Serializable]
public class PlatformOneWay : MonoBehaviour {
	public GameObject player;
	public virtual void  Awake (){
		player = GameObject.FindGameObjectWithTag("Player");
	}
	/// <summary>
	/// Collision is on only while the player's centre is at or above the platform top. The player
	/// passes through from below and lands from above.
	/// </summary>
	public virtual void  Update (){
		//if center of character is at or above the top of the collider bound....
		if(player.collider.bounds.center.y >= this.collider.bounds.max.y){
			//allow collision as normal.
			Physics.IgnoreCollision((player.GetComponent(typeof (CharacterController))as CharacterController), (gameObject.GetComponent(typeof (BoxCollider))as BoxCollider), false);
		}
		else{
			//no collision while player is rising.
			Physics.IgnoreCollision((player.GetComponent(typeof (CharacterController))as CharacterController), (gameObject.GetComponent(typeof (BoxCollider))as BoxCollider));
		}
	}
}
