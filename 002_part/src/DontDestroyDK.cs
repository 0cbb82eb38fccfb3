/*
 * Marks its object to survive scene loads once it wakes.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroyDK : MonoBehaviour {
	
	void  Awake (){
		
		DontDestroyOnLoad(this);
		
	}
	
}
