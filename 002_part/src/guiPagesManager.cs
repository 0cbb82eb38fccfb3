/*
 * Exposes the last started instance through use, so other scripts can read mainmenuPage.
 */
using UnityEngine;

[System.Serializable]
public class guiPagesManager : MonoBehaviour
{

	public static guiPagesManager use;
	public int mainmenuPage;
	public int[] pagesPosX ;
	

	public void Start()
	{
		use = this;
	}
	
	public void Update()
	{

	}
}
