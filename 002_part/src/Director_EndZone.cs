using UnityEngine;
using System.Collections;

[System.Serializable]
public class Director_EndZone : MonoBehaviour {

	public GameObject player;
	public GameObject amyDoctorText;
	
	public bool hasEnteredEndZone   = false;
	public bool standingInEndZone   = false;
	
	void  Awake (){
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	void  OnTriggerEnter ( Collider other  ){
		if (other.transform.CompareTag ("Player")) {
			hasEnteredEndZone = true;
		}
	}
	
	void  OnTriggerStay ( Collider other  )
	{
		if (other.transform.CompareTag ("Player")) {
			// A stay only counts while the player is grounded.
			if(PlatformerController.STATICisGrounded==true){
			standingInEndZone = true;
			}
		}
	}
	
	void  OnTriggerExit ( Collider other  ){
		if (other.transform.CompareTag ("Player")) {
			// Leaving the zone cancels a pending stage end.
			Director.STATICstageEnd = false;
			standingInEndZone = false;
			hasEnteredEndZone = false; }
	}
	
	void  Update (){
		// A new checker starts every frame for as long as the player stands in the zone.
		StartCoroutine (checker ()) ;
	}
	
	
	public IEnumerator  checker (){
		
		if(!standingInEndZone)yield break;
		if(hasEnteredEndZone)
		{
			if(amyDoctorText) Destroy (amyDoctorText);					//kill the onscreen doctor sign
			
			// The beep only starts when it isn't already playing, so it isn't cut off every frame.
			// This needs an AudioSource.
			if(!audio.isPlaying) audio.Play();									//activate a beep noise
			
			// Short wait before signalling the Director.
			yield return new WaitForSeconds (0.25f) ;									//stop a spam restart

			// A player who left during the wait has cancelled it.
			if(standingInEndZone && hasEnteredEndZone) Director.STATICstageEnd = true;						//stop the timer clock
			
		}
		
	}
	

}
