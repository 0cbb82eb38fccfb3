/*
 * Runs a title-screen version of the sprite character. It starts at x = -10 and caches the main
 * camera and its own BoxCollider. UpdateGraphics runs every frame, not only while bringItOn is
 * set, and assigns the texture only when the frame changes. Its first collision plays three sounds
 * at once, shakes the camera with iTween and sends Fire to the sprite quad's parent. After 1.25 s
 * it forces state 3, which disables the collider, pushes the body up and to the right and plays a
 * fourth sound.
 */
using UnityEngine;
using System.Collections;

public class skippyCat_Titlescreen : MonoBehaviour
{
	public float startPosX;
	public Vector3 jumpForce;
	public bool bringItOn;
	
	public GameObject spriteQuadObj;
	public Texture[] spriteSet;
	
	public float myDelay = 2f;
	public int myAnimState = 5;
	
	public int graphicToShow;
	
	public float animTimer = 1.0f;
	public float animSpeed = 1.0f;
	public int animFrameStart;
	public int animFrameEnd = 3;
	public int[] animArray_Laugh = new int[4];
	
	public int theAnimFrame;

	public bool alreadyCollided;
	public GameObject maincamObj;
	public BoxCollider myCollider;

	/// <summary>
	/// Needs at least four clips. Clips 0 to 2 play together on the first collision, and 3 plays on
	/// the knock-away. Clip 0 also ends the delay in state 1.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[0];
	
	// Use this for initialization
	void Start ()
	{
		startPosX = transform.position.x;
		// Parks the character on the opposite side from skippyCat's x = 10; Update eases it back
		// to startPosX once bringItOn is set.
		transform.position = new Vector3(-10,transform.position.y,transform.position.z);
		maincamObj = Camera.main.gameObject;
		myCollider = GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bringItOn == true)
		{
			transform.position = new Vector3(Mathf.Lerp(transform.position.x,startPosX,15*Time.deltaTime)
				                                 ,transform.position.y,transform.position.z);
		}
		
		UpdateGraphics();
	}
	
	void UpdateGraphics()
	{
		// Comparing against the previous frame means the material is reassigned only on a change.
		// While graphicToShow stays at 0, the material keeps its own texture.
		int lastFrame = graphicToShow;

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

			myCollider.enabled = false;
			
			transform.rigidbody.AddForceAtPosition(new Vector3(100,200,0),transform.position);
			
			AudioSource.PlayClipAtPoint(sounds[3], transform.position,0.5f);
			
			myAnimState++;
		}
		
		if(graphicToShow != lastFrame)
			spriteQuadObj.renderer.material.mainTexture = spriteSet[graphicToShow];
		
	}

	IEnumerator Fire ()
	{
		// Unlike skippyCat's Fire, this one leaves myAnimState alone and applies no upward
		// jumpForce. Only ActivateCollider's downward pull of twice jumpForce.y is applied.
		yield return new WaitForSeconds(0.2f);
		bringItOn = true;
		
		transform.rigidbody.useGravity = true;
		transform.rigidbody.mass = 1f;
		transform.rigidbody.drag = 0;
		
		StartCoroutine(ActivateCollider());
	}
	
	IEnumerator ActivateCollider ()
	{	
		transform.rigidbody.AddForceAtPosition(new Vector3(0,-jumpForce.y*2,0),transform.position);
		
		yield return new WaitForSeconds(0.2f);
		myCollider.enabled = true;
	}

	IEnumerator OnCollisionEnter(Collision collision) 
	{
		// Only the first collision has an effect, because nothing in this class clears the flag.
		if(alreadyCollided == false)
		{
			alreadyCollided = true;

			AudioSource.PlayClipAtPoint(sounds[0], transform.position,1.0f);
			AudioSource.PlayClipAtPoint(sounds[1], transform.position,1.0f);
			AudioSource.PlayClipAtPoint(sounds[2], transform.position,1.0f);
			
			// Shakes the camera 1.5 units on y for 0.4 s. The hash names callback methods that are
			// sent to the camera object at the start, on each update and at the end.
			iTween.ShakePosition(maincamObj,iTween.Hash("y",1.5f,"time",0.4f,"delay",0.0f,"onstart","segmentStarted","onstartparams","Shake started..." ,"onstarttarget",maincamObj,"onupdate","segmentUpdated","onupdateparams","shake","onupdatetarget",maincamObj,"oncomplete","segmentComplete","oncompleteparams","shake stopped." ));

			spriteQuadObj.transform.parent.SendMessage("Fire",SendMessageOptions.DontRequireReceiver);
			
			// Unity runs this handler as a coroutine, so the wait does not block. After 1.25 s,
			// state 3 cuts short any delay or laugh.
			yield return new WaitForSeconds(1.25f);
			
			myAnimState = 3;
		}
	}
}
