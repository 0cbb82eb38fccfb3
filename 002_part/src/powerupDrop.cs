/*
 * Plays a one-time landing effect when this object first collides with something tagged "Ground".
 * On that first contact it spawns every landing particle prefab at the object's position, shakes
 * the main camera along z through iTween, and plays the first sound clip there. It then sets
 * isGrounded, so later ground collisions are ignored.
 */
using UnityEngine;

    [System.Serializable]
public class powerupDrop : MonoBehaviour
{
    GameObject player;
	public bool isGrounded = false;
    public Transform[] landingParticles;

	public AudioClip[] sounds = new AudioClip[0];
	// Update is called once per frame
	public virtual void  Update  ()
	{
			
		if(isGrounded == true)
		{
			 
		}
		
	}
	
    public virtual void OnCollisionEnter(Collision collision)
    {
        // The isGrounded check stops the particles, camera shake and sound from repeating if the
        // object bounces or touches the ground again.
        if (collision.transform.CompareTag("Ground") && isGrounded == false)
        {
            
            {
                foreach(Transform landingParticle in landingParticles)
                {
                    Transform particle;
						
						// Each copy is rotated 90 degrees about x, and its particle system is
						// started if it is not already playing.
						particle = (Transform) Instantiate(landingParticle, new Vector3(transform.position.x,transform.position.y+0,transform.position.z),Quaternion.Euler(90,0,0));
					if(particle.particleSystem.isPlaying == false)
	                       particle.particleSystem.Play();
                 }
			//play Shake animation
				iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("z", 0.1f, "time", 0.1f, "delay", 0f, "onstart", "segmentStarted", "onstartparams", "Shake started...", "onstarttarget", Camera.main.gameObject, "onupdate", "segmentUpdated", "onupdateparams", "shake", "onupdatetarget", Camera.main.gameObject, "oncomplete", "segmentComplete", "oncompleteparams", "shake stopped."));
				// The sounds array must hold at least one clip; with the default empty array,
				// indexing element 0 throws.
				AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1.0f);
                isGrounded = true;
            }
		}	
     }
}
