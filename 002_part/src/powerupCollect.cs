/*
 * When an object tagged Player enters the trigger, it sends a numbered activation message to the
 * object tagged Director. It then spawns particles, plays a sound and destroys its parent. The
 * Director is looked up once in Start, so it must exist by then.
 */
using UnityEngine;

[System.Serializable]
public class powerupCollect : MonoBehaviour
{
	public GameObject directorObj ;
	
	public bool isGrounded;
    public int powerupType ;
    public Transform[] myParticles;
    public AudioClip[] sounds = new AudioClip[0];
		
	// Use this for initialization
	public virtual void  Start (){
       directorObj = GameObject.FindWithTag("Director");
	}
		
	// Update is called once per frame
	public virtual void  Update (){
		
		if(isGrounded == true)
		{
		}
	}
	
	public virtual  void  OnTriggerEnter ( Collider other  )
	{
		if (other.transform.CompareTag("Player")) {
        // Types outside 1 to 4 send no message, but the pickup is still collected.
        if(powerupType == 1)
        directorObj.gameObject.SendMessage("ActivatePowerup01",SendMessageOptions.DontRequireReceiver);
        if(powerupType == 2)
        directorObj.gameObject.SendMessage("ActivatePowerup02",SendMessageOptions.DontRequireReceiver);
        if(powerupType == 3)
        directorObj.gameObject.SendMessage("ActivatePowerup03",SendMessageOptions.DontRequireReceiver);

        if(powerupType == 4)
        directorObj.gameObject.SendMessage("ActivatePowerup04",SendMessageOptions.DontRequireReceiver);

        Collected();
		}
	}
	//Spawns the particle effects at the pickup, plays the pickup sound and removes the pickup
	public virtual  void  Collected (){
       Transform particle ;
        foreach(Transform child in myParticles)
        {
          // Each prefab spawns at the pickup's position, rotated 90 degrees about X.
          particle = (Transform)Instantiate(child, new Vector3(transform.position.x,transform.position.y + 0,transform.position.z)
                        , Quaternion.Euler(90,0,0));
           if(!particle.particleSystem.isPlaying)
           	 particle.particleSystem.Play();
        }
        
        // Only the first clip plays, and an empty array plays nothing.
        if(sounds != null && sounds.Length > 0)
        AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1.0f);
		// The parent is destroyed rather than this object, so this component must sit on a child.
		Destroy(transform.parent.gameObject);
    }
}
