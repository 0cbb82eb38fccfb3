/*
 * Runs a timed walkthrough of instruction panes as a numeric state machine. Each odd state shows
 * the next pane, slides this object 50 units further left with iTween, and advances to an even
 * state that waits. The tween names OnCompletedSlide as its oncomplete callback; after paneDelay
 * seconds it bumps the state to the next odd value. State 11 hides a pane and sends message to
 * messagee, and state 12 then does nothing. At least five panes and five slide delays are
 * required.
 */
using System;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

[System.Serializable]
public class instructionsDirector : MonoBehaviour
{
	public Transform[] instructionPanes;
	public Vector3 startPos;
	public int myState;
	public float[] paneSlideDelay;
	public float paneDelay = 6;
	public float newX;
	public GameObject messagee;
	public string message = "ButtonPressed";
	public virtual void Awake()
	{
		// Runs before Start, so every pane is hidden before state 1 shows the first one.
		foreach(Transform pane in instructionPanes)pane.gameObject.SetActive(false);
	}

	public virtual void Start()
	{
		var position = transform.position;
		// Fixes x at 50 as the base position. Because newX grows by -50 per pane, the slide
		// targets are x = 0, -50, -100, -150 and -200.
		position.x = 50;
		transform.position = position;
		startPos = transform.position;
		myState = 1;
	}

	public virtual void Update()
	{
		if(myState == 1)
		{
			instructionPanes[0].gameObject.SetActive(true);
			newX -= 50;
			// The delay is set before the slide starts, so the wait after this slide uses this
			// pane's own value.
			paneDelay = paneSlideDelay[0];
			SlideAlongToNextPane();
			myState++;
		}
		else if(myState == 2)
		{
			return;
		}
		else if(myState == 3)
		{
			instructionPanes[1].gameObject.SetActive(true);
			newX -= 50;
			paneDelay = paneSlideDelay[1];
			SlideAlongToNextPane();
			myState++;
		}
		else if(myState == 4)
		{
			return;
		}
		else if(myState == 5)
		{
			// Panes two steps back are hidden here, so at most two stay active.
			instructionPanes[0].gameObject.SetActive(false);
			instructionPanes[2].gameObject.SetActive(true);
			newX -= 50;
			paneDelay = paneSlideDelay[2];
			SlideAlongToNextPane();
			myState++;
		}
		else if(myState == 6)
		{
			return;
		}
		else if(myState == 7)
		{
			instructionPanes[1].gameObject.SetActive(false);
			instructionPanes[3].gameObject.SetActive(true);
			newX -= 50;
			paneDelay = paneSlideDelay[3];
			SlideAlongToNextPane();
			myState++;
		}
		else if(myState == 8)
		{
			return;
		}
		else if(myState == 9)
		{
			instructionPanes[2].gameObject.SetActive(false);
			instructionPanes[4].gameObject.SetActive(true);
			newX -= 50;
			paneDelay = paneSlideDelay[4];
			SlideAlongToNextPane();
			myState++;
		}
		else if(myState == 10)
		{
			return;
		}
		else if(myState == 11)
		{
			instructionPanes[3].gameObject.SetActive(false);
			// The send is skipped when no messagee is assigned; either way the state moves to 12
			// and stops. Pane 4 stays visible.
			if(messagee)messagee.SendMessage(message, gameObject);
			myState++;
		}
	}

	public virtual void SlideAlongToNextPane()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(startPos.x + newX,startPos.y,startPos.z),"time",1f,"delay",0,"easetype",iTween.EaseType.easeInBounce,"looptype",iTween.LoopType.none,"oncomplete","OnCompletedSlide"));
	}

	public virtual IEnumerator OnCompletedSlide()
	{
		yield return new WaitForSeconds(paneDelay);
		// The state changes only here, once the wait is over, which moves an even waiting state to
		// the next odd one.
		myState++;
	}
	public virtual void Main(){}
}
