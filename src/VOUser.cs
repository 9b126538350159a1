/// <summary>
/// The player's account: coins, purchases, first Facebook connection, answers to the like and
/// rating popups, and registration time.
/// </summary>
public class VOUser
{
	public int CoinCount { get; set; }
	/// <summary>
	/// Number of in-app purchases; above 0 the player counts as paying.
	/// </summary>
	public int TotalIAP { get; set; }
	/// <summary>
	/// Unix seconds of the last in-app purchase.
	/// </summary>
	public int LastIAP { get; set; }
	/// <summary>
	/// Set on the first Facebook connection, which gives the welcome balloons once.
	/// </summary>
	public bool FirstConnect { get; set; }
	/// <summary>
	/// Answer to the like popup ("later", "never", "like"); empty while never answered.
	/// </summary>
	public string LikeState { get; set; }
	/// <summary>
	/// Answer to the rating popup ("later", "never" or the rated version); empty while never answered.
	/// </summary>
	public string NotationState { get; set; }
	/// <summary>
	/// Unix seconds of the registration.
	/// </summary>
	public int TSRegister { get; set; }

	public VOUser()
	{
		LikeState = string.Empty;
		NotationState = string.Empty;
	}

	public VOUser clone()
	{
		return (VOUser)MemberwiseClone();
	}
}
