using UnityEngine;

// On GameStick, takes what the game sends to the object tagged GameCenterManagerObj: hands each request on to
// the SDK's GameStickServiceRequests object and opens the response handler's window (on this object) for it.
public class GameStickServicesManager : MonoBehaviour
{
	private GameObject serviceRequester;
	private PlayJamUnity.GameStickServiceResponseHandler responseHandler;

	void Awake ()
	{
		serviceRequester = GameObject.Find("GameStickServiceRequests");
		responseHandler = GetComponent<PlayJamUnity.GameStickServiceResponseHandler>();
	}

	void OpenLeaderboard()
	{
		if (responseHandler.myState == 0)
		{
			responseHandler.SendMessage("LeaderboardFireOn");
			serviceRequester.SendMessage("LeaderBoard_GetTop50");
		}
	}

	void OpenAchievements()
	{
		if (responseHandler.myState == 0)
		{
			responseHandler.AllAchievementsFireOn();
			serviceRequester.SendMessage("Achievement_GetAllAchievements");
		}
	}

	void OpenIAPList()
	{
		if (responseHandler.myState == 0)
		{
			responseHandler.IAP_ItemsForPurchaseFireOn();
			serviceRequester.SendMessage("IAP_GetItemsForPurchase");
		}
	}

	void GetItemsForPurchase()
	{
		serviceRequester.SendMessage("IAP_GetItemsForPurchase");
	}

	void GetPurchasedItems()
	{
		serviceRequester.SendMessage("IAP_GetPreviouslyPurchasedItems");
	}

	void ReportAchievement(int theId)
	{
		serviceRequester.SendMessage("Achievement_SetAchievementComplete", theId);
	}

	void ReportScore(int theScore)
	{
		serviceRequester.SendMessage("LeaderBoard_SaveScore", theScore);
	}
}
