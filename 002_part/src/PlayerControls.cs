/*
 * Drives a knife-throwing player in two modes and switches between them when the knives run out.
 * Update runs one control routine chosen by playMode, writes timeSpeed to Time.timeScale, then
 * calls managePlayMode. In mode 0 a frame-stepped state machine in myState swings the object with
 * iTween RotateAdd tweens, first about y and then about x, and throws on button release. In mode 1
 * a clicked raycast aims and throws at once. ThrowKnife counts knifeCount down and, on the last
 * knife, sets canChangePlayMode, which makes managePlayMode start changePlayMode to turn the
 * camera pivot, retune the field of view, refill the knives and flip playMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class PlayerControls : MonoBehaviour
{
	public Transform aimlineTarget;

	public Transform aimLineObj;

	public Transform knifeHand;

	public Transform knifeObj;

	public Transform DrumRoll;

	public Transform drumRollObj;

	public Transform cameraPivotObj;

	public int playMode;

	public bool canChangePlayMode;

	public bool canThrowKnife;

	public bool knifeInHand;

	public int knifeCount = 10;

	[NonSerialized]
	public static int STATICknifeCount = 10;

	public float tweenTime = 1f;

	public string myEaseType = "easeInOutCirc";

	/// <summary>
	/// Step of the mode 0 state machine in Controls1. Steps 1 and 5 are left only through
	/// OnComplete from the short lead-in tweens, step 7 only through a throw, and -1 forces a
	/// rotation reset.
	/// </summary>
	public int myState = 0;

	public float myDelay = 0f;

	/// <summary>
	/// Controls1 reads index 1 as the pause after a throw and Controls0 also reads index 0, so the
	/// array needs at least two entries.
	/// </summary>
	public float[] aimDelay;

	public Camera camCloseup;

	[NonSerialized]
	public static bool STATICwheelcamOff = false;

	/// <summary>
	/// Written to Time.timeScale every frame, so any other write to Time.timeScale is overwritten
	/// on the next Update.
	/// </summary>
	public float timeSpeed = 1f;

	public float timeSpeedTarget = 1f;

	public float timeSlowmoTarget = 0.25f;

	public float fovFrom = 80f;

	public float fovTo = 48f;

	public float fovSpeed = 3f;

	public float RotX = 0f;

	public float RotY = 0f;

	public float RotZ = 0f;

	private float myStartRotX = 0f;

	private float myStartRotY = 0f;

	private float myStartRotZ = 0f;

	private Vector3 targetLoc;

	public virtual void Awake()
	{
		myStartRotX = transform.rotation.x;
		myStartRotY = transform.rotation.y;
		myStartRotZ = transform.rotation.z;
		playMode = 0;
	}

	public virtual void Start()
	{
		camCloseup.enabled = false;
		cameraFOVChange();
	}

	public virtual void cameraFOVChange()
	{
		// iTween interpolates from fovFrom to fovTo after a 1 second delay, calling OnUpdateFOV
		// with each value and OnCompleteFOV at the end; changePlayMode sets the three fields
		// before each call so both switches reuse this one tween.
		iTween.ValueTo(gameObject, iTween.Hash(new object[]{ "time", fovSpeed, "delay", 1f, "from", fovFrom, "to", fovTo, "easetype", "easeInSine", "onupdate", "OnUpdateFOV", "oncomplete", "OnCompleteFOV" }));
	}

	public virtual IEnumerator changePlayMode()
	{
		// The aim line hides one second in, and the switch itself waits two seconds, during which
		// Update keeps running the current mode's controls.
		StartCoroutine_Auto(ActivateAimLine(0));
		yield return new WaitForSeconds(2f);
		if (playMode == 0)
		{
			// The aim swing may have restarted during the wait; mode 1 turns the hand by clicks.
			iTween.Stop(gameObject, "RotateAdd");
			iTween.RotateTo(cameraPivotObj.gameObject, new Hash {
				{ "y", 180 },
				{ "time", tweenTime },
				{ "delay", 0f },
				{ "space", "self" },
				{ "easetype", "elastic" },
				{ "looptype", "none" }
			});
			// Widens the view from 48 to 100 over half a second, starting one second after the
			// pivot begins turning.
			fovFrom = 48;
			fovTo = 100;
			fovSpeed = 0.5f;
			cameraFOVChange();
			playMode = 1;
			knifeCount = 3;
			// Clears any slow motion left from the last throw, since mode 1 never eases timeSpeed
			// back itself.
			timeSpeed = 1f;
		}
		else if (playMode == 1)
		{
			iTween.RotateTo(cameraPivotObj.gameObject, new Hash {
				{ "y", 0 },
				{ "time", tweenTime },
				{ "delay", 0f },
				{ "space", "self" },
				{ "easetype", "elastic" },
				{ "looptype", "none" }
			});
			fovFrom = 100;
			fovTo = 48;
			fovSpeed = 1.5f;
			cameraFOVChange();
			playMode = 0;
			knifeCount = 3;
			StartCoroutine_Auto(ActivateAimLine(1));
			// Makes the next Controls1 frame stop any swing and zero the local rotation before a
			// fresh aim cycle starts at step 0.
			myState = -1;
		}
	}

	public virtual void managePlayMode()
	{
		STATICknifeCount = knifeCount;
		// The flag is cleared right after the coroutine starts, so only one switch runs per last
		// throw even though this runs every frame.
		if (canChangePlayMode)
		{
			StartCoroutine_Auto(changePlayMode());
			canChangePlayMode = false;
		}
	}

	public virtual void OnUpdateFOV(float newVal)
	{
		Camera.main.fieldOfView = newVal;
	}

	public virtual void OnCompleteFOV()
	{
		Camera.main.fieldOfView = fovTo;
	}

	public virtual void Update()
	{
		if (playMode == 0)
		{
			Controls1();
		}
		if (playMode == 1)
		{
			Controls2();
		}
		Time.timeScale = timeSpeed;
		if (STATICwheelcamOff)
		{
			camCloseup.enabled = false;
			STATICwheelcamOff = false;
		}
		managePlayMode();
	}

	public virtual void TweenToTimeSpeed(float fromVal, float toVal, float timeVal)
	{
		// Values pass through OnUpdateTimescale into timeSpeed. For example, 1 to 0.25 over 0.05 s
		// on release gives slow motion almost at once, and 0.25 to 1 over 0.2 s restores normal
		// speed after the aim cycle.
		iTween.ValueTo(gameObject, iTween.Hash(new object[]{ "time", timeVal, "delay", 0f, "from", fromVal, "to", toVal, "easetype", "linear", "onupdate", "OnUpdateTimescale", "oncomplete", "OnCompleteTimescale" }));
	}

	public virtual void OnUpdateTimescale(float newVal)
	{
		timeSpeed = newVal;
	}

	public virtual void OnCompleteTimescale()
	{
	}

	public virtual void Controls2()
	{
		if (Input.GetButtonUp("Fire1"))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo = default(RaycastHit);
			// Acts only when the ray hits a collider within 1000 units; a miss leaves the player
			// unturned and throws nothing.
			if (Physics.Raycast(ray, out hitInfo, 1000f))
			{
				targetLoc = hitInfo.point;
				transform.LookAt(targetLoc);
				canThrowKnife = true;
			}
		}
		if (canThrowKnife)
		{
			camCloseup.enabled = true;
			if (drumRollObj)
			{
				UnityEngine.Object.Destroy(drumRollObj.gameObject);
			}
			ThrowKnife();
			canThrowKnife = false;
		}
	}

	public virtual void Controls1()
	{
		// Each axis is zeroed on a fresh read of the angles, so the result is a zero local
		// rotation.
		if (myState == -1)
		{
			iTween.Stop(gameObject, "RotateAdd");
			Vector3 angles = transform.localEulerAngles;
			angles.x = 0f;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.y = 0f;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.z = 0f;
			transform.localEulerAngles = angles;
			myState++;
		}
		else if (myState == 0)
		{
			knifeInHand = true;
			// Spawns the drum roll when aiming starts for the last knife; it is destroyed when
			// that knife is thrown.
			if (knifeCount == 1)
			{
				drumRollObj = (Transform)UnityEngine.Object.Instantiate(DrumRoll, transform.position, Quaternion.identity);
			}
			// Turns back half a swing first, so the later ping-pong is centred. With RotY 40 and
			// tweenTime 1, the object turns -20 in 0.05 s and then swings between -20 and +20.
			// OnComplete moves step 1 to 2, so step 1 has no branch and just waits.
			TweenToTween1();
			myState++;
		}
		else if (myState == 2)
		{
			Tween1();
			myState++;
		}
		else if (myState == 3)
		{
			// Pressing, not releasing, freezes the y swing where it stands; myDelay 0 lets step 4
			// start the x lead-in on the next frame.
			if (Input.GetButtonDown("Fire1"))
			{
				iTween.Stop(gameObject, "RotateAdd");
				myState++;
				myDelay = 0f;
			}
		}
		else if (myState == 4)
		{
			if (myDelay <= 0f)
			{
				TweenToTween2();
				myState++;
			}
			else
			{
				myDelay -= 1f * Time.deltaTime;
			}
		}
		else if (myState == 6)
		{
			Tween2();
			myState++;
		}
		else if (myState == 8)
		{
			if (myDelay <= 0f)
			{
				myState++;
			}
			else
			{
				// Time.deltaTime follows Time.timeScale, so slow motion stretches this countdown:
				// aimDelay[1] of 1 at timeSpeed 0.25 lasts about 4 real seconds.
				myDelay -= 1f * Time.deltaTime;
			}
		}
		else if (myState == 9)
		{
			Vector3 angles = transform.localEulerAngles;
			angles.z = 0f;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.y = 0f;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.x = 0f;
			transform.localEulerAngles = angles;
			myState = 0;
			TweenToTimeSpeed(timeSlowmoTarget, 1f, 0.2f);
		}
		// A release after the y swing has stopped marks the throw and starts slow motion;
		// knifeInHand allows only one throw per cycle.
		if (myState > 3 && knifeInHand && Input.GetButtonUp("Fire1"))
		{
			canThrowKnife = true;
			knifeInHand = false;
			TweenToTimeSpeed(1f, timeSlowmoTarget, 0.05f);
		}
		// The throw waits for step 6 or later, so a release during the x lead-in (steps 4 and 5)
		// is held in canThrowKnife and carried out once that lead-in completes.
		if (myState > 5 && canThrowKnife)
		{
			camCloseup.enabled = true;
			if (drumRollObj)
			{
				UnityEngine.Object.Destroy(drumRollObj.gameObject);
			}
			iTween.Stop(gameObject, "RotateAdd");
			ThrowKnife();
			canThrowKnife = false;
			// Step 8 then counts down aimDelay[1] before step 9 resets the rotation and eases time
			// back to normal.
			myState = 8;
			myDelay = aimDelay[1];
		}
	}

	public virtual IEnumerator ActivateAimLine(int OnOff)
	{
		// WaitForSeconds runs on scaled time, so slow motion stretches this delay; values other
		// than 0 and 1 change nothing.
		yield return new WaitForSeconds(1f);
		if (OnOff == 0)
		{
			aimLineObj.gameObject.SetActive(false);
		}
		if (OnOff == 1)
		{
			aimLineObj.gameObject.SetActive(true);
		}
	}

	public virtual void Tween1()
	{
		// Swings by RotY about local y, back and forth, until iTween.Stop for RotateAdd is called.
		iTween.RotateAdd(gameObject, new Hash {
			{ "y", RotY },
			{ "time", tweenTime },
			{ "delay", 0f },
			{ "space", "self" },
			{ "easetype", myEaseType },
			{ "looptype", "pingPong" }
		});
	}

	public virtual void Tween2()
	{
		iTween.RotateAdd(gameObject, new Hash {
			{ "x", RotY },
			{ "time", tweenTime },
			{ "delay", 0f },
			{ "space", "self" },
			{ "easetype", myEaseType },
			{ "looptype", "pingPong" }
		});
	}

	public virtual void TweenToTween1()
	{
		iTween.RotateAdd(gameObject, new Hash {
			{ "y", -RotY * 0.5f },
			{ "time", tweenTime * 0.05f },
			{ "delay", 0f },
			{ "space", "self" },
			{ "easetype", myEaseType },
			{ "looptype", "none" },
			{ "oncomplete", "OnComplete" }
		});
	}

	public virtual void TweenToTween2()
	{
		iTween.RotateAdd(gameObject, new Hash {
			{ "x", -RotY * 0.5f },
			{ "time", tweenTime * 0.05f },
			{ "delay", 0f },
			{ "space", "self" },
			{ "easetype", myEaseType },
			{ "looptype", "none" },
			{ "oncomplete", "OnComplete" }
		});
	}

	/// <summary>
	/// Called by iTween when either lead-in tween finishes, moving myState from 1 to 2 or from 5 to
	/// 6.
	/// </summary>
	public virtual void OnComplete()
	{
		myState++;
	}

	/// <summary>
	/// Starts a ping-pong swing for each axis with a nonzero amount, so up to three can run
	/// together.
	/// </summary>
	public virtual void Tween()
	{
		if (RotX != 0)
		{
			iTween.RotateAdd(gameObject, new Hash {
				{ "x", RotX },
				{ "time", tweenTime },
				{ "delay", 0f },
				{ "space", "self" },
				{ "easetype", myEaseType },
				{ "looptype", "pingPong" }
			});
		}
		if (RotY != 0)
		{
			iTween.RotateAdd(gameObject, new Hash {
				{ "y", RotY },
				{ "time", tweenTime },
				{ "delay", 0f },
				{ "space", "self" },
				{ "easetype", myEaseType },
				{ "looptype", "pingPong" }
			});
		}
		if (RotZ != 0)
		{
			iTween.RotateAdd(gameObject, new Hash {
				{ "z", RotZ },
				{ "time", tweenTime },
				{ "delay", 0f },
				{ "space", "self" },
				{ "easetype", myEaseType },
				{ "looptype", "pingPong" }
			});
		}
	}

	/// <summary>
	/// A knife is spawned at the hand's pose on every call, even at zero. With 3 knives the count
	/// goes 3, 2, 1, 0, and the throw made at 1 sets canChangePlayMode; at 0 the count just stays
	/// 0.
	/// </summary>
	public virtual void ThrowKnife()
	{
		UnityEngine.Object.Instantiate(knifeObj, knifeHand.transform.position, knifeHand.transform.rotation);
		if (knifeCount > 0)
		{
			if (knifeCount == 1)
			{
				canChangePlayMode = true;
			}
			knifeCount--;
		}
		else
		{
			knifeCount = 0;
		}
	}

	/// <summary>
	/// Same swing cycle as Controls1, but both stops happen on release, step 4 waits aimDelay[0],
	/// step 7 throws directly, and there is no slow motion or drum roll.
	/// </summary>
	public virtual void Controls0()
	{
		if (myState == 0)
		{
			TweenToTween1();
			myState++;
		}
		else if (myState == 2)
		{
			Tween1();
			myState++;
		}
		else if (myState == 3)
		{
			if (Input.GetButtonUp("Fire1"))
			{
				iTween.Stop(gameObject, "RotateAdd");
				myState++;
				myDelay = aimDelay[0];
			}
		}
		else if (myState == 4)
		{
			if (myDelay <= 0f)
			{
				TweenToTween2();
				myState++;
			}
			else
			{
				myDelay -= 1f * Time.deltaTime;
			}
		}
		else if (myState == 6)
		{
			Tween2();
			myState++;
		}
		else if (myState == 7)
		{
			if (Input.GetButtonUp("Fire1"))
			{
				iTween.Stop(gameObject, "RotateAdd");
				ThrowKnife();
				myState++;
				myDelay = aimDelay[1];
			}
		}
		else if (myState == 8)
		{
			if (myDelay <= 0f)
			{
				myState++;
			}
			else
			{
				myDelay -= 1f * Time.deltaTime;
			}
		}
		else if (myState == 9)
		{
			Vector3 angles = transform.localEulerAngles;
			angles.z = 0f;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.y = 0f;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.x = 0f;
			transform.localEulerAngles = angles;
			myState = 0;
		}
	}

	public virtual void OnBecameVisible()
	{
		// While disabled, Update does not run, so the controls, the time scale write and the mode
		// switch check all pause.
		enabled = true;
	}

	public virtual void OnBecameInvisible()
	{
		enabled = false;
	}

	public virtual void Main()
	{
	}
}
