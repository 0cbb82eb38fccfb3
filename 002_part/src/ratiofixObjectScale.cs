/*
 * Sets this object's local scale once at Start from theNewSize by screen type. Types 1, 2 and 3
 * use indices 0, 1 and 2, and any other type uses index 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ratiofixObjectScale : MonoBehaviour
{
	public Vector3[] theNewSize;

	public virtual void Start()
	{
		if (ScreenManager.static_screenType == 1)
        {
			transform.localScale = theNewSize[0];
		}
		else if (ScreenManager.static_screenType == 2)
        {
			transform.localScale = theNewSize[1];
		}
		else if (ScreenManager.static_screenType == 3)
        {
			transform.localScale = theNewSize[2];
		}
		else
        {
			transform.localScale = theNewSize[1];
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
