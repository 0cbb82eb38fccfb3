/*
 * Builds a vertical credits roll from instantiated text-mesh lines, then scrolls the whole object
 * upward every frame at creditsSpeed and wraps it between creditsRollStart and creditsRollFin. A
 * single-touch drag or the "Vertical" axis feeds mySwipeY, a decaying offset that pushes the roll
 * up or down on top of the steady scroll. Start builds the lines first, then places the two marker
 * transforms at the negated limits. ResetCredits puts the roll back near its start, and
 * drawStartBox and drawEndBox label the last recorded swipe points.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class CreditsRoll : MonoBehaviour
{
	public Transform prefab;

	public Transform[] creditLine;

	public string[] creditText;

	public string[] creditTitleText;

	public string[] creditEntryText;

	public Font[] fontToUse;

	public Material[] fontMaterial;

	public float lineHeight;

	/// <summary>
	/// One vertical offset per credit line, truncated to a whole number in CreateCredits, so it
	/// needs at least as many entries as creditLine.
	/// </summary>
	public float[] lineHeights;

	public float creditsSpeed;

	public float creditsRollFin = 335;

	public float creditsRollStart = -55;

	public Transform creditsMarkerStart;

	public Transform creditsMarkerFin;

	public float creditsSwipeSpeed = 1f;

	public float myCreditRollY;

	public float mySwipeY;

	public float swipeThresh = 1.2f;

	public Vector2 swipeStart = Vector2.zero;

	public Vector2 swipeEnd = Vector2.zero;

	public bool swipeWasActive;


	public virtual void  Start (){

		CreateCredits ();

		float _y;
		Vector3 _pos;
		// Markers sit at the negated limits: a start of -55 puts the start marker at y 55, and a
		// fin of 335 puts the end marker at y -335.
		_y = -creditsRollStart;
		_pos = creditsMarkerStart.position;
		_pos.y = _y;
		creditsMarkerStart.position = _pos;

		_y = -creditsRollFin;
		_pos = creditsMarkerFin.position;
		_pos.y = _y;
		creditsMarkerFin.position = _pos;
	}
	
	public virtual void  CreateCredits (){

		// parse and create and position lines of text

		bool _isTitle = true;
		int _i = 0;
		int _l = 0;

		for (int C = 0; C < creditLine.Length; C++) {

			// The spawn position C * 2 is overwritten right away, because each line is reparented
			// and then moved to this object's position.
			creditLine[C] = (Transform) UnityEngine.Object.Instantiate(prefab, new Vector3(0, C * 2, 0), Quaternion.identity);

			creditLine[C].gameObject.transform.parent = gameObject.transform;

			creditLine[C].transform.position = transform.position;

			_l = (int) lineHeights[C];

			float _y;
			_y = transform.position.y - _l;
			Vector3 _pos = creditLine[C].transform.position;
			_pos.y = _y;
			creditLine[C].transform.position = _pos;
			

			// Lines alternate title, entry, title, entry. Titles use font and material slot 1, and
			// entries use slot 0.
			if (_isTitle) {

				((TextMesh)creditLine[C].GetComponent(typeof(TextMesh))).font = fontToUse[1];
				((Renderer)creditLine[C].GetComponent(typeof(Renderer))).material = fontMaterial[1];

				((TextMesh)creditLine[C].GetComponent(typeof(TextMesh))).text = creditTitleText[_i];


			} else {

				((TextMesh)creditLine[C].GetComponent(typeof(TextMesh))).font = fontToUse[0];
				((Renderer)creditLine[C].GetComponent(typeof(Renderer))).material = fontMaterial[0];

				((TextMesh)creditLine[C].GetComponent(typeof(TextMesh))).text = creditEntryText[_i];

			}

			// remember the i sometimes

			if (!_isTitle) _i++;
			if (_isTitle) _isTitle = false;
			else _isTitle = true;
		}
	}
	
	public virtual void  ResetCredits (){

		float _y;
		// Places the roll 10 units above its start height, so a start of -55 gives y -45.
		_y = creditsRollStart + 10;
		Vector3 _pos = transform.position;
		_pos.y = _y;
		transform.position = _pos;

	}
	
	public virtual void  Update (){
		float _y;
		Vector3 _pos;
		
		_y = transform.position.y + creditsSpeed * Time.deltaTime;
		_pos = transform.position;
		_pos.y = _y;
		transform.position = _pos;
		
		// process touch drag

		if (Input.touchCount == 1)
		{
			processSwipe();
		}

		// process axis

		float myAxis = Input.GetAxis("Vertical");
		// mySwipeY eases toward -12 times the axis value, for example -12 at full up.
		mySwipeY = Mathf.Lerp(mySwipeY, -myAxis * 12, 2*Time.deltaTime);
		
		// Each frame the roll moves a fraction 8*deltaTime of the offset, about 13% at 60 fps.
		_y = Mathf.Lerp(transform.position.y, transform.position.y + mySwipeY, 8 * Time.deltaTime);
		_pos = transform.position;
		_pos.y = _y;
		transform.position = _pos;
		
		// Decaying the offset afterwards makes the push fade out once input stops.
		mySwipeY = Mathf.Lerp(mySwipeY, 0, 2 * Time.deltaTime);
		

		// do more credits on out of sight

		if (transform.position.y > creditsRollFin) {
			// Going past the top wraps to the start height, and dropping below the start wraps to
			// the top, so the roll loops in both directions.
			_y = creditsRollStart;
			_pos = transform.position;
			_pos.y = _y;
			transform.position = _pos;
		}
		
		if (transform.position.y < creditsRollStart) {
			_y = creditsRollFin;
			_pos = transform.position;
			_pos.y = _y;
			transform.position = _pos;
		}
	}
	
	public virtual void  processSwipe (){

		if (Input.touchCount != 1)
			return;

  		Touch _touch = Input.touches[0];

		// process drag

		if (_touch.deltaPosition == Vector2.zero)
			return;

		// Scaling the pixel delta by deltaTime gives a small, frame-rate-dependent drag size that
		// is compared against swipeThresh.
		Vector2 _p = _touch.deltaPosition * _touch.deltaTime;

		float _size = _p.magnitude;
		
		bool _isActive = _size > swipeThresh;
		
		if (_isActive)
		{
			if (!swipeWasActive)
			{
				// swipeStart is recorded only on the first active frame of a swipe, and swipeEnd
				// only on the first quiet frame after one.
				swipeStart = _touch.position;
			}
			
			// This replaces the offset rather than adding to it, and Update then applies it
			// gradually.
			mySwipeY = _p.y * creditsSwipeSpeed;
		}
		else if (swipeWasActive)
		{
			swipeEnd = _touch.position;
		}
		else
		{
			_size = 0;
			_p.y = 0;
		}
		
		swipeWasActive = _isActive;

	}

	public virtual void  drawStartBox (){
		// Vector2.zero means nothing has been recorded yet. GUI.Label only draws during GUI
		// rendering.
		if (swipeStart == Vector2.zero)
			return;


		// Touch y counts from the bottom of the screen while GUI y counts from the top, so the
		// value is flipped.
		float _h = Screen.height - swipeStart.y;
		float _w = swipeStart.x;
		Rect _r = new Rect(_w, _h, 140, 40);
		GUI.Label(_r, "Start");

	}

	public virtual void  drawEndBox (){

		if (swipeEnd == Vector2.zero)
			return;

		float _h = Screen.height - swipeEnd.y;
		float _w = swipeEnd.x;
		Rect _r = new Rect(_w, _h, 140, 40);
		GUI.Label(_r, "End");
	}
}
