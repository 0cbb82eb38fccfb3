/*
 * Sends OnDeath to any object entering its trigger, and draws a skull icon at its position in the
 * editor.
 */
using UnityEngine;

/*
	Death attribute for platformer controller
*/

[System.Serializable]
public class DeathTrigger : MonoBehaviour
{
	public virtual  void  OnTriggerEnter ( Collider other  ){
	
		other.gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);	
	}

	public virtual  void  OnDrawGizmos (){
		Gizmos.DrawIcon(transform.position, "Skull And Crossbones Icon.tif");
	}
}
