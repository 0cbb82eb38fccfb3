/*
 * Component with empty Start and Update; it has no behaviour.
 */
using UnityEngine;
 
[System.Serializable]
public class collected : MonoBehaviour {

	public virtual void Start () {
	
	
	}

	public virtual void Update () {
	
	}
	
	
}
