/*
 * Picks one texture, and optionally a colour, for this object's GUITexture at start based on
 * platform and screen type. It then clears its texture references and removes itself, so the
 * choice is made only once.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class changeGUItextureForRatio : MonoBehaviour
{
	public Texture[] textureToUse;

	public Color[] colourToUse;
	
	public virtual void  Start (){

		// Checks run in order: GameStick and Android use index 2, screen type 2 uses 0, and type 3
		// or anything else uses 1. textureToUse therefore needs three entries, and colourToUse
		// needs three if it is non-empty.
		if (initialLoader_logic.static_isGameStick) {

			((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.texture = textureToUse[2];

			// set colour (use optional)
			if (colourToUse.Length > 0) ((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.color = colourToUse[2];
		}else if (initialLoader_logic.static_isAndroid) {

			((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.texture = textureToUse[2];

			// set colour (use optional)
			if (colourToUse.Length > 0) ((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.color = colourToUse[2];
		}else if (ScreenManager.static_screenType == 2) {

			((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.texture = textureToUse[0];

			// set colour (use optional)
			if (colourToUse.Length > 0) ((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.color = colourToUse[0];
		}else if (ScreenManager.static_screenType == 3) {

			((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.texture = textureToUse[1];

			// set colour (use optional)
			if (colourToUse.Length > 0) ((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.color = colourToUse[1];
		} else {
			((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.texture = textureToUse[1];

			// set colour (use optional)
			if (colourToUse.Length > 0) ((GUITexture)transform.GetComponent(typeof(GUITexture))).guiTexture.color = colourToUse[1];
		}

		// Drops this component's references to all three textures. The chosen texture stays
		// assigned on the GUITexture.
		textureToUse[0] = null;
		textureToUse[1] = null;
		textureToUse[2] = null;

		// Only this component is destroyed, so the object and its GUITexture stay in place.
		UnityEngine.Object.Destroy(this);
	}
	
	public virtual void  Update (){
	}
}
