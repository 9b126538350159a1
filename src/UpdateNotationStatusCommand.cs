/*
 * Sets the user's NotationState from the event's string payload and saves; PushPopupCommand
 * reopens the rating popup while it is empty or "later".
 */
using System;
using UnityEngine;
using Branono.Services;
using strange.extensions.command.impl;


public class UpdateNotationStatusCommand : EventCommand
{
	public UpdateNotationStatusCommand() {}
	
	// Injections
	[Inject]
	public ICloudUserData user { get; set; }
	
	public override void Execute() {
		(user as UserDataModel).MyUser.NotationState = evt.data as String;
		user.Save();
	}
}
