/*
 * Keeps this object's GameObject alive across scene loads once Start has run.
 */
using System;
using UnityEngine;

[Serializable]
public class DontDestroy : MonoBehaviour
{

    public DontDestroy()
    {
    }

    public virtual void Start()
    {
        DontDestroyOnLoad(this);
    }

    public virtual void Main()
    {
    }
}
