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

	/// <summary>Every JSON object in a response, depth first, as key to value text (strings without their quotes).</summary>
	static class Rows
	{
		public static List<Dictionary<string, string>> Of(string json)
		{
			var rows = new List<Dictionary<string, string>>();
			Walk(new JSONObject(json), rows);
			return rows;
		}
		static void Walk(JSONObject o, List<Dictionary<string, string>> rows)
		{
			if (o.type == JSONObject.Type.OBJECT)
				rows.Add(o.keys.Select((k, i) => new { k, v = o.list[i] }).Where(p => p.v.type != JSONObject.Type.OBJECT && p.v.type != JSONObject.Type.ARRAY)
					.GroupBy(p => p.k).ToDictionary(g => g.Key, g => g.First().v.type == JSONObject.Type.STRING ? g.First().v.str : g.First().v.ToString()));
			foreach (JSONObject child in o.list) Walk(child, rows);
		}
		public static string Get(this Dictionary<string, string> row, string key) { string v; return row.TryGetValue(key, out v) ? v : null; }
		public static int Int(this Dictionary<string, string> row, string key) { int v; int.TryParse(row.Get(key), out v); return v; }
	}

	public class LeaderboardData
	{
		public class Entry { public int position; public string userPlayTag; public long score; }
		public readonly string json;
		public readonly List<Entry> entries;
		public LeaderboardData(string response)
		{
			json = response;
			entries = Rows.Of(response).Where(r => r.ContainsKey("userPlayTag"))
				.Select(r => new Entry { position = r.Int("position"), userPlayTag = r.Get("userPlayTag"), score = long.TryParse(r.Get("score"), out long s) ? s : 0 }).ToList();
		}
	}

	public class Achievements
	{
		public class Achievement { public int id; public string achievementName, description, fileUrl; public bool earned; }
		public readonly string json;
		public readonly List<Achievement> list;
		public Achievements(string response)
		{
			json = response;
			list = Rows.Of(response).Where(r => r.ContainsKey("achievementName"))
				.Select(r => new Achievement { id = r.Int("id"), achievementName = r.Get("achievementName"), description = r.Get("description"), fileUrl = r.Get("fileUrl"), earned = r.Get("isCurrentUserOwner") == "1" }).ToList();
		}
	}

	public class PurchaseResult { public bool success; public string message, action, itemId; }

	public class AppItems
	{
		public class Item { public string id, name, description, url, currency; public float cost; }
		public readonly string json;
		public readonly List<Item> items;
		public AppItems(string response)
		{
			json = response;
			items = Rows.Of(response).Where(r => r.ContainsKey("id"))
				.Select(r => new Item { id = r.Get("id"), name = r.Get("name"), description = r.Get("description"), url = r.Get("url"), currency = r.Get("currency"), cost = float.TryParse(r.Get("cost"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float c) ? c : 0f }).ToList();
		}
		/// <summary>The answer to a purchase: whether it went through, its message and action (CLOSEPAYMENT or CANCELPAYMENT).</summary>
		public PurchaseResult GetPurchaseResult()
		{
			var row = Rows.Of(json).FirstOrDefault(r => r.ContainsKey("success")) ?? new Dictionary<string, string>();
			return new PurchaseResult { success = row.Get("success") == "true", message = row.Get("message"), action = row.Get("action"), itemId = items.Select(i => i.id).FirstOrDefault() };
		}
	}

	public class GameSaveData
	{
		public readonly string json, data;
		public GameSaveData(string response) { json = response; data = Rows.Of(response).Select(r => r.Get("data")).FirstOrDefault(d => d != null); }
	}

	/// <summary>
	/// The object requests go to (the SDK puts it on a GameObject named "GameStickServiceRequests"), as messages or
	/// calls. Each answer goes at once to the matching callback of every ServiceResponseHandler in the scene. What it
	/// is given (scores, achievements, purchases, saved state) is kept for the run. A purchase is not paid unless a
	/// test has set PayNextPurchase.
	/// </summary>
	public class GameStickServiceRequests : MonoBehaviour
	{
		class Item { public int id; public string name, description; public double cost; }
		static readonly Item[] shop = {
			new Item { id = 136, name = "Feathers x50", description = "50 feathers to spend", cost = 0.99 },
			new Item { id = 137, name = "Feathers x100", description = "100 feathers to spend", cost = 1.99 },
			new Item { id = 138, name = "Feather Doubler", description = "Every feather counts twice, for good", cost = 2.99 },
		};
		const int achievementCount = 7;
		static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
		static readonly HashSet<int> completed = new HashSet<int>();
		static readonly List<int> purchased = new List<int>();
		static string savedState;
		static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>Set by a test: the next purchase is paid (then the flag goes back to false).</summary>
		public static bool PayNextPurchase;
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
		static void Tell(string method)
		{
			foreach (ServiceResponseHandler h in Object.FindObjectsOfType(typeof(ServiceResponseHandler))) h.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}

		static List<object> Board(int from, int count)
		{
			return scores.OrderByDescending(s => s.Value).Select((s, i) => new { position = i + 1, userPlayTag = s.Key, score = s.Value })
				.Skip(Math.Max(0, from - 1)).Take(count).Cast<object>().ToList();
		}

		public void TestJNI() { Request("TestJNI"); Answer(h => h.OnTestJNI("TestJNI")); }
		public void Connect() { Request("Connect"); Answer(h => h.OnConnectSuccess(Json(new { success = true }))); }

		public void LeaderBoard_GetTop50() { Request("LeaderBoard_GetTop50"); string r = Json(Board(1, 50)); Answer(h => h.LeaderBoard_GetTop50Success(r)); }
		public void LeaderBoard_GetRange(int from) { Request("LeaderBoard_GetRange " + from); string r = Json(Board(from, 10)); Answer(h => h.LeaderBoard_GetRangeSuccess(r)); }
		public void LeaderBoard_GetNearest()
		{
			Request("LeaderBoard_GetNearest");
			int mine = scores.OrderByDescending(s => s.Value).ToList().FindIndex(s => s.Key == PlayerName) + 1;
			string r = Json(mine > 0 ? Board(mine - 5, 11) : new List<object>());
			Answer(h => h.LeaderBoard_GetNearestSuccess(r));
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
			string r = Json(Enumerable.Range(1, achievementCount).Select(i => new { id = i, achievementName = "Medal " + i, description = "Win medal " + i,
				isCurrentUserOwner = completed.Contains(i) ? 1 : 0, fileUrl = Art("achievement_" + i + ".png") }));
			Answer(h => h.Achievement_GetAllAchievementsSuccess(r));
		}
		public void Achievement_SetAchievementComplete(int id)
		{
			Request("Achievement_SetAchievementComplete " + id);
			completed.Add(id);
			string r = Json(new { success = true, id = id });
			Answer(h => h.Achievement_SetAchievementCompleteSuccess(r));
		}
		public void Achievement_SetAchievementComplete(string id) { int n; if (int.TryParse(id, out n)) Achievement_SetAchievementComplete(n); else Request("Achievement_SetAchievementComplete " + id + ": no such achievement"); }

		public void IAP_GetItemsForPurchase() { Request("IAP_GetItemsForPurchase"); string r = Json(shop.Select(Row)); Answer(h => h.InAppPurchase_GetItemsForPurchaseSuccess(r)); }
		public void IAP_GetPreviouslyPurchasedItems()
		{
			Request("IAP_GetPreviouslyPurchasedItems");
			string r = Json(purchased.Distinct().Select(id => Row(Find(id))));
			Answer(h => h.InAppPurchase_GetPurchasedItemsSuccess(r));
		}
		public void IAP_GetPurchasedItemURL(int id)
		{
			Request("IAP_GetPurchasedItemURL " + id);
			Item item = purchased.Contains(id) ? Find(id) : null;
			string r = item == null ? Json(new { success = false, message = "Item " + id + " was not purchased" }) : Json(new[] { Row(item) });
			Answer(h => h.InAppPurchase_GetPurchasedItemURLSuccess(r));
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
				: Json(new { success = true, message = pay ? "Payment complete" : "Payment cancelled", action = pay ? "CLOSEPAYMENT" : "CANCELPAYMENT", item = Row(item) });
			foreach (ServiceResponseHandler h in Object.FindObjectsOfType(typeof(ServiceResponseHandler))) h.SendMessage("IAP_PurchaseItem_productId", id, SendMessageOptions.DontRequireReceiver);
			Answer(h => h.InAppPurchase_PurchaseItemSuccess(r));
		}
		public void IAP_PurchaseItem(string id) { int n; if (int.TryParse(id, out n)) IAP_PurchaseItem(n); else IAP_PurchaseItem(-1); }

		public void Analytics_GameEvent(string name) { Request("Analytics_GameEvent " + name); string r = Json(new { success = true, gameEvent = name }); Answer(h => h.Analytics_GameEventSuccess(r)); }
		public void Game_SaveState(string data) { Request("Game_SaveState " + data); savedState = data; string r = Json(new { success = true }); Answer(h => h.Game_SaveStateSuccess(r)); }
		public void Game_LoadState() { Request("Game_LoadState"); string r = Json(new { success = true, data = savedState }); Answer(h => h.Game_LoadStateSuccess(r)); }

		// What the game sends to its service object (tagged GameCenterManagerObj): opening a window asks for its data too.
		public void OpenLeaderboard() { Tell("LeaderboardFireOn"); LeaderBoard_GetTop50(); }
		public void OpenAchievements() { Tell("AllAchievementsFireOn"); Achievement_GetAllAchievements(); }
		public void OpenIAPList() { Tell("IAP_ItemsForPurchaseFireOn"); IAP_GetItemsForPurchase(); }
		public void GetItemsForPurchase() { IAP_GetItemsForPurchase(); }
		public void GetPurchasedItems() { IAP_GetPreviouslyPurchasedItems(); }
		public void ReportScore(int score) { LeaderBoard_SaveScore(score); }
		public void ReportAchievement(int id) { if (id >= 1 && id <= achievementCount) Achievement_SetAchievementComplete(id); }
		public void ResetAchievements() { Request("ResetAchievements"); completed.Clear(); }
	}
}
