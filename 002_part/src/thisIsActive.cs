/*
 * Has no behaviour of its own; the button scripts and EveryplayManager treat whether this
 * component is enabled as the pressed flag.
 */
using UnityEngine;

[System.Serializable]
public class thisIsActive : MonoBehaviour {

	public virtual void Start (){
	}

	public virtual void Update (){
	}

	public virtual void Main (){
	}

}
