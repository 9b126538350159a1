/*
 * Replaces the stored user with the result of the VOUser payload's clone(), then dispatches
 * USER_UPDATED carrying that stored object rather than the payload.
 */
using UnityEngine;
using Branono.Services;
using strange.extensions.command.impl;


public class UpdateUserCommand : EventCommand
{
	public UpdateUserCommand() {}
	
	// Injections
	[Inject]
	public ICloudUserData user { get; set; }
	
	public override void Execute()
	{		
		VOUser voUser = evt.data as VOUser;
		
		(user as UserDataModel).MyUser = voUser.clone();

		dispatcher.Dispatch(UserEvent.USER_UPDATED, (user as UserDataModel).MyUser);
	}
}
