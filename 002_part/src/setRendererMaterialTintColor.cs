/*
 * Once, at Start, sets the "_TintColor" shader property of this renderer's own material instance
 * to newColor1.
 */
using UnityEngine;

		
[System.Serializable]
public class setRendererMaterialTintColor : MonoBehaviour
{
	public Color newColor1 = Color.white;
	
	public virtual void Start()
	{
		renderer.material.SetColor("_TintColor", newColor1);
	}

	public virtual void Update()
	{
		
	}
}
