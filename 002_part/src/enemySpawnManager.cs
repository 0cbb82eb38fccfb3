/*
 * Spawns coloured enemies at a steady pace while keeping live per-colour counts in static fields,
 * which are shared by every instance. Each frame, Update mirrors the statics into instance fields,
 * recomputes the total, takes the cap from director, and on every 60th frame spawns one enemy if
 * the total is below that cap. SpawnAnEnemy usually picks a random colour, but sometimes favours
 * the first colour still short of director's needed amount. Start zeroes every static, so each new
 * manager begins from empty counts.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

[System.Serializable]
public class enemySpawnManager : MonoBehaviour
{
	public Transform[] spawnPoints;
	public Transform[] enemyToSpawn;
	public int enemyCount;
	/// <summary>
	/// The default of 6 only lasts until the first Update, which overwrites it with
	/// director.STATICenemyCountMax.
	/// </summary>
	public int enemyCountMax = 6;
	public int redsCount;
	public int greensCount;
	public int bluesCount;
	public int purplesCount;
	public int orangesCount;
	public int whitesCount;
	/// <summary>
	/// These statics are the real counts; the instance fields above are copies refreshed each
	/// frame, so editing those copies has no lasting effect.
	/// </summary>
	public static int STATICredsCount;
	public static int STATICgreensCount;
	public static int STATICbluesCount;
	public static int STATICpurplesCount;
	public static int STATICorangesCount;
	public static int STATICwhitesCount;

	public virtual void Start()
	{
		STATICredsCount = 0;
		STATICgreensCount = 0;
		STATICbluesCount = 0;
		STATICpurplesCount = 0;
		STATICorangesCount = 0;
		STATICwhitesCount = 0;
		enemyCount = 0;
	}

	public virtual void Update()
	{
		redsCount = STATICredsCount;
		greensCount = STATICgreensCount;
		bluesCount = STATICbluesCount;
		purplesCount = STATICpurplesCount;
		orangesCount = STATICorangesCount;
		whitesCount = STATICwhitesCount;
		CountEnemies();
		enemyCountMax = director.STATICenemyCountMax;
		// Example: at frame 120 with 5 live enemies and a cap of 6, one enemy spawns; at 60 frames
		// per second this is about one per second.
		if(Time.frameCount % 60 == 0 && enemyCount < enemyCountMax)SpawnAnEnemy();
	}

	public virtual void SpawnAnEnemy()
	{
		// The integer Random.Range excludes its maximum and returns 0 to 9, so values below 4 take
		// this branch 40 percent of the time.
		if(Random.Range(0,10) < 4)
		{
			// Colours are checked in order. Example: if 3 reds are scored, 2 are alive and 6 are
			// needed, then 5 < 6 and a red spawns. If no colour is short, nothing spawns.
			if(ScoreManager.STATICpointsRedTotal + STATICredsCount < director.STATICenemiesNeeded)
			{
				// The spawn-point index runs from 0 to 5, so at least six spawn points are needed.
				// enemyToSpawn slots 0 to 5 follow red, green, blue, purple, orange, white.
				Object.Instantiate(enemyToSpawn[0],spawnPoints[Random.Range(0,6)].transform.position,Quaternion.Euler(270,0,0));
				STATICredsCount++;
			}
			else if(ScoreManager.STATICpointsGreenTotal + STATICgreensCount < director.STATICenemiesNeeded)
			{
				Object.Instantiate(enemyToSpawn[1],spawnPoints[Random.Range(0,6)].transform.position,Quaternion.Euler(270,0,0));
				STATICgreensCount++;
			}
			else if(ScoreManager.STATICpointsBlueTotal + STATICbluesCount < director.STATICenemiesNeeded)
			{
				Object.Instantiate(enemyToSpawn[2],spawnPoints[Random.Range(0,6)].transform.position,Quaternion.Euler(270,0,0));
				STATICbluesCount++;
			}
			else if(ScoreManager.STATICpointsPurpleTotal + STATICpurplesCount < director.STATICenemiesNeeded)
			{
				Object.Instantiate(enemyToSpawn[3],spawnPoints[Random.Range(0,6)].transform.position,Quaternion.Euler(270,0,0));
				STATICpurplesCount++;
			}
			else if(ScoreManager.STATICpointsOrangeTotal + STATICorangesCount < director.STATICenemiesNeeded)
			{
				Object.Instantiate(enemyToSpawn[4],spawnPoints[Random.Range(0,6)].transform.position,Quaternion.Euler(270,0,0));
				STATICorangesCount++;
			}
			else if(ScoreManager.STATICpointsWhiteTotal + STATICwhitesCount < director.STATICenemiesNeeded)
			{
				Object.Instantiate(enemyToSpawn[5],spawnPoints[Random.Range(0,6)].transform.position,Quaternion.Euler(270,0,0));
				STATICwhitesCount++;
			}
		}
		else
		{
			// A uniform pick from 0 to 5 that ignores the needed totals.
			var colour = Random.Range(0,6);
			Object.Instantiate(enemyToSpawn[colour],spawnPoints[Random.Range(0,6)].transform.position,Quaternion.Euler(270,0,0));
			if(colour == 0)STATICredsCount++;
			else if(colour == 1)STATICgreensCount++;
			else if(colour == 2)STATICbluesCount++;
			else if(colour == 3)STATICpurplesCount++;
			else if(colour == 4)STATICorangesCount++;
			else if(colour == 5)STATICwhitesCount++;
		}
	}

	public virtual void CountEnemies()
	{
		// The total is rebuilt from the statics instead of being incremented, so it always matches
		// their sum.
		enemyCount = STATICredsCount + STATICgreensCount + STATICbluesCount + STATICpurplesCount + STATICorangesCount + STATICwhitesCount;
	}

	public virtual void SubtractEnemy()
	{
		return;
	}
	public virtual void Main(){}
}
