/*
 * Acts as a trigger volume: objects tagged Rocks get an iFlashColor message on entering and
 * iFlashStop on leaving, while its other callbacks are empty.
 */
using UnityEngine;

[System.Serializable]
public class ProximitySphere : MonoBehaviour 
{	
	public virtual void Awake()
	{
    }
	
    public virtual void Update()
    {
    }
	
    public virtual void OnDamage()
    {
    }
	
	public virtual void OnTriggerEnter (Collider other) 
	{
        if (other.gameObject.CompareTag("Rocks"))
		    other.gameObject.SendMessage("iFlashColor");
	}
	
	public virtual void OnTriggerExit (Collider other) 
	{
        if (other.gameObject.CompareTag("Rocks"))
		    other.gameObject.SendMessage("iFlashStop");
	}
}
