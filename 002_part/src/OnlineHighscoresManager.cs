/*
 * Reads a high-score list from the static fields of the Highscore class and parses it into
 * position, name, score and id arrays. It writes three columns of text meshes and draws the same
 * rows in a GUI window. Update calls RefreshOnlineScores every frame, but the parse runs only
 * while Highscore.STATICdatabaseRetrieved is true, and it clears that flag afterwards. Hide and
 * ShowHide toggle the window, SendHighscore forwards a post request, and WindowTitleUpdate rotates
 * a loading title.
 */
using UnityEngine;
[System.Serializable]
public class OnlineHighscoresManager : MonoBehaviour {
	public Transform HighscoreCS;
	public Transform[] highscoreObject;
	public bool hide;
	[System.NonSerialized]
	public static string formText;
	[System.NonSerialized]
	public static bool databaseRetrieved = false;
	public string[] playerEntries;
	public string[] playerData;
	public int[] playerPosPull;
	public string[] playerNamePull;
	public int[] playerScorePull;
	public string[] playerUniqueIdPull;
	public Vector2[] columnPos;
	public int lineHeight;
	public GUISkin Skin;
	public float windowWidth = 380;
	private float windowHeight = 300;
	public Rect windowRect;
	private string WindowTitle = string.Empty;
	public string[] WindowTitleFetchingScores;
	public string WindowTitleDefault = "Universal High Scores";
	public float canChangeTimer = 1.0f;
	public int newTitle;
	public virtual void  Start (){
		// Centers the window horizontally on the current screen, 110 pixels from the top and 500
		// pixels tall.
		windowRect = new Rect (Screen.width / 2 - windowWidth / 2, 110, windowWidth, 500);
		windowHeight = 500;
		RefreshOnlineScores ();
	}
	public virtual void  RefreshOnlineScores (){
		// The loop body only returns, so it acts as an early exit until new data is flagged as
		// retrieved.
		while (!Highscore.STATICdatabaseRetrieved) {
			return;
		}
		//clear text for recreation
		(highscoreObject[0].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		(highscoreObject[1].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		(highscoreObject[2].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		formText = Highscore.STATICScore;
		playerEntries = formText.Split ("\n"[0]);
		// The arrays hold one fewer slot than the split pieces, so text after the last newline is
		// dropped: "1|Ann|900|x\n" gives two pieces and one entry.
		playerPosPull = new int[playerEntries.Length - 1];
		playerNamePull = new string[playerEntries.Length - 1];
		playerScorePull = new int[playerEntries.Length - 1];
		playerUniqueIdPull = new string[playerEntries.Length - 1];
		// Every entry is read, each with four fields and a numeric position and score.
		for (int i = 0; i < playerEntries.Length - 1; i++) {
			playerData = playerEntries[i].Split ("|"[0]);
			playerPosPull[i] = System.Convert.ToInt32 (playerData[0]);
			playerNamePull[i] = playerData[1];
			playerScorePull[i] = System.Convert.ToInt32 (playerData[2]);
			playerUniqueIdPull[i] = playerData[3];
			(highscoreObject[0].GetComponent(typeof( TextMesh))as TextMesh).text += playerPosPull[i].ToString() + "\n";
			(highscoreObject[1].GetComponent(typeof( TextMesh))as TextMesh).text += playerNamePull[i].ToString() + "\n";
			(highscoreObject[2].GetComponent(typeof( TextMesh))as TextMesh).text += playerScorePull[i].ToString() + "\n";
		}
		// Clearing the flag makes later frames skip the parse until a new retrieval sets it again.
		Highscore.STATICdatabaseRetrieved = false;
	}
	public virtual void  SendHighscore (){
		HighscoreCS.SendMessage ("STATICPostScore");
	}
	// LocalHighscoresManager sends Hide at the start and ShowHide from the Local/Online buttons.
	public virtual void  Hide (){
		hide = true;
	}
	public virtual void  ShowHide (){
		hide = !hide;
	}
	public virtual void  OnGUI (){
		GUI.skin = Skin;
		if (hide) {
			return;
		}
		// The lambda ignores the window id, and storing the returned rect keeps windowRect in step
		// with the window.
		windowRect = GUI.Window (1, windowRect, windowId => DoMyWindow (), WindowTitle);
	}
	public virtual void  DoMyWindow (){
		GUI.skin = Skin;
		for (int i = 0; i < (playerEntries.Length - 1); i++) {
			// The x term reduces to the column's own offset, and rows start 50 pixels down, each
			// lineHeight apart.
			GUI.Label (new Rect (windowWidth / 2 - windowWidth / 2 + columnPos[0].x, 50 + i * lineHeight, windowWidth, lineHeight), playerPosPull[i].ToString());
			GUI.Label (new Rect (windowWidth / 2 - windowWidth / 2 + columnPos[1].x, 50 + i * lineHeight, windowWidth, lineHeight), playerNamePull[i]);
			GUI.Label (new Rect (windowWidth / 2 - windowWidth / 2 + columnPos[2].x, 50 + i * lineHeight, windowWidth, lineHeight), playerScorePull[i].ToString());
		}
	}
	public virtual void  Update (){
		WindowTitleUpdate ();
		RefreshOnlineScores ();
	}
	public virtual void  WindowTitleUpdate (){
		if (canChangeTimer <= 0) {
			// With int arguments Random.Range excludes the upper bound, so any index from 1 to
			// Length minus 1 can be picked and entry 0 never is, about once a second.
			newTitle = Random.Range (1, WindowTitleFetchingScores.Length);
			canChangeTimer = 1.0f;
		} else {
			canChangeTimer -= 1 * Time.deltaTime;
		}
		if (Highscore.STATICdatabaseLoading) {
			WindowTitle = WindowTitleFetchingScores[newTitle];
		} else {
			WindowTitle = WindowTitleDefault;
		}
	}
}
