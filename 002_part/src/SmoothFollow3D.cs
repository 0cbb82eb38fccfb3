using UnityEngine;

public class SmoothFollow3D : MonoBehaviour {
    // The target we are following
    public Transform target;

    
    Transform thisTransform;
    // the damping time
    public float smoothTime = 0.3F;
    public Vector2 velocity;


    // Use this for initialization
    public void Start () {
        thisTransform = transform;
    }
    
    public void FixedUpdate () {

        // Copies the target's position each physics step with no damping, so this object snaps
        // straight to the target.
        thisTransform.position = new Vector3(target.transform.position.x, 
                                             target.transform.position.y,
                                             target.transform.position.z);
    }
}
