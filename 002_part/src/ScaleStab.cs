using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScaleStab : MonoBehaviour 
{
	/// <summary>
	/// Counted down only once. It is never restored, so later Fire calls start with no initial
	/// delay.
	/// </summary>
	public float initialDelay;
	public float delayRepeat;
	private float INITdelayRepeat;
	/// <summary>
	/// -1 idle, 0 initial delay, 1 start the grow, 2 wait delayRepeat, 3 reset the wait and loop
	/// back to 1. Without loop it stays in 3.
	/// </summary>
	public int myState = -1;
		
	public Vector3 iTweenOriginalScale = Vector3.zero;
	public Vector3 iTweenNewScale = Vector3.zero;
	private Vector3 iTweenNewScaleINIT = Vector3.zero;
	public float iTweenTime = 1;
	public float iTweenDelay;
    public bool autofire;
    public bool loop;
	public string easetypeIn = "easeInOutSine";
	public string easetypeOut = "easeInOutSine";
	
	private float iTweenTimeINIT = 1;

	//stores inital values
	public virtual void Start ()
	{
		INITdelayRepeat = delayRepeat;
		
		iTweenOriginalScale = transform.localScale;
		iTweenTimeINIT = iTweenTime;
		// Copies are taken here so Fire can undo the values set by FireTwiceSpeed and FireCrash.
		iTweenNewScaleINIT = iTweenNewScale;
		myState = -1;
		
		if (autofire)	
			Fire();
	}
	
	//function to force play animation
	public virtual void Fire()
	{
		//store target values incase the pulse was turned on and off previously
		iTweenTime = iTweenTimeINIT;
		iTweenNewScale = iTweenNewScaleINIT;
		//tell the system to play the animation
		myState = 0;
	}
	
	//function to force play animation
	public virtual void FireTwiceSpeed()
	{
		//store target values incase the pulse was turned on and off previously
		iTweenTime = iTweenTimeINIT * 0.5f;
		// Absolute scale, not relative to the original. Only x and y are set; z keeps its last
		// target.
		iTweenNewScale.x = 1.1f;
		iTweenNewScale.y = 0.9f;
		//tell the system to play the animation
		myState = 0;
	}
	
	//function to force play animation
	public virtual void FireCrash()
	{
		//store target values incase the pulse was turned on and off previously
		iTweenTime = iTweenTimeINIT * 1.25f;
		// FireCrash uses 1.25 times the time: a 1 s base gives 1.25 s to grow and 0.625 s to
		// return.
		iTweenNewScale.x = 0.7f;
		iTweenNewScale.y = 1.4f;
		//tell the system to play the animation
		myState = 0;
	}
	
	//runs INSIDE the Update function
	public virtual void Update () 
	{
		//if on
		if (myState == 0)
		{		
			//after an initial delay
			if (initialDelay > 0)
				initialDelay -= 1 * Time.deltaTime;
			else
			myState++;
		}

		//play the animation
		else if ((myState == 1))
		{
			//start the animation
			Hashtable hashTable = new Hashtable ();
			hashTable.Add("scale", iTweenNewScale);
			hashTable.Add("time", iTweenTime);
			hashTable.Add("delay", iTweenDelay);
			hashTable.Add("space","self");
			hashTable.Add("easetype", easetypeIn);
			hashTable.Add("looptype", "none");
			hashTable.Add("oncomplete", "halfComplete");
			// halfComplete starts the return to the original scale when this grow ends.
			iTween.ScaleTo(gameObject, hashTable);
			
			//increase the system's animation state
			myState++;
		}
		
		//wait for the delay before looping
		else if ((myState == 2))
		{		
			//after an initial delay
			if (delayRepeat > 0)
				delayRepeat -= 1 * Time.deltaTime;
			else
			myState++;
		}
		//turn off
		else if ((myState == 3))
		{
			//reset the delay
			delayRepeat = INITdelayRepeat;
			//run the loop
			if (loop)
			myState = 1;
		}
	}
	
	//called after the animation has halfway finished
	public virtual void halfComplete () 
	{
		//move the animation back to its inital state
		Hashtable hashTable = new Hashtable ();
		hashTable.Add("scale", iTweenOriginalScale);
		// The return takes half the time: with iTweenTime 1, the grow takes 1 s and the shrink 0.5
		// s.
		hashTable.Add("time", iTweenTime * 0.5f);
		hashTable.Add("delay", iTweenDelay);
		hashTable.Add("space","self");
		hashTable.Add("easetype", easetypeOut);
		hashTable.Add("looptype", "none");
		iTween.ScaleTo (gameObject, hashTable);
	}
}
