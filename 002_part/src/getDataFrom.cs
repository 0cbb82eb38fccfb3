using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

[System.Serializable]
public class getDataFrom : MonoBehaviour
{
	/// <summary>
	/// The static to show, named as Class.STATICfield.
	/// </summary>
	public string fromWhere = "PlayerControls.STATICknifeCount";
	System.Reflection.FieldInfo field;
	/// <summary>
	/// Finds the static that fromWhere names; Update writes its value into this object's text each frame.
	/// </summary>
	public virtual void Start()
	{
		int dot = fromWhere.LastIndexOf('.');
		field = Type.GetType(fromWhere.Substring(0, dot)).GetField(fromWhere.Substring(dot + 1));
	}

	public virtual void Update()
	{
		GetComponent<TextMesh>().text = "" + field.GetValue(null);
	}
	public virtual void Main(){}
}
