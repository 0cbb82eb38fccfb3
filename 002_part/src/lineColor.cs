/*
 * On start, adds a LineRenderer with two vertices, a width of 0.5 at both ends, the assigned
 * material, and opaque red at both ends.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

[System.Serializable]
public class lineColor : MonoBehaviour
{
	public Material lineMaterial;
	public virtual void Start()
	{
		var lr = (LineRenderer)gameObject.AddComponent(typeof(LineRenderer));
		lr.SetWidth(0.5f,0.5f);
		lr.SetVertexCount(2);
		lr.material = lineMaterial;
		lr.SetColors(new Color(1,0,0,1),new Color(1,0,0,1));
	}
	public virtual void Main(){}
}
