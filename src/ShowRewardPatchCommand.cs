/*
 * Plays a rewarded AdColony video for the configured zone when one is available and turns the
 * outcome into app events. Execute either starts the video after registering this command's
 * handlers on AdColony's static callbacks, or goes straight to _Fail. _Success and _Fail both
 * clear those callbacks and close popups. _Success then dispatches REWARD_PATCH with the awarded
 * amount; _Fail shows an alert and returns to the Map scene.
 */
using UnityEngine;

using strange.extensions.command.impl;
using Branono;
using Branono.Views;

public class ShowRewardPatchCommand : EventCommand 
{
    [Inject] public INativeUI nativeUI { get; set; }
	
    public ShowRewardPatchCommand()
	{
	}
	
	public override void Execute()
	{
        // The connection type only selects a log message. Whether the video plays depends on the
        // availability check below.
        if (ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO) {
            Debug.Log("ShowRewardPatchCommand :: Execute -> No Connection");
        }
        else {
            Debug.Log("ShowRewardPatchCommand :: Execute");   
        }

        if(AdColony.IsVideoAvailable(Pub.Instance.GetPubZoneID()))
        {
            Tracker.Instance.TrackSpecialPurchase(TrackerAction.TYPE_AC_ON);
            Pub.Instance.saveShowPubReward();
            // Callbacks are set before ShowV4VC so the result of this showing reaches this
            // command.
            AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
            AdColony.OnV4VCResult = OnV4VCResult;
            AdColony.ShowV4VC(true, Pub.Instance.GetPubZoneID());
        }
        else
        {
            _Fail();   
        }
	}

    private void _Success(int currencyAwarded)
    {
        Tracker.Instance.TrackSpecialPurchase(TrackerAction.TYPE_AC_YES);
        AdColony.OnAdAvailabilityChange = null;
        AdColony.OnV4VCResult = null;
        dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
        // RewardPatchBalloonCommand, bound to this event in MainContext, receives currencyAwarded
        // as the payload.
        dispatcher.Dispatch(BalloonEvent.REWARD_PATCH, currencyAwarded);
    }
    
    private void _Fail()
    {
        LocalizationService localization = ServiceLocator.Instance.Localization;
        nativeUI.ShowAlertView(localization.Get("Error"), localization.Get("Check your network connection."), localization.Get("Ok"));
        AdColony.OnAdAvailabilityChange = null;
        AdColony.OnV4VCResult = null;
        dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
        dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE,"Map");    
    }
    
    public void OnAdAvailabilityChange(bool availability, string zoneId)
    {
        if (availability && zoneId == Pub.Instance.GetPubZoneID())
        {
            Debug.Log("ShowRewardPatchCommand :: OnAdAvailabilityChange -> ready"); 
        }
        else
        {
            Debug.Log("ShowRewardPatchCommand :: OnAdAvailabilityChange -> not ready");   
        }
    }
    
    public void OnV4VCResult(bool success,string currencyName,int currencyAwarded)
    {
        _Success(currencyAwarded);
    }
}
