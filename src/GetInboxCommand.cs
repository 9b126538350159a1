/*
 * Loads the player's inbox for the Facebook user. A true event payload fetches messages from the
 * app center and adds them to the model; otherwise the list the model already holds is published
 * again. GET_INBOX_SUCCESS or GET_INBOX_FAIL reports the outcome, and SEND_INBOX carries the
 * message list.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using Boomlagoon.JSON;
using Branono;
using Branono.Services;
using Branono.Views;

public class GetInboxCommand : EventCommand
{
	// Services 
	[Inject] public AppCenterService appCenterService { get; set; }

    // Models 
    [Inject] public InboxModel inboxModel { get; set; }

	[Inject] public INativeUI nativeUI { get; set; }

    [Inject]
    public IFacebookAdapter FacebookAdapter { get; set; }
	
	public override void Execute ()
	{
        // The model is bound to the current user before either branch reads or saves its messages.
        inboxModel.init(FacebookAdapter.UserId);

        // Convert.ToBoolean returns false for a null payload, so a missing flag takes the cached
        // branch.
        if (Convert.ToBoolean(evt.data))
        {
            appCenterService.Get(
                HttpServiceComponent.Create("inbox/get/" + FacebookAdapter.UserId, OnSuccessH, OnErrorH),
                "inbox/get/" + FacebookAdapter.UserId, string.Empty, string.Empty);
        }
        else
        {
            dispatcher.Dispatch(AppCenterEvent.GET_INBOX_SUCCESS);
            dispatcher.Dispatch(AppCenterEvent.SEND_INBOX, inboxModel.messages);
        }
	}
    
    public void OnSuccessH(object result)
    {
        Debug.Log("GetInboxCommand :: OnSuccessH");
        
        // A null response still sends the current list, but no success event.
        if (result == null)
        {
            dispatcher.Dispatch(AppCenterEvent.SEND_INBOX, inboxModel.messages);
            return;
        }
        
        JSONArray json = JSONArray.Parse(result.ToString());

        // Each array element is parsed again from its text, and the new messages are appended to
        // the list already in the model.
        foreach (JSONValue messageValue in json)
        {
            Message message = new Message();
            JSONObject jsonMessage = JSONObject.Parse(messageValue.ToString());

            message.type = jsonMessage.GetValue("type").Str;

            if(jsonMessage.ContainsKey("receiverId")){
                message.receiverId = jsonMessage.GetValue("receiverId").Str;
            }else{
                // Messages without a receiverId get "0".
                message.receiverId = "0";
            }
            message.sender = new Friend();
            message.sender.imgURL = jsonMessage.GetValue("senderPicture").Str;
            message.sender.id = jsonMessage.GetValue("senderId").Str;
            message.sender.name = jsonMessage.GetValue("senderName").Str;
            
            inboxModel.messages.Add(message);
        }

        dispatcher.Dispatch(AppCenterEvent.GET_INBOX_SUCCESS);

        //post messages received
        dispatcher.Dispatch(AppCenterEvent.SEND_INBOX, inboxModel.messages);

        // Saved after both dispatches, so listeners see the list before it is stored.
        inboxModel.save();
    }

    public void OnErrorH(string error)
    {
        Debug.Log("GetInboxCommand :: OnErrorH -> error = " + error);
        LocalizationService localization = ServiceLocator.Instance.Localization;
        // On error the model is left unchanged; the player sees a network alert and listeners get
        // the fail event.
        nativeUI.ShowAlertView(localization.Get("Error"), localization.Get("Check your network connection."), localization.Get("Ok"));
        dispatcher.Dispatch(AppCenterEvent.GET_INBOX_FAIL);
    }
}
