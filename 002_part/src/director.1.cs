using UnityEngine;

public partial class director
{
	public virtual void EndCurrentPowerup()
	{
	}
}
