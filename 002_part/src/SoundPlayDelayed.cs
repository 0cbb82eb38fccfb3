/*
 * Plays the first assigned clip once, after delay seconds have counted down. It plays at a point
 * offset along z from the AudioListener object or, if none is found, the main camera.
 */
using UnityEngine;


[System.Serializable]
public class SoundPlayDelayed : MonoBehaviour {

	public float soundDistance;
	public Vector3 soundPos = Vector3.zero;
	public float soundVol = 1;
	public float delay = 4;
	public AudioClip[] sounds = new AudioClip [0];
	
	
	private bool hasPlayed;
	private GameObject mic;

	void Start () {
		mic = GameObject.Find("AudioListener");
		if(!mic)
			mic = Camera.main.gameObject;
		
	}
	
	// Update is called once per frame
	void Update () {
		soundPos = mic.transform.position;
		// Recomputed every frame, so the sound lands soundDistance along z from the listener's
		// position at play time.
		soundPos.z = (mic.transform.position.z + soundDistance);
		
		
		if(!hasPlayed){
			
			if(delay>0)
				delay -= 1* Time.deltaTime;
			else{
				AudioSource.PlayClipAtPoint(sounds[0], soundPos, soundVol);
				hasPlayed = true;
			}
			
		}
	}
}
