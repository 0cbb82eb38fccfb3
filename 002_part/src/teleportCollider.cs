/*
 * Scores enemies whose collider enters this trigger while the collider's parent carries one of six
 * colour tags. For each enemy it records the colour with ScoreManager, lowers that colour's count
 * in enemySpawnManager, sends Respawn, spawns teleport particles and adds a "collected" component
 * so the same collider is not counted again. Points arrive after popupDelay through the AddPoints
 * coroutine, and only once the cooldown has run out. After scoring, AddPoints shows a TextMesh
 * popup and restarts the cooldown, which Update counts down.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class teleportCollider : MonoBehaviour
{
		public Transform scorePopup;
		public float popupDelay = 0.2f;
		public float canScoreAgainTimer;
		/// <summary>
		/// Holds the cooldown length taken from the inspector value of canScoreAgainTimer.
		/// </summary>
		private float INITcanScoreAgainTimer;
		public bool deflected = false;
		/// <summary>
		/// All hits share this field; AddPoints reassigns it from its parameter after the delay, so
		/// overlapping coroutines each award their own value.
		/// </summary>
		public int pointsToAward = 0;
		public int bonusPoints = 0;
	
		public Transform[] teleportParticles;
	
		public virtual void Awake()
		{

		
		}
		public virtual void Start()
		{
			INITcanScoreAgainTimer = canScoreAgainTimer;
			// Zeroing the live timer lets the first hit score at once.
			canScoreAgainTimer = 0;
		}
		public virtual void  OnTriggerEnter (Collider other)
		{

			// Colliders without a parent are skipped, because the tag checks read the parent.
			if(other.transform.parent == null)
				return;
			
			// Points per colour: red 10, green 20, blue 30, purple 50, orange 100, white 250.
			if (other.transform.parent.CompareTag ("enemyRed")  && !other.gameObject.GetComponent("collected"))
			{
				ScoreManager.STATICaddtoEnemyCount("red");
				enemySpawnManager.STATICredsCount--;
				pointsToAward = 10;

				TeleportEnemy(other);
				StartCoroutine (AddPoints(other, pointsToAward));
				other.gameObject.AddComponent("collected");
			}
			else if (other.transform.parent.CompareTag ("enemyGreen")  && !other.gameObject.GetComponent("collected"))
			{
				ScoreManager.STATICaddtoEnemyCount("green");
				enemySpawnManager.STATICgreensCount--;
				pointsToAward = 20;
				TeleportEnemy(other);
				StartCoroutine (AddPoints(other, pointsToAward));
				other.gameObject.AddComponent("collected");
			
			}
			else if (other.transform.parent.CompareTag ("enemyBlue")  && !other.gameObject.GetComponent("collected"))
			{
				ScoreManager.STATICaddtoEnemyCount("blue");
				enemySpawnManager.STATICbluesCount--;
				pointsToAward = 30;
				TeleportEnemy(other);
				StartCoroutine (AddPoints(other, pointsToAward));
				other.gameObject.AddComponent("collected");
			
			}
			else if (other.transform.parent.CompareTag ("enemyPurple")  && !other.gameObject.GetComponent("collected"))
			{
				ScoreManager.STATICaddtoEnemyCount("purple");
				enemySpawnManager.STATICpurplesCount--;
				pointsToAward = 50;
				TeleportEnemy(other);
				StartCoroutine (AddPoints(other, pointsToAward));
				other.gameObject.AddComponent("collected");
			
			}
			else if (other.transform.parent.CompareTag ("enemyOrange")  && !other.gameObject.GetComponent("collected"))
			{
				ScoreManager.STATICaddtoEnemyCount("orange");
				enemySpawnManager.STATICorangesCount--;
				pointsToAward = 100;
				TeleportEnemy(other);
				StartCoroutine (AddPoints(other, pointsToAward));
				other.gameObject.AddComponent("collected");
			
			}
			else if (other.transform.parent.CompareTag ("enemyWhite")  && !other.gameObject.GetComponent("collected"))
			{
				ScoreManager.STATICaddtoEnemyCount("white");
				enemySpawnManager.STATICwhitesCount--;
				pointsToAward = 250;
				TeleportEnemy(other);
				StartCoroutine (AddPoints(other, pointsToAward));
				other.gameObject.AddComponent("collected");
			
			}
		}
		
		public virtual  void  TeleportEnemy ( Collider  other  )
		{
			other.SendMessage("Respawn", SendMessageOptions.DontRequireReceiver);
		
			Transform particle;
			foreach(Transform teleportParticle in teleportParticles)
			{
				// SendMessage runs synchronously, so any move that Respawn makes has already
				// happened before the particles are placed.
				particle = (Transform) Instantiate(teleportParticle, new Vector3(other.transform.position.x,other.transform.position.y+0,other.transform.position.z),Quaternion.Euler(90,0,0));
				if(particle.particleSystem.isPlaying == false)
				particle.particleSystem.Play();
			}
			
			
			
		}
		public virtual IEnumerator AddPoints(Collider other, int pointsToAdd)
		{
			yield return new WaitForSeconds(popupDelay);
				pointsToAward = pointsToAdd;
			// With a 1 s cooldown and two hits 0.5 s apart, the first scores at 0.2 s and sets the
			// timer to 1. The second resumes at 0.7 s with the timer near 0.5, so it gets no
			// points or popup, although its enemy count was already updated.
			if(canScoreAgainTimer <= 0)
			{
		
			
			// For example, 20 points with a bonus of 5 adds 25.
			ScoreManager.STATICaddPoints(pointsToAward + bonusPoints); 
				Transform scoreOBJ;
			scoreOBJ = (Transform) Instantiate(this.scorePopup, new Vector3(other.transform.position.x,other.transform.position.y+0,other.transform.position.z),Quaternion.Euler(90,0,0));
			// Shows "20 +5!" when there is a bonus, otherwise "20".
			if(bonusPoints>0)	((TextMesh)scoreOBJ.gameObject.GetComponent(typeof(TextMesh))).text = string.Empty + (pointsToAward) + " +" + string.Empty + (bonusPoints) + "!";
			else ((TextMesh)scoreOBJ.gameObject.GetComponent(typeof(TextMesh))).text = string.Empty + (pointsToAward);
						// GetComponentsInChildren also returns the root's own TextMesh, so every
						// text mesh in the popup ends up with the same text.
						Component[] textMeshes = scoreOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
					foreach(Component mesh in textMeshes) if(bonusPoints>0)	((TextMesh)mesh.GetComponent(typeof(TextMesh))).text =	string.Empty + (pointsToAward) + " +" + string.Empty + (bonusPoints) + "!";
					else ((TextMesh)mesh.GetComponent(typeof(TextMesh))).text =	string.Empty + (pointsToAward) ;
			canScoreAgainTimer = INITcanScoreAgainTimer;
			}
			
		}
		
		// Update is called once per frame
		public virtual void  Update  ()
		{	
			// The timer falls by elapsed seconds each frame and may go slightly below zero, which
			// still counts as expired.
			if(canScoreAgainTimer > 0)
				canScoreAgainTimer -= 1 * Time.deltaTime;
		}
}
