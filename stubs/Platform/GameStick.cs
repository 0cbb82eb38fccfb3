// Stand-in for the GameStick (PlayJam) SDK, a leaderboard, achievement, billing and saved-game service: a plain stand-in that keeps what it is given for the run, answers from it at once and prints each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PlayJamUnity
{
	/// <summary>Receives the service's answers; every callback gets the response text (JSON) and does nothing by default.</summary>
	public class ServiceResponseHandler : MonoBehaviour
	{
		public virtual void OnTestJNI(string response) { }
		public virtual void OnConnectSuccess(string response) { }
		public virtual void LeaderBoard_GetTop50Success(string response) { }
		public virtual void LeaderBoard_GetRangeSuccess(string response) { }
		public virtual void LeaderBoard_GetNearestSuccess(string response) { }
		public virtual void LeaderBoard_SaveScoreSuccess(string response) { }
		public virtual void Achievement_GetAllAchievementsSuccess(string response) { }
		public virtual void Achievement_SetAchievementCompleteSuccess(string response) { }
		public virtual void InAppPurchase_GetPurchasedItemsSuccess(string response) { }
		public virtual void InAppPurchase_GetItemsForPurchaseSuccess(string response) { }
		public virtual void InAppPurchase_PurchaseItemSuccess(string response) { }
		public virtual void InAppPurchase_GetPurchasedItemURLSuccess(string response) { }
		public virtual void Analytics_GameEventSuccess(string response) { }
		public virtual void Game_SaveStateSuccess(string response) { }
		public virtual void Game_LoadStateSuccess(string response) { }
		public virtual void OnDatabaseFailed(string response) { }
		public virtual void OnDatabaseSuccess(string response) { }
		public virtual void OnDownloadSuccess(string response) { }
		public virtual void OnDownloadFailed(string response) { }
		public virtual void OnDownloadProgress(string response) { }
	}

	public static class PlayJamServices
	{
		public static readonly PlayJamEvents events = new PlayJamEvents();
	}

	/// <summary>The SDK's events; a handler raises them through the __On methods.</summary>
	public class PlayJamEvents
	{
		public event Action<LeaderboardData> OnLeaderBoardGetTop50Success, OnLeaderBoardGetRangeSuccess, OnLeaderBoardGetNearestSuccess;
		public event Action<string> OnLeaderBoardSaveScoreSuccess, OnAchievementSetAchievementCompleteSuccess, OnAnalyticsGameEventSuccess, OnGameSaveStateSuccess, OnDatabaseFailed;
		public event Action<Achievements> OnAchievementGetAllAchievementsSuccess;
		public event Action<AppItems> OnInAppPurchaseGetPurchasedItemsSuccess, OnInAppPurchaseGetItemsForPurchaseSuccess, OnInAppPurchaseGetPurchasedItemURLSuccess;
		public event Action<PurchaseResult> OnInAppPurchasePurchaseItemSuccess;
		public event Action<GameSaveData> OnGameLoadStateSuccess;
		public event Action<string, string> OnDownloadSuccess, OnDownloadFailed;
		public event Action<string, int> OnDownloadProgress;

		public void __OnLeaderBoardGetTop50Success(LeaderboardData d) { OnLeaderBoardGetTop50Success?.Invoke(d); }
		public void __OnLeaderBoardGetRangeSuccess(LeaderboardData d) { OnLeaderBoardGetRangeSuccess?.Invoke(d); }
		public void __OnLeaderBoardGetNearestSuccess(LeaderboardData d) { OnLeaderBoardGetNearestSuccess?.Invoke(d); }
		public void __OnLeaderBoardSaveScoreSuccess(string r) { OnLeaderBoardSaveScoreSuccess?.Invoke(r); }
		public void __OnAchievementGetAllAchievementsSuccess(Achievements a) { OnAchievementGetAllAchievementsSuccess?.Invoke(a); }
		public void __OnAchievementSetAchievementCompleteSuccess(string r) { OnAchievementSetAchievementCompleteSuccess?.Invoke(r); }
		public void __OnInAppPurchaseGetPurchasedItemsSuccess(AppItems i) { OnInAppPurchaseGetPurchasedItemsSuccess?.Invoke(i); }
		public void __OnInAppPurchaseGetItemsForPurchaseSuccess(AppItems i) { OnInAppPurchaseGetItemsForPurchaseSuccess?.Invoke(i); }
		public void __OnInAppPurchasePurchaseItemSuccess(PurchaseResult r) { OnInAppPurchasePurchaseItemSuccess?.Invoke(r); }
		public void __OnInAppPurchaseGetPurchasedItemURLSuccess(AppItems i) { OnInAppPurchaseGetPurchasedItemURLSuccess?.Invoke(i); }
		public void __OnAnalyticsGameEventSuccess(string r) { OnAnalyticsGameEventSuccess?.Invoke(r); }
		public void __OnGameSaveStateSuccess(string r) { OnGameSaveStateSuccess?.Invoke(r); }
		public void __OnGameLoadStateSuccess(GameSaveData d) { OnGameLoadStateSuccess?.Invoke(d); }
		public void __OnDatabaseFailed(string r) { OnDatabaseFailed?.Invoke(r); }
		public void __OnDownloadSuccess(string name, string r) { OnDownloadSuccess?.Invoke(name, r); }
		public void __OnDownloadFailed(string name, string r) { OnDownloadFailed?.Invoke(name, r); }
		public void __OnDownloadProgress(string name, int percent) { OnDownloadProgress?.Invoke(name, percent); }
	}

	/// <summary>The SDK's answer types: each keeps the response text (JSON) it was made from.</summary>
	public class LeaderboardData { public readonly string json; public LeaderboardData(string response) { json = response; } }
	public class Achievements { public readonly string json; public Achievements(string response) { json = response; } }
	public class GameSaveData { public readonly string json; public GameSaveData(string response) { json = response; } }

	public class PurchaseResult { public bool success; public string message, action; }

	public class AppItems
	{
		public readonly string json;
		public AppItems(string response) { json = response; }
		/// <summary>The answer to a purchase: whether it went through, its message and action (CLOSEPAYMENT or CANCELPAYMENT).</summary>
		public PurchaseResult GetPurchaseResult()
		{
			var o = new JSONObject(json);
			var result = new PurchaseResult();
			for (int i = 0; o.type == JSONObject.Type.OBJECT && i < o.keys.Count; i++)
			{
				if (o.keys[i] == "success") result.success = o.list[i].b;
				if (o.keys[i] == "message") result.message = o.list[i].str;
				if (o.keys[i] == "action") result.action = o.list[i].str;
			}
			return result;
		}
	}

	/// <summary>
	/// The object requests go to (the SDK puts it on a GameObject named "GameStickServiceRequests"), as messages or
	/// calls. Each answer goes at once to the matching callback of every ServiceResponseHandler in the scene. What it
	/// is given (scores, achievements set complete, purchases) is kept for the run. It is a billing service: a purchase
	/// is answered unpaid (cancelled) unless a test has set PayNextPurchase.
	/// </summary>
	public class GameStickServiceRequests : MonoBehaviour
	{
		class Item { public int id; public string name, description; public double cost; }
		static readonly Item[] shop = {
			new Item { id = 136, name = "Feathers x50", description = "50 feathers to spend", cost = 0.99 },
			new Item { id = 137, name = "Feathers x100", description = "100 feathers to spend", cost = 1.99 },
			new Item { id = 138, name = "Feather Doubler", description = "Every feather counts twice, for good", cost = 2.99 },
		};
		// The game's achievements on the service: the ids it reports (1-7 medals, 8-11 branches passed in all).
		const int achievementCount = 11;
		static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
		static readonly HashSet<int> completed = new HashSet<int>();
		static readonly List<int> purchased = new List<int>();
		static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>Set by a test only: the next purchase is paid (then the flag goes back to false).</summary>
		internal static bool PayNextPurchase;
		/// <summary>The name scores are saved under.</summary>
		public static string PlayerName = "Player";

		static void Request(string text) { Engine.Print("gamestick", text); }
		static string Json(object o) { return JsonSerializer.Serialize(o, relaxed); }
		static string Art(string file) { return new Uri(Path.Combine(Path.GetFullPath("gamestick_art"), file)).AbsoluteUri; }
		static object Row(Item i) { return new { id = i.id, name = i.name, description = i.description, url = Art("iap_" + i.id + ".png"), cost = i.cost, currency = "USD" }; }
		static Item Find(int idOrIndex) { return shop.FirstOrDefault(i => i.id == idOrIndex) ?? (idOrIndex >= 0 && idOrIndex < shop.Length ? shop[idOrIndex] : null); }

		static void Answer(Action<ServiceResponseHandler> callback)
		{
			foreach (ServiceResponseHandler h in Object.FindObjectsOfType(typeof(ServiceResponseHandler)))
			{
				try { callback(h); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		public void LeaderBoard_GetTop50()
		{
			Request("LeaderBoard_GetTop50");
			string r = Json(scores.OrderByDescending(s => s.Value).Take(50).Select((s, i) => new { position = i + 1, userPlayTag = s.Key, score = s.Value }));
			Answer(h => h.LeaderBoard_GetTop50Success(r));
		}
		public void LeaderBoard_SaveScore(int score)
		{
			Request("LeaderBoard_SaveScore " + PlayerName + " " + score);
			scores.Add(new KeyValuePair<string, long>(PlayerName, score));
			string r = Json(new { success = true, userPlayTag = PlayerName, score = score });
			Answer(h => h.LeaderBoard_SaveScoreSuccess(r));
		}

		public void Achievement_GetAllAchievements()
		{
			Request("Achievement_GetAllAchievements");
			string r = Json(Enumerable.Range(1, achievementCount).Select(i => new { id = i, achievementName = "Achievement " + i, description = "Reported with id " + i,
				isCurrentUserOwner = completed.Contains(i) ? 1 : 0, fileUrl = Art("achievement_" + i + ".png") }));
			Answer(h => h.Achievement_GetAllAchievementsSuccess(r));
		}
		/// <summary>An id the service does not hold is refused: nothing is kept and no success is answered.</summary>
		public void Achievement_SetAchievementComplete(int id)
		{
			if (id < 1 || id > achievementCount) { Request("Achievement_SetAchievementComplete " + id + ": no such achievement"); return; }
			Request("Achievement_SetAchievementComplete " + id);
			completed.Add(id);
			string r = Json(new { success = true, id = id });
			Answer(h => h.Achievement_SetAchievementCompleteSuccess(r));
		}

		public void IAP_GetItemsForPurchase() { Request("IAP_GetItemsForPurchase"); string r = Json(shop.Select(Row)); Answer(h => h.InAppPurchase_GetItemsForPurchaseSuccess(r)); }
		public void IAP_GetPreviouslyPurchasedItems()
		{
			Request("IAP_GetPreviouslyPurchasedItems");
			string r = Json(purchased.Distinct().Select(id => Row(Find(id))));
			Answer(h => h.InAppPurchase_GetPurchasedItemsSuccess(r));
		}
		/// <summary>Takes a catalogue id (136..138) or, as the handler sends it, the item's index in the list.</summary>
		public void IAP_PurchaseItem(int idOrIndex)
		{
			Item item = Find(idOrIndex);
			bool pay = PayNextPurchase;
			PayNextPurchase = false;
			string id = item != null ? item.id.ToString() : idOrIndex.ToString();
			Request("IAP_PurchaseItem " + id + (item == null ? ": no such item" : pay ? ": paid" : ": not paid"));
			if (item != null && pay) purchased.Add(item.id);
			string r = item == null ? Json(new { success = false, message = "No such item: " + idOrIndex, action = "CANCELPAYMENT" })
				: Json(new { success = true, message = pay ? "Payment complete" : "Payment cancelled", action = pay ? "CLOSEPAYMENT" : "CANCELPAYMENT" });
			foreach (ServiceResponseHandler h in Object.FindObjectsOfType(typeof(ServiceResponseHandler))) h.SendMessage("IAP_PurchaseItem_productId", id, SendMessageOptions.DontRequireReceiver);
			Answer(h => h.InAppPurchase_PurchaseItemSuccess(r));
		}
	}
}
