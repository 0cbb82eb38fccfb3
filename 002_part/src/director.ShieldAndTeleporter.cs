using UnityEngine;

public partial class director
{
	//ends the running powerup and undoes what each powerup changed:
	public virtual void EndCurrentPowerup()
	{
		STATICenemySpeed = 4.0f; //freeze
		STATICrepelMode = false; //repel
		ruptureGraphic.renderer.material = ruptureMaterials[0]; //shield
		STATICteleporterMode = false; //teleporter
		teleporterMode = false;
		powerupTeleporterCylinder.gameObject.SetActive(false);
		
		powerupType = 0;
		powerupIsActive = false;
	}
	
	//shield powerup
	public virtual void ActivatePowerup02 () {
		//don't allow two powerups to be active
		EndCurrentPowerup(); 
		
		powerupLifeTime = powerupLifeTimes[1];
		powerupType = 2;
		powerupIsActive = true;
		powerupHUDIcon.renderer.material = powerupMaterials[1];
		ruptureGraphic.renderer.material = ruptureMaterials[1];
		FireTo(powerupHUDContainer.gameObject, startPos.x+0,startPos.y+0,startPos.z+0, 0.5f, 0f);
		StartCoroutine(TextPopup("-Shield Up!-"));
	}
	
	//teleporter powerup
	public virtual void ActivatePowerup04 () {
		//don't allow two powerups to be active
		EndCurrentPowerup(); 
		
		//teleporter being static makes the score manager count one chain and the enemies sing it:
		STATICteleporterMode = true;
		teleporterMode = true;
		powerupTeleporterCylinder.gameObject.SetActive(true);
		
		powerupLifeTime = powerupLifeTimes[3];
		powerupType = 4;
		powerupIsActive = true;
		powerupHUDIcon.renderer.material = powerupMaterials[3];
		FireTo(powerupHUDContainer.gameObject, startPos.x+0,startPos.y+0,startPos.z+0, 0.5f, 0f);
		StartCoroutine(TextPopup("-Teleporter!-"));
		
		foreach(Transform powerupTeleporterParticle in powerupTeleporterParticles) {
			Transform particleChild = Instantiate(powerupTeleporterParticle, new Vector3(player.transform.position.x, player.transform.position.y+0, player.transform.position.z), Quaternion.Euler (-90, 0, 0)) as Transform;
			particleChild.transform.parent = playerOuterShell.transform;
	        if(!particleChild.particleSystem.isPlaying) particleChild.particleSystem.Play();
		}
	}
}
