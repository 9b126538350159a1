/*
 * Sets the user's LikeState from the event's string payload, then saves the user data; a
 * non-string payload stores null.
 */
using System;
using UnityEngine;
using Branono.Services;
using strange.extensions.command.impl;


public class UpdateLikeStatusCommand : EventCommand
{
	public UpdateLikeStatusCommand() {}
	
	// Injections
	[Inject]
	public ICloudUserData user { get; set; }
	
	public override void Execute() {
		(user as UserDataModel).MyUser.LikeState = evt.data as String;
		user.Save();
	}
}
