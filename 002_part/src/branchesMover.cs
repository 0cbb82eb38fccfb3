using UnityEngine;

/// <summary>
/// Obstacle row that jumps ahead by moveY once it is boundsTop above the player, counting
/// rows in steps of 10 and showing its parts only once the score nears its number.
/// </summary>
public class branchesMover : MonoBehaviour
{
	public GameObject playerChar;
	public GameObject GameCenterManagerObj;
	object myType;

	public bool medalAwarder;
	public GameObject medalObj;
	public Texture[] medalTexture = new Texture[4];

	public int[] medalAwardValue = new int[7];

	public GameObject myParticleSystem;

	public int branchNumber;
	public int original_branchNumber;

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

	public float maxXdist = 0.05f;

	void Awake()
	{
		if(playerChar == null)
			playerChar = GameObject.FindWithTag("Player");
		
		if(Application.isEditor == false)
			GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");

		// Both tables must stay ascending, since SetMedalTexture matches them exactly and the
		// achievement chain tests them in order.
		if(initialLoader_logic.static_isGameStick)
		{
			medalAwardValue[0] = 10;
			medalAwardValue[1] = 30;
			medalAwardValue[2] = 50;
			medalAwardValue[3] = 80;
			medalAwardValue[4] = 100;
			medalAwardValue[5] = 150;
			medalAwardValue[6] = 200;
		}
		else
		{
			medalAwardValue[0] = 10;
			medalAwardValue[1] = 30;
			medalAwardValue[2] = 50;
			medalAwardValue[3] = 100;
			medalAwardValue[4] = 150;
			medalAwardValue[5] = 200;
			medalAwardValue[6] = 300;
		}

		// Order matters: Deactivate runs last so every row starts hidden whatever RandomiseXpos or
		// SetMedalTexture did.
		RandomiseXpos();
		RandomMirror();
		SetMedalTexture();

		if(myParticleSystem)
			myParticleSystem.SetActive(false);

		Deactivate();
	}

	void RandomMirror()
	{
		if(Random.Range(0,20)<8)
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
	}
	
	void RandomiseXpos()
	{
		originalX = 0;
		// The range 0..20*PI scaled by maxXdist 0.05 gives a phase of 0..PI, so with waveMagnitude
		// 5 the x offset lands in 0..5, never left of pivotCompensation.
		wave = Random.Range(0.0f, 20*Mathf.PI) * maxXdist;
		transform.position = new Vector3(
			pivotCompensation + originalX + Mathf.Sin(wave) * waveMagnitude,
			transform.position.y,
			transform.position.z);
		
		// advance the wave counter
		wave += Time.deltaTime * waveSpeed;
	}

	void BranchPassed()
	{
		// Passes before the start or after the end score nothing and report nothing.
		if(gameplayDirector.use.gameHasStarted == false)
			return;
		if(gameplayDirector.use.gameHasEnded == true)
			return;


		FallingBird_ScoreManager.STATICaddPoints (1);

		if (medalAwarder) 
		{
			if (medalObj)
			{
				// activeSelf stops a second pass through the same row from awarding the coin
				// twice; Update re-enables the medal when the row moves.
				if(medalObj.activeSelf == true)
				{
					medalObj.SetActive(false);

					myParticleSystem.SetActive(true);
					myParticleSystem.particleSystem.Play();

					FallingBird_ScoreManager.STATICaddCoin ();
				}
			}
		}
		else
		{
			if (medalObj)
			{
				myParticleSystem.particleSystem.Stop();
				myParticleSystem.SetActive(false);
			}
		}
		
		if(GameCenterManagerObj)
		{
			if(medalAwarder)
				GameCenterManagerObj.SendMessage("ReportAchievement", 0, SendMessageOptions.DontRequireReceiver);


			// The first true test wins, so the highest threshold is tested first and only the
			// highest achievement reached is reported, e.g. row 30 reports achievement 2.
			if(branchNumber > medalAwardValue[6]-1)
				GameCenterManagerObj.SendMessage("ReportAchievement", 7, SendMessageOptions.DontRequireReceiver);
			
			else if(branchNumber > medalAwardValue[5]-1)
				GameCenterManagerObj.SendMessage("ReportAchievement", 6, SendMessageOptions.DontRequireReceiver);
			
			else if(branchNumber > medalAwardValue[4]-1)
				GameCenterManagerObj.SendMessage("ReportAchievement", 5, SendMessageOptions.DontRequireReceiver);
			else if(branchNumber > medalAwardValue[3]-1)
				GameCenterManagerObj.SendMessage("ReportAchievement", 4, SendMessageOptions.DontRequireReceiver);
			
			else if(branchNumber > medalAwardValue[2]-1)
				GameCenterManagerObj.SendMessage("ReportAchievement", 3, SendMessageOptions.DontRequireReceiver);
			
			else if(branchNumber > medalAwardValue[1]-1)
				GameCenterManagerObj.SendMessage("ReportAchievement", 2, SendMessageOptions.DontRequireReceiver);
			else if(branchNumber > medalAwardValue[0]-1)
				GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
		}
	}

	void SetMedalTexture()
	{
		// Only rows whose number equals a table entry keep a medal; every other row hides it. The
		// texture array is sized 4 in code, so the inspector must hold 7 entries before the last
		// three matches. A row without a medal object has nothing to set or hide.
		if(medalObj == null)
			return;

		if(branchNumber == medalAwardValue[0])
			medalObj.renderer.material.mainTexture = medalTexture[0];

		else if(branchNumber == medalAwardValue[1])
			medalObj.renderer.material.mainTexture = medalTexture[1];

		else if(branchNumber == medalAwardValue[2])
			medalObj.renderer.material.mainTexture = medalTexture[2];

		else if(branchNumber == medalAwardValue[3])
			medalObj.renderer.material.mainTexture = medalTexture[3];
		
		else if(branchNumber == medalAwardValue[4])
			medalObj.renderer.material.mainTexture = medalTexture[4];
		
		else if(branchNumber == medalAwardValue[5])
			medalObj.renderer.material.mainTexture = medalTexture[5];
		
		else if(branchNumber == medalAwardValue[6])
			medalObj.renderer.material.mainTexture = medalTexture[6];

		else
		{
			if (medalObj)
			{
				medalObj.SetActive(false);
				myParticleSystem.particleSystem.Stop();
				myParticleSystem.SetActive(false);
			}
		}
	}

	void Deactivate()
	{
		// The flag makes repeated calls cheap and keeps Update's reactivation check from firing on
		// rows already shown.
		if(inactive == false)
		{
			foreach(Transform part in branchObjs)
			{
				part.gameObject.SetActive(false);
			}
			inactive = true;
		}
	}
	
	public void Reinitialize()
	{
		if(playerChar == null)
		{
			playerChar = GameObject.FindWithTag("Player");
			
			if(Application.isEditor == false)
				GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameplayDirector.static_playerHasDied == true)
			return;


		// The player may be spawned after this row, so the lookup is retried each frame until
		// found.
		if (playerChar == null)
		{
			playerChar = GameObject.FindWithTag ("Player");
			
			if (Application.isEditor == false)
				GameCenterManagerObj = GameObject.FindWithTag ("GameCenterManagerObj");

			if (playerChar == null)
				return;
		}





		// test to see if there is room to move us downwards
		if (transform.position.y >= (playerChar.transform.position.y + boundsTop))
		{
			// move the branch
			transform.position = new Vector3 (transform.position.x,
			                                  (transform.position.y - moveY),
			              					  transform.position.z);
			// give it a new random horizontal position
			RandomiseXpos ();

			// store branch as value
			branchNumber += 10;

			if (medalObj)
				medalObj.SetActive (true);

			if (myParticleSystem) 
			{
				myParticleSystem.particleSystem.Stop ();
				myParticleSystem.SetActive (false);
			}

			if (medalAwarder) 
				SetMedalTexture ();


			Deactivate ();
		}

		// A recycled row stays hidden until the score is within 3 of its number, e.g. row 40
		// appears once the score passes 37.
		if (inactive && branchNumber<(FallingBird_ScoreManager.STATICpointsTotal+3)) 
		{
			foreach (Transform part in branchObjs) 
			{
				part.gameObject.SetActive (true);
			}
			
			inactive = false;
		}
	}
}
