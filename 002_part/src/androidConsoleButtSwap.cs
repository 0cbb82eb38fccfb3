/*
 * Sets each material's main texture to the same-index texture for OUYA or, failing that,
 * GameStick. The texture arrays need at least as many entries as materialsToSwap.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class androidConsoleButtSwap : MonoBehaviour
{
	public Material[] materialsToSwap;

	public Texture[] texturesForGameStick;

	public Texture[] texturesForOUYA;
	
	public virtual void  Start (){

		int _i = 0;
		if (initialLoader_logic.static_isOUYA) {
			foreach (var mat in materialsToSwap) {
				mat.mainTexture = texturesForOUYA[_i++];
			}
		} else if (initialLoader_logic.static_isGameStick) {
			foreach (var _mat in materialsToSwap) {
				_mat.mainTexture = texturesForGameStick[_i++];
			}
		}
	}
}
