using UnityEngine;
using System.Collections;

[System.Serializable]
public class Dalek : MonoBehaviour
{
    public  Transform       spawnPoint;             // Transform - The spawn location of this enemy
    public  Transform       spawnGlow;              // Transform - A prefab containing the glow effect
    public  Transform       deadDalek;              // Transform - The dead dalek mesh

    public  float           movementSpeed           = 4.0f; 

    public  Transform       grenade;                // Transform - The grenade prefab
    public  Transform       laserBullet;            // Transform - The bullet fired from the dalek's gun
    public  Transform       laserGun;               // Transform - The position where laser gun is located
    public  Transform       laserGunParticleSystem; // Transform - The gun firing particle system
    public  float           laserTimer              = 3.0f;
    public  float           grenadeTimer            = 3.0f;
    public  float           INITlaserTimer          = 3.0f;
    public  float           REPEATlaserTimer        = 3.0f;

    public  Transform       radarContact;           // Transform - The radar blip associated with the dalek
    public  Transform       visualContact;          // Transform - The render of the scene from the dalek's viewpoint

    public  bool            canFireLasers;          // bool - Can this dalek fire lasers?
    public  bool            canDropGrenades;        // bool - Can this dalek drop grenades?

    public  Transform       scorePopup;             // Transform - The prefab for the score
    private GameObject      player;                 // GameObject - The player object

    public  Dalek()
    {
        movementSpeed = 4f; 
        laserTimer = 3f;
        grenadeTimer = 3f;
        INITlaserTimer = 3f;
        REPEATlaserTimer = 3f;
    }


    public  virtual void    Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    public  virtual void    Start()
    {
       spawnPoint = GameObject.FindWithTag ("EnemySpawn").transform;
       // Takes the inspector value of laserTimer as the reload period, so later reloads after a
       // shot match the first countdown.
       REPEATlaserTimer = laserTimer;
       StartCoroutine(SetDifficulty());
    }
    /// <summary>
    /// Waits one second before reading the difficulty, then resets both weapon flags so nothing
    /// carries over from earlier settings.
    /// </summary>
    public  virtual IEnumerator SetDifficulty()
    {
        yield return new WaitForSeconds (1.0f);
        //Set the weapon type based on current difficulty
        canFireLasers = false;
        canDropGrenades = false;
        // Lasers from difficulty 3 upward, grenades from difficulty 5 upward.
        if (Director.STATIClevelDifficulty >2)
        {
            canFireLasers = true;
        }
        if (Director.STATIClevelDifficulty >4)
        {
            canDropGrenades = true;
        }
    }
    public  virtual void    Update()
    {
        //Move the dalek to the side, at this speed
        transform.position = new Vector3(transform.position.x + movementSpeed * Time.deltaTime, transform.position.y, transform.position.z);

        //Laser Fire Function, with a CountDown
        if (visualContact.gameObject.activeSelf == true)
        {
            // The countdown only runs while the dalek is seen; losing sight restores
            // INITlaserTimer, so the player always gets the full warning again.
            if (laserTimer > 0)
            {
                // The gun particles start in the last second before a shot, as a visual warning.
                if (laserTimer < 1)
                {
                    if (laserGunParticleSystem.particleSystem.isPlaying == false)
                    {
                        laserGunParticleSystem.particleSystem.Play();
                    }
                }

                laserTimer -= 1 * Time.deltaTime;
            }
            else
            {
                FireLaser();
                // Reload after a shot; FireLaser may still refuse to fire, but the timer restarts
                // either way.
                laserTimer = REPEATlaserTimer;
            }
        }
        else
        {
            laserTimer = INITlaserTimer;
        }

        //Grenade drop Function, with a CountDown
        if (grenadeTimer > 0)
        {
            // Stops decreasing once at or below zero; DropGrenade needs it strictly below zero, so
            // a drop is possible only once a frame has pushed it under.
            grenadeTimer -= 1 * Time.deltaTime;
        }

        // While the player is invincible, collisions with this dalek are ignored
        if (((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled)
        {
            // Sets or clears the ignore each frame so the player passes through this dalek only
            // while invincible.
            if (PlatformerController.STATICinvincible == true)
            {
                if (gameObject.GetComponent(typeof(BoxCollider)))
                    Physics.IgnoreCollision((CharacterController)player.gameObject.GetComponent(typeof(CharacterController)),(BoxCollider) gameObject.GetComponent(typeof(BoxCollider)), true);
            }
            else if (gameObject.GetComponent(typeof(BoxCollider)))
                Physics.IgnoreCollision((CharacterController)player.gameObject.GetComponent(typeof(CharacterController)),(BoxCollider) gameObject.GetComponent(typeof(BoxCollider)), false);
        }
    }
    /// <summary>
    /// Called from elsewhere with the drop X position; it drops nothing unless grenades are
    /// allowed, the radar blip is active and the cooldown has expired.
    /// </summary>
    public  virtual void    DropGrenade(float posX)
    {
        //Are Grenades Allowed at this Difficulty?
        if (canDropGrenades == false)
        {
            return;
        }

        //Only drop if this dalek shows on the radar
        if (radarContact.gameObject.activeSelf == false)
        {
            return;
        }

        //Drop Grenade
        if (grenadeTimer < 0)
        {
            Instantiate(grenade, new Vector3(posX, transform.position.y, transform.position.z), transform.rotation);
            // Fixed three second cooldown, separate from the inspector grenadeTimer.
            grenadeTimer = 3f;
        }
    }
    public  virtual void    FireLaser()
    {
        if (canFireLasers == false)
        {
            return;
        }

        if (Director.STATICstageHasEnded == true)
        {
                return;
        }

        //Only fire if the player can see this dalek
        if (visualContact.gameObject.activeSelf == false)
        {
                return;
        }

        Instantiate(laserBullet, laserGun.position, laserGun.transform.rotation);
    }
    public  virtual void    ChangeDirection()
    {
        // Flipping the sign reverses the sideways movement applied in Update.
        movementSpeed *= -1f;

        Quaternion rotation = transform.localRotation;
        if (movementSpeed < 0)
        {
            // Writes straight into the quaternion's y component rather than setting an Euler
            // angle.
            rotation.y = 180;
        }
        else
        {
            rotation.y = 0;
        }
        transform.localRotation = rotation;
    }
    /// <summary>
    /// Coroutine: resets speed and facing, shows the glow at the spawn point, and after one second
    /// moves the dalek there.
    /// </summary>
    public  virtual IEnumerator Spawn()
    {
        movementSpeed = 4f;
        Quaternion rotation = transform.localRotation;
        rotation.y = 0;
        transform.localRotation = rotation;
        Instantiate(spawnGlow, spawnPoint.position, Quaternion.identity);    
        yield return new WaitForSeconds(1.0f);          
        transform.position = spawnPoint.position;
    }
    public  virtual void    OnKilled()
    {
        // Two hammer heads can hit in the same step; the dalek dies, and scores, only once.
        if (collider.enabled == false)
        {
            return;
        }
        collider.enabled = false;

        //Add points to the score..
        ScoreManager.STATICaddPoints(500);

        //Instansiate a score popup
        Transform popup = (Transform)Instantiate(scorePopup, new Vector3(transform.position.x, transform.position.y + 1, 
                                                    transform.position.z), Quaternion.identity);
        // The popup prefab must carry a TextMesh, or setting the text throws.
        TextMesh popupText = (TextMesh)popup.gameObject.GetComponent(typeof(TextMesh));
        popupText.text = "500";

        //Spawn Effects
        Instantiate(spawnGlow, transform.position, Quaternion.identity);    
        // Leaves the dead mesh in place of the destroyed dalek.
        Instantiate(deadDalek, transform.position, Quaternion.identity);      

        //Destroy Self
        Destroy(gameObject);
    }
    // The player inside the dalek's sight (a trigger child) sees it, and a grenade may drop at the player's x.
    public  virtual void    OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) visualContact.gameObject.SetActive(true);
    }
    public  virtual void    OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player")) DropGrenade(other.transform.position.x);
    }
    public  virtual void    OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) visualContact.gameObject.SetActive(false);
    }
    /// <summary>
    /// Removes the dalek with no score or effects, unlike OnKilled.
    /// </summary>
    public  virtual void    OnDeath()
    {
        Destroy(gameObject);
    }
}
