/*
 * Adapts a scene for GameStick and OUYA. On either console, Awake destroys buttsToHide, swaps
 * materials by index and applies newSizes, and it sets the minigame camera's orthographic size on
 * every platform. Start widens bgSky to x 4 whenever bgSky is assigned. For GameStick only, Start
 * also hides or deactivates buttons, gives the tagged player a game area width of 6 and
 * playerDrag, and removes any AndroidAdMobController object. StopTracking disables UVanimTrunks on
 * each non-null tree trunk.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class gameStickManager : MonoBehaviour
{
	public Transform bgSky;

	public GameObject[] buttsToHide;

	public GameObject[] buttsToDeactivate;


	// player stuff

	public GameObject playerObj;

	public float playerDrag = 12f;


	// tree trunks
	public GameObject[] treetrunks;


	// gui

	public Camera guiCamera;


	// object materialls
	public GameObject[] objToSwapMaterial;

	public Material[] materialsToSwapTo;


	//  object sizes

	public GameObject[] objToResize;

	/// <summary>
	/// Paired by index with objToResize, so it needs at least as many entries. It defaults to four.
	/// </summary>
	public Vector3[] newSizes = new Vector3[4];


	//  miniGame

	public Camera mgCamera;

	public Camera fgCamera;


	public virtual void  Awake (){

        if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA) {
            int i = 0;
            foreach (var _butt in buttsToHide) {
                UnityEngine.Object.Destroy(_butt);
            }
            i = 0;
            // materialsToSwapTo must match objToSwapMaterial in order and be at least as long.
            for (; i < objToSwapMaterial.Length; i++) {
                objToSwapMaterial[i].renderer.material = materialsToSwapTo[i];
            }
            if (objToResize != null) {
                i = 0;
                for (; i < objToResize.Length; i++) {
                    objToResize[i].transform.localScale = newSizes[i];
                }
            }
        }
        // Unlike the console block above, this size applies on every platform.
        if (mgCamera != null) mgCamera.orthographicSize = 7.1f;
	}
	
	public virtual void  Start (){


		// bg stuff

		if (bgSky) {
			Vector3 _scale = bgSky.localScale;
			_scale.x = 4f;
			bgSky.localScale = _scale;
		}


		//  androidGameStick stuff

		if (initialLoader_logic.static_isGameStick) {
			
			// On GameStick, Awake has already passed these same objects to Destroy.
			foreach (var _butt in buttsToHide) {
				UnityEngine.Object.Destroy(_butt);
			}
			
			foreach (var _butt in buttsToDeactivate) {
				_butt.SetActive(false);
			}
			
			

			// player stuff

			playerObj = GameObject.FindWithTag("Player");
			if (playerObj) {
				// DontRequireReceiver keeps this silent if nothing on the player handles
				// SetGameAreaWidth.
				playerObj.SendMessage("SetGameAreaWidth", 6, SendMessageOptions.DontRequireReceiver);

				if (playerObj.GetComponent<Rigidbody>()) playerObj.rigidbody.drag = playerDrag;
			}


			// kill android ads client stuff

			GameObject _adMobCtrl;
			_adMobCtrl = GameObject.Find("AndroidAdMobController");
			if (_adMobCtrl) UnityEngine.Object.Destroy(_adMobCtrl);
		}

		if (guiCamera) {
		}
	}
	
	public virtual void  Update (){

	}
	
	public virtual void  StopTracking (){
		
		UVanimTrunks _uv;
		foreach (var trunk in treetrunks) { if (trunk) {
			
			// The component is looked up by its type name, and only non-null trunks are visited.
			_uv = (UVanimTrunks) trunk.transform.GetComponent("UVanimTrunks");
			_uv.enabled = false;

		} }
	}
}
