/*
 * Holds static settings: leaderboard and achievement identifiers, an empty product identifier
 * list, a version string and a documentation address.
 */
using UnityEngine;

public static class Configuration 
{
	
	public static string LeaderBoardID = "fallingbird_HighscoreTable";
	public static string AchievementID = "medal_01";
	
	public static string[] ProductIdentifiers = new string[0];

	public static string Version = "1.0.0";

	public static string documentationURL = "http://www.cybeno.com/ios-sdk-unity/";
	
}
