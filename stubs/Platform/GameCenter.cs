// Stand-in for the Game Center plugin (a sign-in, score and achievement service): the player is signed in; scores and achievement progress are kept for the run and printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameCenter
{
	static readonly List<long> scores = new List<long>();
	static readonly Dictionary<string, float> achievements = new Dictionary<string, float>();
	static bool signedIn;

	/// <summary>The scores reported this run, in the order they came.</summary>
	public static List<long> Scores { get { return scores.ToList(); } }
	/// <summary>Achievement progress in percent by id, at most 100.</summary>
	public static Dictionary<string, float> Achievements { get { return new Dictionary<string, float>(achievements); } }

	public void Initialize()
	{
		signedIn = true;
		Engine.Print("gamecenter", "initialized, player signed in");
	}
	public bool IsUserAuthenticated() { return signedIn; }
	public void ReportScore(long score)
	{
		scores.Add(score);
		Engine.Print("gamecenter", "score " + score);
	}
	public void AddAchievementProgress(string id, float percent)
	{
		float now;
		achievements.TryGetValue(id, out now);
		achievements[id] = now = Mathf.Min(100f, now + percent);
		Engine.Print("gamecenter", "achievement " + id + " +" + percent + "% = " + now + "%");
	}
	public void ResetAchievements()
	{
		achievements.Clear();
		Engine.Print("gamecenter", "achievements reset");
	}
	public void ShowLeaderboardUI()
	{
		Engine.Print("gamecenter", "leaderboard: " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores.OrderByDescending(s => s))));
	}
}
