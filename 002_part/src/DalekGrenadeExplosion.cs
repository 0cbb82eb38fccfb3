/*
 * Plays a looping texture animation on two quads, then destroys itself once its life timer runs
 * out. Update steps animFrame backwards each time animTimer expires, wraps to the last texture,
 * and resets the timer to the value Start captured.
 */
using UnityEngine;

[System.Serializable]
public class DalekGrenadeExplosion : MonoBehaviour
{
    public Texture[]        charTexture     = new Texture[0];    // Texture - The texture used to create the animation
    public Transform[]      charQuad;       // Transform - The planes used to create the animation
    public int              animFrame       = 1; 
    public float            animTimer       = 1f;           
    private float           INITanimTimer   = 1f;
    public float            lifeTimer       = 1f;   

    public  virtual void    Start()
    {
        INITanimTimer = animTimer;
    }    
    public  virtual void    Update()
    {
        //Animation
        if (animTimer > 0)
        {
            animTimer -= 1 * Time.deltaTime;
        }
        else
        {
            // With four textures and animFrame starting at 1, the frames run 1, 0, 3, 2, 1.
            if (animFrame > 0)
                animFrame -= 1;
            else
                animFrame = charTexture.Length - 1;
                       
            animTimer = INITanimTimer;
        }
        charQuad[0].renderer.material.mainTexture = charTexture[0 + animFrame];
        charQuad[1].renderer.material.mainTexture = charTexture[0 + animFrame];

        //Countdown the life timer
        if (lifeTimer > 0)
        {
            // This countdown runs separately from the animation, and the object is destroyed on
            // the first frame it reaches zero or below.
            lifeTimer -= 1 * Time.deltaTime;
        }
        else
        {
            OnDeath();            
        }
    }
    public  virtual void    OnDeath()
    {
        Destroy(gameObject);  
    }
}
