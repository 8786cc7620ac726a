/// <summary>
/// Holds the score, high score, coin total and their changes for events.
/// </summary>
public class ScoreArgs
{
	public int Score ;

	public int HiScore ;

	public int ScoreChange ;

	public int CoinChanged ;

	public int TotalCoins ;
}
