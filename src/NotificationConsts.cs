/// <summary>
/// These ids are passed to Cancel and Schedule, so each must stay unique.
/// </summary>
public class NotificationConsts
{
	//notification des badge
	public const int ICON		= 0;
	
	//notification des winproof
	public const int WP1 		= 1;
	public const int WP2 		= 2;
	public const int WP3 		= 3;
	public const int WP4 		= 4;
	
	//notifications de disponibilité des balloons
	public const int BALLONS 	= 10;
	
	public NotificationConsts(){}
}
