/*
 * Applies a batch of accepted inbox messages from the event payload. A gift adds an explosive
 * balloon, and a request triggers a reply gift, a Facebook story and an app request to the asker.
 * Every message is then deleted from the inbox, and the inbox and balloons are saved once after
 * the whole batch.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using Branono;
using Branono.Services;

public class ValidateInboxCommand : EventCommand
{
    // Models 
    [Inject] public InboxModel inboxModel { get; set; }

    [Inject]
    public IFacebookAdapter FacebookAdapter { get; set; }

    private List<Message> messages;
	
	public override void Execute ()
	{
        messages = evt.data as List<Message>;

        // validate all messages
        foreach (Message message in messages)
		{
			Validate(message);		
		}
		// Saving after the loop writes all quantity changes and deletions together.
		inboxModel.save();
		Balloon.Save();
	}
			
	/// <summary>
	/// Message types other than these two trigger no action but are still deleted.
	/// </summary>
	private void Validate(Message message) {
		
		// A received gift adds one explosive balloon, saved once every message is validated.
		if(message.type == "sendBalloon"){
			Balloon.Balloons[BalloonType.EXPLOSIVE].Quantity++;

		}else if(message.type == "askBalloon"){

            // The reply is a "sendBalloon" from the current player to the asker; SET_INBOX hands
            // it to the command that posts it.
            Message responseMessage = new Message();
            responseMessage.sender = new Friend();
            responseMessage.sender.name = PlayerPrefs.GetString("myName");
            responseMessage.sender.id = FacebookAdapter.UserId;
            responseMessage.sender.imgURL = PlayerPrefs.GetString("myUrlPicture");
            responseMessage.type = "sendBalloon";

            responseMessage.receiverId = message.sender.id;

            dispatcher.Dispatch(AppCenterEvent.SET_INBOX, responseMessage);
            
            string title = ServiceLocator.Instance.Localization.Get("Explosive Balloon");
			string desc = ServiceLocator.Instance.Localization.Get("More balloons to reach the next levels!");
			string imgURL = "//"+Config.Instance.AppCenterUrl+"/img/SP3_Send_Ask_Balloon.png";
			OGData data = new OGData(title, desc, imgURL, "send", "balloons", false, null);
			dispatcher.Dispatch(FacebookEvent.SHARE, data);

			string msg = ServiceLocator.Instance.Localization.Get("Here's an extra balloon to help you reach the next level. Good luck!");
			string caption = ServiceLocator.Instance.Localization.Get("Stupid Pigeon 3");
            // The app request goes only to the player who asked.
            string[] askerIds = new string[1] { message.sender.id };
            InviteData inviteData = new InviteData(msg, caption, null, askerIds, null);

			dispatcher.Dispatch(FacebookEvent.INVITE, inviteData);
		}
	    
        // remove
        inboxModel.delete(message);
	}
    
}
