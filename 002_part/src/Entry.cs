/// <summary>
/// One line of the local highscore table: a name and its score. LocalHighscoresManager keeps these
/// in its entries list and changes the name of one while it is being typed.
/// </summary>
[System.Serializable]
public class Entry {
	public string name = string.Empty;
	public int score;
}
