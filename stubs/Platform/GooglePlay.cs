// Stand-in for the Android Google Play Services plugin (sign-in, leaderboards, achievements, toasts): a plain stand-in where connecting succeeds (on the next frame), what is reported is kept for the run and printed, and listeners hear of each answer when it comes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GoogleToastLength { LENGTH_SHORT, LENGTH_LONG }

public class CEvent
{
	public string name;
	public object data;
	public CEvent(string name, object data) { this.name = name; this.data = data; }
}

public class GooglePlayResult
{
	public bool isSuccess = true;
	public string message = "";
	public GooglePlayResult(bool isSuccess, string message) { this.isSuccess = isSuccess; this.message = message; }
}

public class GooglePlayer
{
	public string playerId, name;
}

// The plugin's listener lists: by event name, with or without the event.
public class GooglePlayDispatcher
{
	readonly List<KeyValuePair<string, Delegate>> listeners = new List<KeyValuePair<string, Delegate>>();
	public void addEventListener(string eventName, Action handler) { listeners.Add(new KeyValuePair<string, Delegate>(eventName, handler)); }
	public void addEventListener(string eventName, Action<CEvent> handler) { listeners.Add(new KeyValuePair<string, Delegate>(eventName, handler)); }
	protected void dispatch(string eventName, object data = null)
	{
		var e = new CEvent(eventName, data);
		foreach (var l in listeners.Where(l => l.Key == eventName).ToList())
			if (l.Value is Action a) a(); else ((Action<CEvent>)l.Value)(e);
	}
}

public class GooglePlayConnection : GooglePlayDispatcher
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public void start(int clients)
	{
		Engine.Print("googleplay", "start (clients " + clients + ")");
		if (state != GPConnectionState.STATE_CONNECTED) connect();
	}
	// Connecting takes until the next frame, as the plugin's answer comes back later; then the listeners hear of it.
	public void connect()
	{
		if (state == GPConnectionState.STATE_CONNECTED) return;
		Engine.Print("googleplay", "connecting");
		state = GPConnectionState.STATE_CONNECTING;
		Engine.nextFrame.Add(() =>
		{
			if (state == GPConnectionState.STATE_CONNECTED) return;
			Engine.Print("googleplay", "connected");
			state = GPConnectionState.STATE_CONNECTED;
			dispatch("player_connected");
		});
	}
}

public class GooglePlayManager : GooglePlayDispatcher
{
	static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
	static readonly Dictionary<string, int> achievements = new Dictionary<string, int>();
	public GooglePlayer player;

	/// <summary>Scores submitted this run by leaderboard, in the order they came.</summary>
	public static Dictionary<string, List<long>> Scores { get { return scores.ToDictionary(p => p.Key, p => p.Value.ToList()); } }
	/// <summary>Achievements this run: unlocked ones count 1, incremented ones their steps.</summary>
	public static Dictionary<string, int> Achievements { get { return new Dictionary<string, int>(achievements); } }

	public void loadPlayer()
	{
		player = new GooglePlayer { playerId = "1", name = "Player" };
		Engine.Print("googleplay", "player loaded: " + player.name);
		dispatch("player_loaded", new GooglePlayResult(true, "player loaded"));
	}
	public void submitScore(string leaderboardName, long score)
	{
		if (!scores.ContainsKey(leaderboardName)) scores[leaderboardName] = new List<long>();
		scores[leaderboardName].Add(score);
		Engine.Print("googleplay", "score " + score + " to " + leaderboardName);
		dispatch("score_submited", new GooglePlayResult(true, "score submitted"));
	}
	public void reportAchievement(string id)
	{
		achievements[id] = Math.Max(1, achievements.TryGetValue(id, out int n) ? n : 0);
		Engine.Print("googleplay", "achievement " + id + " unlocked");
		dispatch("achievement_updated", new GooglePlayResult(true, id));
	}
	public void incrementAchievement(string id, int steps)
	{
		achievements[id] = (achievements.TryGetValue(id, out int n) ? n : 0) + steps;
		Engine.Print("googleplay", "achievement " + id + " +" + steps + " = " + achievements[id]);
		dispatch("achievement_updated", new GooglePlayResult(true, id));
	}
	public void showLeaderBoard(string leaderboardName)
	{
		List<long> list;
		Engine.Print("googleplay", "leaderboard " + leaderboardName + ": " + (scores.TryGetValue(leaderboardName, out list) && list.Count > 0 ? string.Join(", ", list.OrderByDescending(s => s)) : "no scores"));
	}
	public void showAchivmentsUI()
	{
		Engine.Print("googleplay", "achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Select(p => p.Key + " " + p.Value))));
	}
}

public static class AndroidNative
{
	public static void ShowToastNotification(string text, GoogleToastLength duration) { Engine.Print("toast", text); }
}
