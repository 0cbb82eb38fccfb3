/*
 * Eases the object's Y position toward a target each physics step while leaving X and Z untouched.
 * Awake publishes the instance through the static `use` and looks up the Player-tagged object.
 * Start caches the transform that FixedUpdate moves. StopFollowingTarget raises a flag that
 * FixedUpdate turns into CameraState -1, which ends the following.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMan : MonoBehaviour
{

    [NonSerialized]
    public static CameraMan use;

    public Transform myTransform;

    public Transform playerCharTransform;

    public float camSpeed;

    public Vector3 endPos;

    [NonSerialized]
    public static float iZoomSpeed = 0.1f;

    [NonSerialized]
    public static float iRotateX;

    [NonSerialized]
    public static float iRotateY;

    [NonSerialized]
    public static float iRotateZ;

    private float originalX;

    private float originalY;

    private float originalZ;

    private Vector3 DollyZoomedInPos;

    public GameObject playerChar;

    public bool playerDied;

    public GameObject objBGCameraMan;

    public int CameraState;

    public Transform[] path;

    public Transform[] pathReverse;

    public Transform target;

    private Transform thisTransform;

    public Vector3 myStartPos;

    public Vector3 myOffsetPos;

    public float smoothTime;

    public Vector2 velocity;

    public float camDistanceY;

    public float camDistanceZ;

    public CameraMan()
    {
        // These are only defaults; values saved on the component in the Inspector replace them
        // when it is deserialized.
        camSpeed = 20f;
        smoothTime = 0.3f;
        camDistanceY = 16;
        camDistanceZ = 12;
    }

    public virtual void Start()
    {
        thisTransform = transform;
        myStartPos = thisTransform.position;
    }

    public virtual void Awake()
    {
        use = this;
        originalX = transform.position.x;
        originalY = transform.position.y;
        originalZ = transform.position.z;
        // With iZoomSpeed at 0.1, iRotateX becomes 0.1 / 160 = 0.000625, and iRotateZ is drawn
        // from -0.00125 to 0.00125.
        iRotateX = iZoomSpeed / 160;
        iRotateZ = UnityEngine.Random.Range(-iZoomSpeed, iZoomSpeed) / 80;
        // A Player-tagged object must exist when Awake runs, because the next lines read its
        // transform straight away.
        playerChar = GameObject.FindWithTag("Player");
        myTransform = transform;
        playerCharTransform = playerChar.transform;
    }

    public virtual void CameraZoomNow()
    {
    }

    public virtual void StopFollowingTarget()
    {
        playerDied = true;
    }

    public virtual void FixedUpdate()
    {
        if (CameraState == 0)
        {
            if (playerChar != null)
            {
                // SmoothDamp keeps its running speed in velocity.y between calls. With a target Y
                // of 20 and an offset Y of 5, it aims at 15 and arrives in roughly smoothTime (0.3
                // s).
                float newY = Mathf.SmoothDamp(thisTransform.position.y, this.target.position.y - myOffsetPos.y, ref velocity.y, smoothTime);
                Vector3 position = thisTransform.position;
                position.y = newY;
                thisTransform.position = position;
            }
            // Once the state is -1, this block is skipped, and nothing in this class sets the
            // state back to 0.
            if (playerDied)
            {
                CameraState = -1;
            }
        }
    }

    public virtual void allComplete()
    {
    }

    public virtual void Main()
    {
    }
}
