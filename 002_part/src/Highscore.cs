using UnityEngine;
using System.Collections;

/// <summary>
/// The game's online scores client, on the object named HighscoreCS. STATICPostScore posts the
/// player's name, id and highest sent score to the scores server at serverURL, then fetches the
/// table into STATICScore, one "pos|name|score|id" line per entry, for OnlineHighscoresManager.
/// </summary>
[System.Serializable]
public class Highscore : MonoBehaviour {
	public string serverURL = string.Empty;
	[System.NonSerialized]
	public static string STATICScore = string.Empty;
	[System.NonSerialized]
	public static bool STATICdatabaseLoading;
	[System.NonSerialized]
	public static bool STATICdatabaseRetrieved;

	public virtual IEnumerator  STATICPostScore (){
		STATICdatabaseLoading = true;
		// The defaults send a score of 0 with no name yet: then the table is only fetched.
		int score = PlayerPrefs.GetInt ("HighestHighScoreSent");
		if (score > 0) {
			WWW post = new WWW (serverURL + "post?name=" + System.Uri.EscapeDataString (PlayerPrefs.GetString ("LastHighscoreName")) + "&id=" + System.Uri.EscapeDataString (PlayerPrefs.GetString ("playerUniqueId")) + "&score=" + score);
			yield return post;
			if (post.error != null) {
				print ("Posting the score failed: " + post.error);
			}
		}
		WWW table = new WWW (serverURL + "table");
		yield return table;
		STATICdatabaseLoading = false;
		if (table.error != null) {
			print ("Fetching the online scores failed: " + table.error);
			yield break;
		}
		STATICScore = table.text;
		STATICdatabaseRetrieved = true;
	}
}
