using UnityEngine;

[System.Serializable]
public class AudioComponentPlayDelayed : MonoBehaviour {
	
	public float delay= 4.0f;
	private bool hasPlayed;							//if true the audio has already played
	private GameObject mic;									//the microphone

	public bool loop;
	public float INITdelay;
	void  Start (){ 
		
		// The inspector delay is kept so the countdown can restart when looping.
		INITdelay = delay;
	}

	
	void  Update (){
		if (!hasPlayed) {
			if (delay > 0)
				delay -= 1 * Time.deltaTime;
			else {
				if (audio) audio.Play ();
				if(!loop)hasPlayed = true;							//stop further sounds
				// With loop on, the sound repeats every INITdelay seconds.
				if(loop)delay = INITdelay;
			}
		}
	}
	
}
