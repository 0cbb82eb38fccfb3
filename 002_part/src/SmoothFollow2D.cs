/*
 * Each physics step eases a separate follower transform toward the target on X and Z while keeping
 * the follower's height. It then copies that X and Z onto this object, keeping this object's own
 * Y.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {
        // The target we are following
    public Transform target;
    
    public Transform follower;

    Transform thisTransform;
    // the damping time
    public float smoothTime = 0.3F;
    /// <summary>
    /// These are SmoothDamp's carried speeds: x is for X and y is for Z. They must persist between
    /// steps.
    /// </summary>
    public Vector2 velocity;

    public float PlayerRollSpeed = 10f;
    
    // Use this for initialization
    public void Start () {
        thisTransform = transform;
    }
    
    public void FixedUpdate () {
        follower.LookAt(target.position);

        follower.transform.position = new Vector3(Mathf.SmoothDamp(follower.transform.position.x, target.position.x, ref velocity.x, smoothTime),
                                                follower.transform.position.y, 
                                                Mathf.SmoothDamp(follower.transform.position.z, target.position.z, ref velocity.y, smoothTime));


        transform.position = new Vector3(follower.transform.position.x, transform.position.y, follower.transform.position.z);
    }
}
