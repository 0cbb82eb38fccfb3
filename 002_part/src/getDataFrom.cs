using UC=UnityEngine.Component;
using UGO=UnityEngine.GameObject;
using UMB=UnityEngine.MonoBehaviour;
using UObj=UnityEngine.Object;
using UTF=UnityEngine.Transform;

using ST = System.Text;

// < include >
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
// </ include >

[System.Serializable]
public class getDataFrom : UMB
{
	/// <summary>
	/// This holds a name as text and is never read by the code shown.
	/// </summary>
	public string fromWhere = "PlayerControls.STATICknifeCount";
	/// <summary>
	/// Start and Update return at once, so this component has no effect at runtime.
	/// </summary>
	public virtual void Start()
	{
		return;
	}

	public virtual void Update()
	{
		return;
	}
	public virtual void Main(){}
}
