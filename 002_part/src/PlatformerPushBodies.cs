using UnityEngine;

/*
	This script allows the character to push rigidbodies. It checks for collisions
	on the CharacterController and applies a force with a force controlled by the
	'pushPower' attribute.
*/

[System.Serializable]
public class PlatformerPushBodies : MonoBehaviour
{
	public float pushPower = 0.5f;
	public LayerMask pushLayers = -1;
	
	private PlatformerController controller;

	public virtual  void  Start (){
		controller = (PlatformerController) GetComponent(typeof(PlatformerController));
	}

	// allow the character to push weighted rigidbodies.
	public virtual  void  OnControllerColliderHit ( ControllerColliderHit hit  ){
		Rigidbody body = hit.collider.attachedRigidbody;
		if(body == null || body.isKinematic)
			return;

		// A layer number becomes a single bit, e.g. layer 8 gives 256. The default mask of -1
		// accepts every layer.
		int bodyLayerMask = 1 << body.gameObject.layer;
		if ( (bodyLayerMask & pushLayers.value) == 0 )
			return;

		if (hit.moveDirection.y < -0.3f)
			return;	// push is pointless since object is likely below character, we also don't want to push objects down

		Vector3 pushVelocity = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		// Vertical motion is dropped and speed is capped at walk speed, so running pushes no
		// harder than walking.
		body.velocity = pushVelocity * pushPower * Mathf.Min(controller.GetSpeed(), controller.movement.walkSpeed);	
		
	}
}
