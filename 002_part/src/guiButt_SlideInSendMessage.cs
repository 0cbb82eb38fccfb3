/*
 * A GUITexture button stays hidden until Fire slides it in and then enables input. After that, a
 * Fire1 release or a mouse click sends message to messagee with this button's GameObject and plays
 * sounds[1], while hovering swaps textures and plays sounds[0]. With autofire set, Fire runs two
 * seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class guiButt_SlideInSendMessage : MonoBehaviour
{
	public Vector3 moveFromPos;
	public Texture normalTexture;
	public Texture hoverTexture;
	public Texture pressedTexture;
	public GameObject messagee;
	public string message = "ButtonPressed";
	public float onDelay = 2.0f;
	private int state;
	private GUITexture myGUITexture;
	public bool canUseControls;
	public bool autofire;
	public AudioClip[] sounds = new AudioClip[0] {};

	public virtual void Awake ()
	{
		guiTexture.enabled = false;
	}

	public virtual void Start ()
	{
		if(autofire) Invoke("Fire",2f);
	}

	public virtual void Update ()
	{
		if(!canUseControls) return;
		
		if(Input.GetButtonUp("Fire1")) {
			if(messagee) messagee.SendMessage(message, gameObject);
			AudioSource.PlayClipAtPoint(sounds[1], transform.position, 1.0f);
		}	
	}

	public virtual void Fire ()
	{
		// Tweens from the current position plus moveFromPos back to the current position. For
		// example, at (0.5, 0.5, 0) with moveFromPos (0, -1, 0), the button comes in from (0.5,
		// -0.5, 0), starts after onDelay and lasts 1 second, so with onDelay 2 it lands 3 seconds
		// after Fire.
		iTween.MoveFrom(gameObject, iTween.Hash("position", new Vector3(transform.position.x + moveFromPos.x, transform.position.y + moveFromPos.y, 
			transform.position.z + moveFromPos.z), "time", 1, "delay", onDelay, "easetype", 
			iTween.EaseType.spring, "looptype" , iTween.LoopType.none, "oncomplete" , "OnComplete"));
		guiTexture.enabled = true;	
	}

	// LocalHighscoresManager sends FireOff to the Local/Online button it swaps out: hidden as
	// before Fire, and Fire1 no longer presses it.
	public virtual void FireOff ()
	{
		guiTexture.enabled = false;
		canUseControls = false;
	}

	public virtual void OnComplete ()
	{
		// Only z moves, by 4 over half a second; for a GUITexture, z sets draw order rather than
		// screen position.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x + 0, transform.position.y + 0, 
			transform.position.z + 4), "time", 

		0.5f, "delay", 0, "easetype", 
			iTween.EaseType.easeOutBack, "looptype" , iTween.LoopType.none));	
		// Controls open as this last tween starts, not when it ends.
		canUseControls = true;
	}

	public virtual void OnMouseEnter ()
	{
		state++;
		if(state == 1) myGUITexture.texture = hoverTexture;
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 0.5f);
	}

	public virtual void OnMouseDown ()
	{
		state++;
		if(state == 2) myGUITexture.texture = pressedTexture;
	}

	public virtual void OnMouseUp ()
	{
		// A message is sent only for a release that follows both an enter and a press, which
		// brings state to 2.
		if(state == 2) {
			state--;
			if(messagee) messagee.SendMessage(message, gameObject);
			AudioSource.PlayClipAtPoint(sounds[1], transform.position, 1.0f);
		}
		else {
			state--;
			if(state < 0) state = 0;
		}
		myGUITexture.texture = normalTexture;
	}

	public virtual void OnMouseExit ()
	{
		if(state > 0) state--;
		if(state == 0) myGUITexture.texture = normalTexture;
	}

	public virtual void Main ()
	{
		myGUITexture = (GUITexture) GetComponent(typeof(GUITexture));
	}
}
