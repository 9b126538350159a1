/*
 * Answers a request by dispatching UserEvent.SEND_USER carrying the current user record held by
 * the injected UserDataModel.
 */
using UnityEngine;
using Branono.Services;
using strange.extensions.command.impl;


public class GetUserCommand : EventCommand
{
	public GetUserCommand() {}
	
	// Injections
	[Inject]
	public ICloudUserData user { get; set; }
	
	public override void Execute() {
		dispatcher.Dispatch(UserEvent.SEND_USER, (user as UserDataModel).MyUser);
	}
}
