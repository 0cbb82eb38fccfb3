/*
 * Each physics step eases this object toward the target on X and Z with SmoothDamp, leaving its Y
 * unchanged. Start must cache the transform first.
 */
using UnityEngine;

public class SmoothFollowZX : MonoBehaviour {
    // The target we are following
    public Transform target;

    
    Transform thisTransform;
    // the damping time
    public float smoothTime = 0.3F;
    /// <summary>
    /// These are SmoothDamp's running speeds: x tracks X and y tracks Z.
    /// </summary>
    public Vector2 velocity;


    // Use this for initialization
    public void Start () {
        thisTransform = transform;
    }
    
    public void FixedUpdate () {
        thisTransform.position = new Vector3(Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime),
                                             thisTransform.position.y, 
                                             Mathf.SmoothDamp(thisTransform.position.z, target.position.z, ref velocity.y, smoothTime));

    }
}
