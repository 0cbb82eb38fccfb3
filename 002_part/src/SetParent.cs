/*
 * At Start, reparents this object under desiredParent; a null desiredParent puts it at the scene
 * root.
 */
using UnityEngine;

[System.Serializable]
public class SetParent : MonoBehaviour{
	public Transform desiredParent;

	
	 public virtual void  Start (){
		transform.parent = desiredParent;
	}
	
	 public virtual void  Update (){

	}
	
	public virtual void Main (){
		
	}
}
