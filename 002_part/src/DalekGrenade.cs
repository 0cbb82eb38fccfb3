using UnityEngine;

[System.Serializable]
public class DalekGrenade : MonoBehaviour
{
    /// <summary>
    /// With the collider off at first, the grenade cannot hit anything while it falls clear of the
    /// dalek that dropped it.
    /// </summary>
    public float            delayCollider;  // float - A delay before the grenade collider switches on
    public Transform        grenadeBlast;   // Transform - The visual effect for the grenade explosion

    public DalekGrenade()
    {
        delayCollider = 2f;
    }
    
    public  virtual void    Start()
    {
    }
    public  virtual void    Update()
    {
        //Countdown the collider timer
        if (delayCollider > 0)
            delayCollider -= 1 * Time.deltaTime;
        else
            ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = true;
    }
    /// <summary>
    /// Any collision after the delay explodes it.
    /// </summary>
    public  virtual void    OnCollisionEnter(Collision collision)
    {
        OnDeath();
    }
    public  virtual void    OnDeath()
    {
        Instantiate(grenadeBlast, transform.position, transform.rotation);  
        Destroy(gameObject);
    }
}
