/*
 * Runs the title screen: a sprite on a 5 by 5 sheet animates by myAnimState, and each frame a
 * coroutine merges on-screen and controller button presses. The start press tweens the menu off,
 * plays particles and sounds, knocks the parent over with a force and loads nextLevel. Other
 * presses open the leaderboard, a store page or achievements, then wait out canPressDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

[System.Serializable]
public class titlescreenLittleBirdy : MonoBehaviour 
{
	public GameObject spriteQuadObj;
	public GameObject skippyCatObj;
	public GameObject gamelogoObj;
	
	public string nextLevel = string.Empty;
	public int myAnimState = 5;
	public int graphicToShow = 20;
	public float animTimer = 1.0f;
	public float animSpeed = 1.0f;
	public int animFrameStart = 0;
	public int animFrameEnd = 3;
	
	public GameObject MoPubAdManager;
	public GameObject GameCenterManagerObj; 
	
	public Transform[] particleSystems = new Transform[0];
	
	public string iTunesURL = "https://store.example/app/id000000000";
	public string googlePlayStoreURL = "market://details?id=com.example.game";
	public string facebookURL = "https://social.example/gamepage";
	
	public Transform[] guiButts;
	public GameObject[] guiButt;
	public bool[] touchButt;
	
	public bool touchButt3;
	public bool touchButt4;
	public bool touchButt5;
	public static bool static_touchButt3;
	public static bool static_touchButt4;
	public static bool static_touchButt5;
	
	public GameObject guiJoyButtX;
	public GameObject guiJoyButtY;
	public GameObject guiJoyButtZ;
	
	public bool fButt3;
	public bool fButt4;
	public bool fButt5;
	
	public bool canPress = true;
	public float canPressDelay = 1.0f;
	
	public AudioClip[] sounds = new AudioClip[0];
	
	public int framesWide = 5;
	public int framesHigh = 5;
	public float offsetU;
	public float offsetV;
	private float frameWidth = 0.2f;
	private float frameHeight = 0.2f;
	
	
	public void Start()
	{
		// State 0 selects the idle loop of frames 12 and 13 in UpdateSpriteGraphics.
		myAnimState = 0;
		particleSystems[0].gameObject.SetActive(false);
		// FindButtons runs after half a second; until then, guiButt slots left empty in the
		// inspector stay null and UpdateControls skips them.
		Invoke("FindButtons",0.5f);
		
		Invoke("OpenTransition",1.0f);
		
		GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");
		
		if(GameCenterManagerObj){
			GameCenterManagerObj.SendMessage("GetItemsForPurchase", SendMessageOptions.DontRequireReceiver);
			GameCenterManagerObj.SendMessage("GetPurchasedItems", SendMessageOptions.DontRequireReceiver);
		}
		
		Time.timeScale = 1.0f;
	}
	
	public void OpenTransition()
	{
		transitionsManager.STATICtransitionActivate = true;
		transitionsManager.STATICtransitionShouldBeShown = false;
	}
	
	public void Update()
	{
		if(!GameCenterManagerObj) GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");
		
		UpdateSpriteGraphics();
		
		// A new UpdateControls coroutine starts every frame. Most finish at once, but one that
		// sees the start press keeps running through its waits while canPress stays false.
		StartCoroutine( UpdateControls() );
	}
	
	public void FindButtons()
	{
		// Slot order matters: touchButt[i] mirrors guiButt[i], and UpdateControls treats 0 as
		// start, 1 as leaderboard, 2 as URL and 3 as achievements.
		if(!guiButt[0]) guiButt[0] = GameObject.FindWithTag("GuiButtRetry");
		if(!guiButt[1]) guiButt[1] = GameObject.FindWithTag("GuiButtScores");
		if(!guiButt[2]) guiButt[2] = GameObject.FindWithTag("GuiButtRate");
		if(!guiButt[3]) guiButt[3] = GameObject.FindWithTag("GuiButtAwards");
	}
	
	public void PlayParticles()
	{
		particleSystems[0].particleSystem.Play();
		
		particleSystems[1].particleSystem.Play();
		
		particleSystems[2].particleSystem.Play();
	}
	
	public IEnumerator UpdateControls()
	{
		// A button counts as pressed while its thisIsActive component is enabled, so touchButt
		// needs at least as many entries as guiButt.
		for(int i=0; i<guiButt.Length; i++)
			if(guiButt[i])
				if(((thisIsActive) guiButt[i].GetComponent(typeof(thisIsActive))).enabled == true)
					touchButt[i] = true;
				else
					touchButt[i] = false;
		
		// Presses are ignored unless page 0 is shown, and guiPagesManager.use must already be set
		// or this throws.
		if(guiPagesManager.use.mainmenuPage != 0) yield break;
		if(Time.timeScale > 0){
		// Controller buttons only add presses on top of the on-screen state, and only while
		// timeScale is above zero.
		if (Input.GetButtonDown ("Fire1")) touchButt[0]=true;
		if(Input.GetButtonDown ("Fire3")) touchButt[1]=true;
		if(Input.GetButtonDown ("Fire4")) touchButt[3]=true;
		if(Input.GetButtonDown ("StartButton")) touchButt[0]=true;
		}
		
		if(canPress){
			if(touchButt[0]){
				canPress = false;
				// The cooldown outlasts the 4.2 s sequence below, so it runs once before the level loads.
				canPressDelay = 5.0f;
				
				if(guiButts[0]) guiButts[0].gameObject.transform.parent.gameObject.SendMessage("TweenOff",SendMessageOptions.DontRequireReceiver);
				gamelogoObj.SendMessage("TweenOff",SendMessageOptions.DontRequireReceiver);
				
				yield return new WaitForSeconds(0.7f);
				skippyCatObj.SendMessage("Fire",SendMessageOptions.DontRequireReceiver);
				
				yield return new WaitForSeconds(0.7f);
				particleSystems[0].gameObject.SetActive(true);
				particleSystems[0].particleSystem.Play();
				// Integer Random.Range excludes its max, so this picks sounds[1] or sounds[2];
				// sounds needs five clips for the later sounds[4].
				AudioSource.PlayClipAtPoint(sounds[Random.Range(1,3)], Camera.main.transform.position, 1f);
				
				yield return new WaitForSeconds(0.3f);
				// Integer Random.Range(-3,3) gives -3 to 2, so x runs from -50 to 200 in steps of
				// 50; for -3, x = -150 + 100 = -50.
				Vector3 direction = new Vector3(Random.Range(-3,3)*50+100, 150, -300);
				
				// On first use this adds a rigidbody to the parent with X and Y rotation locked,
				// then pushes at this object's position so the parent spins about Z and falls.
				if(!transform.parent.gameObject.rigidbody){
					transform.parent.gameObject.AddComponent("Rigidbody");
					transform.parent.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					transform.parent.rigidbody.AddForceAtPosition(direction, transform.position);
					transform.parent.rigidbody.useGravity = true;
				}else{
					transform.parent.rigidbody.AddForceAtPosition(direction, transform.position);
					transform.parent.rigidbody.useGravity = true;
				}
				
				myAnimState = 1;
				
				yield return new WaitForSeconds(0.25f);
				AudioSource.PlayClipAtPoint(sounds[Random.Range(1,3)], Camera.main.transform.position, 1f);
				
				yield return new WaitForSeconds(0.25f);
				AudioSource.PlayClipAtPoint(sounds[4], Camera.main.transform.position, 0.42f);
				
				yield return new WaitForSeconds(1.0f);
				transitionsManager.STATICtransitionShouldBeShown = true;
				
				yield return new WaitForSeconds(1);
				Application.LoadLevel(nextLevel);
			}
			if(touchButt[1]){
				if(GameCenterManagerObj) GameCenterManagerObj.SendMessage("OpenLeaderboard", SendMessageOptions.DontRequireReceiver);
				canPress = false;
				if(initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA)
					canPressDelay = 0.1f;
				else
					canPressDelay = 1.0f;
			}
			if(touchButt[2]){
				canPress = false;
				canPressDelay = 1.0f;
				if(Application.platform == RuntimePlatform.IPhonePlayer)
					Application.OpenURL(iTunesURL);
				else if(Application.platform == RuntimePlatform.Android)
					Application.OpenURL(googlePlayStoreURL);
				else
					Application.OpenURL(facebookURL);
			}
			if(touchButt[3]){
				if(GameCenterManagerObj) GameCenterManagerObj.SendMessage("OpenAchievements", SendMessageOptions.DontRequireReceiver);
				canPress = false;
				if(initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA)
					canPressDelay = 0.1f;
				else
					canPressDelay = 1.0f;
			}
		}else{
			// Counts down only while canPress is false; once it reaches zero, a later coroutine
			// re-enables presses.
			if(canPressDelay > 0){
				canPressDelay -= 1 * Time.deltaTime;
			}else{
				canPress = true;
			}
		}
	}
	
	public void UpdateSpriteGraphics()
	{
		
		// Each state picks a frame range and a seconds-per-step speed; state 2 is never set in
		// this class.
		if(myAnimState == 0){
			animFrameStart = 12;
			animFrameEnd = 13;
			animSpeed = 2.0f;
		}
		else if(myAnimState == 1){
			animFrameStart = 14;
			animFrameEnd = 14;
			animSpeed = 0.1f;
		}
		else if(myAnimState == 2){
			animFrameStart = 10;
			animFrameEnd = 11;
			animSpeed = 0.088f;
		}
		
		// When the state changes, the frame snaps into the new range at once; for example, frame
		// 13 under state 1 becomes 14.
		if(graphicToShow > animFrameEnd || graphicToShow < animFrameStart) graphicToShow = animFrameStart;
		
		if(animTimer > 0){
			animTimer -= 1 * Time.deltaTime;
		}else{
			animTimer = animSpeed;
			// Advances one frame every animSpeed seconds and wraps from animFrameEnd back to
			// animFrameStart, so state 0 alternates 12, 13, 12 every two seconds.
			if(graphicToShow < animFrameEnd){
				graphicToShow ++;
			}else{
				graphicToShow = animFrameStart;
			}
		}
		SetSprite(graphicToShow);
	}
	
	public void SetSprite(int frame)
	{
		frameWidth = 1.0f/framesWide;
		frameHeight = 1.0f/framesHigh;		
		
		// Maps the frame index to a sheet cell: for frame 12 on a 5 by 5 sheet, column 12 % 5 = 2
		// gives U 0.4, and row 12 / 5 = 2 gives V 0.4.
		offsetU = frame % framesWide * frameWidth;
		offsetV = ((frame / framesWide) % framesHigh) * frameHeight;
		
		// Flipping V with 1 - frameHeight - offsetV puts row 0 in the top strip; frame 12 lands at
		// V 0.4.
		spriteQuadObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetU, 1.0f-frameHeight-offsetV));	
	}
}
