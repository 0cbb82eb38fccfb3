using UnityEngine;

/// <summary>
/// Child trigger that forwards a player pass to its parent row; the parent decides what is awarded.
/// </summary>
public class scoreTrigger : MonoBehaviour
{
	public GameObject[] sparkleOnCollectPS;
	public GameObject coinCollectedPS;
	
	public int pointsToAward = 1;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player") 
			transform.parent.SendMessage("BranchPassed",SendMessageOptions.DontRequireReceiver);
	}
}
