/*
 * Drives a sprite character. Start records its x and parks it at x = 10. After Fire sets
 * bringItOn, Update eases it back and steps UpdateGraphics through a state machine: a delay ending
 * in a sound, a looping laugh, then a knock-away that disables the collider and pushes the body.
 * Fire advances the state and, after 0.2 s, turns on gravity and applies jumpForce.
 * ActivateCollider then pulls the body down and restores the collider. A collision plays a sound
 * and sends Fire to the sprite quad's parent. Fire2 jumps ahead to the knock-away.
 */
using UnityEngine;
using System.Collections;

public class skippyCat : MonoBehaviour
{
	public float startPosX;
	public Vector3 jumpForce;
	public bool bringItOn;
	
	public GameObject spriteQuadObj;
	public Texture[] spriteSet;
	
	public float myDelay = 2f;
	/// <summary>
	/// No branch handles 5, and Fire adds one to this value. The sequence therefore starts at state
	/// 1 only when this is set to 0 beforehand.
	/// </summary>
	public int myAnimState = 5;

	public int graphicToShow;
		
	public float animTimer = 1.0f;
	public float animSpeed = 1.0f;
	public int animFrameStart;
	public int animFrameEnd = 3;
	public int[] animArray_Laugh = new int[4];

	public int theAnimFrame;

	/// <summary>
	/// Needs at least three clips: 0 when the delay ends, 1 on collision and 2 for the meow.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[0];

	// Use this for initialization
	void Start ()
	{
		startPosX = transform.position.x;
		transform.position = new Vector3(10,transform.position.y,transform.position.z);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bringItOn == true)
		{
			// Lerp uses t = 15 * deltaTime. At 60 fps that closes a quarter of the gap to
			// startPosX each frame; any frame longer than 1/15 s snaps straight there.
			transform.position = new Vector3(Mathf.Lerp(transform.position.x,startPosX,15*Time.deltaTime)
				,transform.position.y,transform.position.z);

			UpdateGraphics();
		}
	
	}

	void UpdateGraphics()
	{
		if(myAnimState == 0)
		{}
		else if(myAnimState == 1)
		{
			if(myDelay > 0)
				myDelay -= (1*Time.deltaTime);
			else
			{
				AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1.0f);

				myAnimState++;
			}
		}
		else if(myAnimState == 2)
		{
			if(animTimer > 0)
				animTimer -= (1*Time.deltaTime);
			else
			{
				//reset the anim timer
				animTimer = animSpeed;

				// With the default animSpeed of 1 this never grows. Below 1, each frame change
				// adds 0.0015 s to the next hold.
				if(animSpeed < 1.0f)
					animSpeed += 0.0015f;

				//increment the animFrame variable
				if(theAnimFrame < animArray_Laugh.Length-1)
					theAnimFrame++;
				else
					theAnimFrame = 0;
				
				//set the animFrame to whatever is in the animArray
				graphicToShow = animArray_Laugh[theAnimFrame];
			}
		}
		else if(myAnimState == 3)
		{
			graphicToShow = 3;
			
			bringItOn = false;
			
			GetComponent<BoxCollider>().enabled = false;
			
			transform.rigidbody.AddForceAtPosition(new Vector3(-100,200,0),transform.position);

			Invoke ("PlayCatsMeow", 0.15f);

			myAnimState++;
		}

		// Runs every frame while bringItOn is set, so spriteSet must reach index 3 and every index
		// listed in animArray_Laugh.
		spriteQuadObj.renderer.material.mainTexture = spriteSet[graphicToShow];

	}

	void PlayCatsMeow()
	{
		AudioSource.PlayClipAtPoint(sounds[2], transform.position,0.5f);
	}

	IEnumerator Fire ()
	{
		myAnimState++;
		yield return new WaitForSeconds(0.2f);
		bringItOn = true;
		
		transform.rigidbody.useGravity = true;
		transform.rigidbody.mass = 1f;
		transform.rigidbody.drag = 0;
		
		transform.rigidbody.AddForceAtPosition(jumpForce,transform.position);

		StartCoroutine(ActivateCollider());
	}
	
	IEnumerator ActivateCollider ()
	{	
		// Pushes down with twice jumpForce.y straight after the jump; the collider comes back only
		// 0.2 s later.
		transform.rigidbody.AddForceAtPosition(new Vector3(0,-jumpForce.y*2,0),transform.position);

		yield return new WaitForSeconds(0.2f);
		GetComponent<BoxCollider>().enabled = true;
	}

	void OnCollisionEnter(Collision collision) 
	{
		AudioSource.PlayClipAtPoint(sounds[1], transform.position,1.0f);

		spriteQuadObj.transform.parent.SendMessage("Fire",SendMessageOptions.DontRequireReceiver);
	}

	public void Fire2()
	{
		if(myAnimState < 3)
			myAnimState = 3;
	}
}
