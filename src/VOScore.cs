/// <summary>
/// Score and time of one won run, kept in Level.currentScore for the Win popup.
/// </summary>
public class VOScore
{
	public int Score { get; set; }
	public float Time { get; set; }
}
