/*
 * Plain component holding per-object tuning values with defaults, and no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class CameraTargetAttributes : MonoBehaviour
{
	public float heightOffset;
	public float distanceModifier = 1;
	public float velocityLookAhead = 0.15F;
	public Vector2 maxLookAhead = new Vector2(3,3);
}
