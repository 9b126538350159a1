/*
 * Gives a one-time reward the first time the player is seen logged in, then opens the welcome
 * popup.
 */
using Branono.Services;
using SimpleJSON;
using strange.extensions.command.impl;
using UnityEngine;

public class FBCheckFirstConnectionCommand : EventCommand
{
    #region inject User

    [Inject]
    public ICloudUserData User { get; set; }
	#endregion

	#region inject FacebookAdapter

	[Inject]
	public IFacebookAdapter FacebookAdapter{ get; set;}

	#endregion

	public override void Execute()
	{
		if(FacebookAdapter.IsLoggedIn && !(User as UserDataModel).MyUser.FirstConnect )
		{
            (User as UserDataModel).MyUser.FirstConnect = true;
			User.Save();
            // Assigns rather than adds, so explosive balloons already held are replaced by exactly
            // three.
            Balloon.Balloons[BalloonType.EXPLOSIVE].Quantity = 3;
            Balloon.Save();
			dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "WellConnectedPopup");
		}
	}
}
