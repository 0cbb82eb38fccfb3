/*
 * Runs a pickup that rides along with a row: when it is boundsTop or more above the player it is
 * shifted by subtracting moveY, and its x and mirroring are randomised again if randomStartX and
 * randomStartMirror allow. BranchPassed is reached through SendMessage from scoreTrigger when the
 * Player enters a child trigger. It adds one feather point and, if the medal object is showing,
 * hides it and plays the particle effect in its place. Each jump shows the medal again and
 * switches the effect off. All movement stops while gameplayDirector.static_playerHasDied is true.
 */
using UnityEngine;

public class powerupFeather : MonoBehaviour
{
	public bool randomStartX = true;
	public bool randomStartMirror = true;

	public GameObject playerChar;
	public GameObject GameCenterManagerObj;
	object myType;
	
	public bool medalAwarder;
	public GameObject medalObj;
	public Texture[] medalTexture = new Texture[4];
	
	public int[] medalAwardValue = new int[7];
	
	public GameObject myParticleSystem;
	
	public int branchNumber;
	
	public Transform[] branchObjs;
	public bool inactive;
	
	// boundary settings
	public int boundsTop = 25;
	public int boundsBot = -80;
	
	// move settings
	public int moveY = -100; 
	// sinewave settings
	public float waveMagnitude = 5.0f;
	public float waveSpeed = 2.0f;
	
	private float wave;
	private float originalX;
	private float pivotCompensation;

	public AudioClip[] sounds = new AudioClip[0];

	public float maxXdist = 0.05f;
	
	void Awake()
	{
		if(playerChar == null)
			playerChar = GameObject.FindWithTag("Player");
		
		if(Application.isEditor == false)
			GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");

		if(randomStartX)
			RandomiseXpos();

		if (randomStartMirror)
			RandomMirror();

		if(myParticleSystem)
			myParticleSystem.SetActive(false);
	}
	
	void RandomMirror()
	{
		// Random.Range with ints excludes 20, so 8 of the 20 values flip the x scale, a 40%
		// chance. Flipping a second time restores the original facing.
		if(Random.Range(0,20)<8)
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
	}
	
	void RandomiseXpos()
	{
		originalX = 0;
		// With maxXdist 0.05, wave lies between 0 and π, so Sin(wave) is between 0 and 1. The sum
		// below comes to half of Sin(wave) plus both offsets. With both offsets at 0 and
		// waveMagnitude 5, x falls between 0 and 2.5.
		wave = Random.Range(0.0f, 20*Mathf.PI) * maxXdist;
		transform.position = new Vector3(
			((pivotCompensation + originalX + Mathf.Sin(wave) - (Mathf.Sin(wave)/2)) * waveMagnitude),
			transform.position.y,
			transform.position.z);
		
		// advance the wave counter
		wave += Time.deltaTime * waveSpeed;
	}
	
	void BranchPassed()
	{
		FallingBird_ScoreManager.STATICaddFeatherPoints (1);

		if (medalObj)
		{
			if(medalObj.activeSelf == true)
			{
				medalObj.SetActive(false);

				// Keeps the effect's own y and z and takes only the medal's x, so the burst
				// appears where the feather stood.
				myParticleSystem.transform.localPosition = new Vector3(medalObj.transform.localPosition.x,
				   myParticleSystem.transform.localPosition.y,
				   myParticleSystem.transform.localPosition.z);

				myParticleSystem.SetActive(true);
				myParticleSystem.particleSystem.Play();
			}
		}
		
		if(GameCenterManagerObj)
		{
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameplayDirector.static_playerHasDied == true)
			return;
		
		
		if (playerChar == null)
		{
			playerChar = GameObject.FindWithTag ("Player");
			
			if (Application.isEditor == false)
				GameCenterManagerObj = GameObject.FindWithTag ("GameCenterManagerObj");
		}
		
		
		// test to see if there is room to move us downwards
		if (transform.position.y >= (playerChar.transform.position.y + boundsTop))
		{
			// move the branch
			transform.position = new Vector3 (transform.position.x,
			                                  (transform.position.y - moveY),
			              					  transform.position.z);

			// give it a new random horizontal position
			if(randomStartX)
				RandomiseXpos ();

			// mirror it at random
			if(randomStartMirror)
				RandomMirror ();

			// Once the row has jumped, the medal is shown again and the effect is turned off, so
			// the row can be collected once more.
			if (medalObj)
				medalObj.SetActive (true);
			
			if (myParticleSystem) 
			{
				myParticleSystem.particleSystem.Stop ();
				myParticleSystem.SetActive (false);
			}
		}

	}
}
