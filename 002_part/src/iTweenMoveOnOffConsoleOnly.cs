using UnityEngine;
using System.Collections;

[System.Serializable]
public class iTweenMoveOnOffConsoleOnly : MonoBehaviour 
{
	public Vector3 iTweenMoveOriginalPos = Vector3.zero;
	public Vector3 iTweenMoveOnFromPos = Vector3.zero;
	public Vector3 iTweenMoveOffToPos = Vector3.zero;
	public float iTweenOnTime = 3;
	public float iTweenOffTime = 3;
	public float iTweenLooktime;
	public float iTweenOnDelay = 2;
	public string iTweenMoveOnEasetype = "easeInOutSine";
	public float iTweenOffDelay = 2;
	public string iTweenMoveOffEasetype = "easeInOutSine";
	public bool loop;
	public bool autoStart;
	public bool autoEnd;
	public bool autoKill;
	
	/// <summary>
	/// Index 0 is the on sound, 1 the off sound, 2 the complete sound. soundDelay uses the same
	/// indices, so both arrays need at least three entries.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[3];
	public float[] soundDelay = new float[3];
	
	/// <summary>
	/// Removes itself unless one of the two loader flags is already set when Awake runs. Otherwise
	/// it removes the iTweenMoveOnOffManual on the same object, so only one of the two moves it.
	/// </summary>
	public virtual void Awake()
	{
		//if the game isnt for piccolo, kill the script
		if (!initialLoader_logic.static_isGameStick && !initialLoader_logic.static_isOUYA)
			Destroy(this);
		else //if the game is for piccolo, logic out any keep scripts
		{
			//turn off piccolo tags
			iTweenMoveOnOffManual manualMover = (iTweenMoveOnOffManual)gameObject.GetComponent(typeof(iTweenMoveOnOffManual));
			Destroy(manualMover);
		}
	}
	
	public virtual void Start ()
	{
		reset();
		
		// DelayedStart runs about 0.01 s later, after every Start of this frame has finished.
		Invoke("DelayedStart", 0.01f);
	}
	
	public virtual void DelayedStart ()
	{
		transform.localPosition = iTweenMoveOnFromPos;
		if (autoStart) Fire();
	}
	
	public virtual void Fire()
	{
		TweenOn();
	}

	/// <summary>
	/// Same move as TweenOn, but with a caller-given delay in whole seconds. It has no oncomplete,
	/// so halfComplete and Complete never follow and no sound plays.
	/// </summary>
	public virtual void TweenOnDelayed (int delayTime)
	{
		Hashtable hashTable = new Hashtable();
		hashTable.Add("position", iTweenMoveOriginalPos);
		hashTable.Add("time", iTweenOnTime);
		hashTable.Add("delay", delayTime);
		hashTable.Add("space","self");
		hashTable.Add("isLocal",true);
		hashTable.Add("easetype", iTweenMoveOnEasetype);
		hashTable.Add("looptype", "none");
		iTween.MoveTo(gameObject, hashTable);
	}
	
	public virtual void TweenOn ()
	{
		Hashtable hashTable = new Hashtable();
		hashTable.Add("position", iTweenMoveOriginalPos);
		hashTable.Add("time", iTweenOnTime);
		hashTable.Add("delay", iTweenOnDelay);
		hashTable.Add("space","self");
		hashTable.Add("isLocal",true);
		hashTable.Add("easetype", iTweenMoveOnEasetype);
		hashTable.Add("looptype", "none");
		// Chain: halfComplete runs when the on-move ends. With autoEnd it starts TweenOff, whose
		// oncomplete is Complete.
		hashTable.Add("oncomplete", "halfComplete");
		iTween.MoveTo(gameObject, hashTable);
		
		//ON SOUND
		if (sounds != null)
		if (sounds[0])
		Invoke("PlayTweenOnSound", soundDelay[0]);
	}
	
	public virtual void TweenOff ()
	{
		Hashtable hashTable = new Hashtable();
		hashTable.Add("position", iTweenMoveOffToPos);
		hashTable.Add("time", iTweenOffTime);
		hashTable.Add("delay", iTweenOffDelay);
		hashTable.Add("space","self");
		hashTable.Add("isLocal",true);
		hashTable.Add("easetype", iTweenMoveOffEasetype);
		hashTable.Add("looptype", "none");
		hashTable.Add("oncomplete", "Complete");
		iTween.MoveTo (gameObject, hashTable);
		
		//ON SOUND
		if (sounds != null)
		if (sounds[1])
		Invoke("PlayTweenOffSound", soundDelay[1]);
	}
	
	public virtual void PlayTweenOnSound() 
	{
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1);
	}
	
	public virtual void PlayTweenOffSound() 
	{
		AudioSource.PlayClipAtPoint(sounds[1], transform.position, 1);
	}
	
	public virtual void PlayTweenCompleteSound() 
	{
		AudioSource.PlayClipAtPoint(sounds[2], transform.position, 1);
	}
	
	public virtual void reset ()
	{
	}
	
	public virtual void kill ()
	{
	}
	
	public virtual void halfComplete()
	{
		//auto tween out
		if (autoEnd)
			TweenOff();
	}
	
	/// <summary>
	/// Without autoEnd the object snaps back to its on-from position, ready to fire again. With
	/// autoKill the whole GameObject is destroyed, just after the complete sound when it has one.
	/// </summary>
	public virtual void Complete ()
	{
		//if the thing was constant, reset
		if (autoEnd == false)
			transform.localPosition = iTweenMoveOnFromPos;
			
		//complete sound
		if  ((sounds != null))
		if (sounds[2])
		Invoke("PlayTweenCompleteSound", soundDelay[2]);
		
		//if the things assigned to delete
		if (autoKill)
			Destroy(gameObject, (sounds != null && sounds[2]) ? soundDelay[2] + 0.01f : 0f);
	}
}
