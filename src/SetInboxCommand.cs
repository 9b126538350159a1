/*
 * Posts one inbox message, carried as the event payload, to the app center route of its receiver
 * and records a virality event for balloon asks and gifts. Success only logs, and failure shows a
 * network alert.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Boomlagoon.JSON;
using Branono;
using Branono.Services;
using Branono.Views;

public class SetInboxCommand : EventCommand
{
	// Services 
	[Inject] public AppCenterService appCenterService { get; set; }
	[Inject] public INativeUI nativeUI { get; set; }
	
	public override void Execute ()
	{
        // The connection check only changes the log line; the post is sent either way.
        if(ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO)
        { 
            Debug.Log("SetInboxCommand :: Execute -> No Connection");
        }else{
            Debug.Log("SetInboxCommand :: Execute");
        }
		Message message = evt.data as Message;
		
		AppCenterVariables variables = new AppCenterVariables("message");
		// The message travels as its JSON text under the "message" variable.
		variables.Add("message", message.toJSON().ToString());

        appCenterService.Post(
            HttpServiceComponent.Create("inbox/post/" + message.receiverId, OnSuccessH, OnErrorH),
            "inbox/post/" + message.receiverId, variables);
        
        // Tracking runs right after the post is issued, not on its success; other message types
        // are not tracked.
        if(message.type == "askBalloon"){
			Tracker.Instance.TrackVirality(6, 1);
		}else if(message.type == "sendBalloon"){
			Tracker.Instance.TrackVirality(5, 1);
		}

	}
	
	public void OnSuccessH(object result)
	{
		Debug.Log("SetInboxCommand :: OnSuccessH");
	}
	
	public void OnErrorH(string error)
	{
		Debug.Log("SetInboxCommand :: OnErrorH -> error = "+error);
        LocalizationService localization = ServiceLocator.Instance.Localization;
        nativeUI.ShowAlertView(localization.Get("Error"), localization.Get("Check your network connection."), localization.Get("Ok"));
	}
}
