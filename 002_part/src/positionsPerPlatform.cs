/*
 * Moves the object in Start to a per-platform local position chosen from initialLoader_logic
 * flags. The checks run in order, so Android wins if several flags are set, and if none is set the
 * position is left unchanged.
 */
using UnityEngine;
[System.Serializable]
public class positionsPerPlatform : MonoBehaviour {
	public Vector3 gamestick_Position;
	public Vector3 iOS_Position;
	public Vector3 android_Position;
	public virtual void Start() {
		if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA) {
			transform.localPosition = gamestick_Position;
		}
		if (initialLoader_logic.static_isIOS) {
			transform.localPosition = iOS_Position;
		}
		if (initialLoader_logic.static_isAndroid) {
			transform.localPosition = android_Position;
		}
	}
	public virtual void Update() {
	}
	public virtual void Main() {
	}
}
