/*
 * Slides this object between a hidden position and the spot it held in the scene, toggled by a
 * Fire3 release or by ShowHide. state runs 0 hidden, 1 sliding in, 2 shown, 3 sliding out, then
 * back to 0. The iTween completion callbacks move state from 1 to 2 and from 3 to 0, so input
 * during a slide is ignored. While the panel is shown, tagged GUI buttons and tables are
 * deactivated and time is frozen.
 */
using UnityEngine;

[System.Serializable]
public class CreditsSlideOnOff : MonoBehaviour
{
	public int state;
	public Vector3 onPos;
	public Vector3 offPos;
	public float speedOn;
	public float speedOff;
	private GameObject hideOkButt;
	private GameObject hideONLINEButt;
	private GameObject hideLOCALButt;
	private GameObject hideONLINETable;
	private GameObject hideLOCALTable;

	/// <summary>
	/// These are defaults only; values set in the Inspector are serialized and replace them.
	/// </summary>
	public CreditsSlideOnOff() {
		onPos = Vector3.zero;
		offPos = Vector3.zero;
		speedOn = 0.5f;
		speedOff = 0.5f;
	}

	public virtual void Start ()
	{
		// The scene placement becomes the shown position, so offPos must hold the place where the
		// panel waits hidden.
		onPos = transform.position;
		transform.position = offPos;
	}

	public virtual void Update ()
	{
		if(Input.GetButtonUp("Fire3")) {
			if(state == 0) {
				TweenOn();
				state = 1;
			}
			
			if(state == 2) {
				// OnCompleteOn froze time at 0, so time is restored before the slide-out starts.
				Time.timeScale = 1.0f;
				TweenOff();
				state = 3;
			}
		}
	}

	public virtual void ShowHide ()
	{
		if(state == 0) {
			TweenOn();
			state = 1;
		}
		
		if(state == 2) {
			Time.timeScale = 1.0f;
			TweenOff();
			state = 3;
		}
	}

	public virtual void TweenOn ()
	{
		// FindWithTag only finds active objects, so the lookups must come before anything is
		// hidden. The references are kept for TweenOff, which re-shows exactly these objects and
		// skips any that were not found.
		hideOkButt = GameObject.FindWithTag("GUIbutton-OK");
		hideONLINEButt = GameObject.FindWithTag("GUIbutton-ONLINE");
		hideLOCALButt = GameObject.FindWithTag("GUIbutton-LOCAL");
		hideONLINETable = GameObject.FindWithTag("tableOnline");
		hideLOCALTable = GameObject.FindWithTag("tableLocal");
		if (hideOkButt) hideOkButt.SetActive(false);
		if (hideONLINEButt) hideONLINEButt.SetActive(false);
		if (hideLOCALButt) hideLOCALButt.SetActive(false);
		if (hideONLINETable) hideONLINETable.SetActive(false);
		if (hideLOCALTable) hideLOCALTable.SetActive(false);		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(onPos.x, onPos.y, onPos.z), "time", speedOn, "delay", 0, "easetype", 
			iTween.EaseType.easeInBounce, "looptype" , iTween.LoopType.none, "oncomplete" , "OnCompleteOn"));	
	}

	public virtual void OnCompleteOn ()
	{
		state = 2;
		Time.timeScale = 0.0f;
	}

	public virtual void TweenOff ()
	{
		if (hideOkButt) hideOkButt.SetActive(true);
		if (hideONLINEButt) hideONLINEButt.SetActive(true);
		if (hideLOCALButt) hideLOCALButt.SetActive(true);
		if (hideONLINETable) hideONLINETable.SetActive(true);
		if (hideLOCALTable) hideLOCALTable.SetActive(true);			
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(offPos.x, offPos.y, offPos.z), "time", speedOff, "delay", 0, "easetype", 
			iTween.EaseType.spring, "looptype" , iTween.LoopType.none, "oncomplete" , "OnCompleteOff"));	
	}

	public virtual void OnCompleteOff ()
	{
		state = 0;
	}

	public virtual void Main ()
	{
	}
}
