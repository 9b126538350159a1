/*
 * Opens a popup by name: the payload names a prefab under Resources "Prefabs/Views/Popups/", which
 * is added under the "HUD" object and brought forward.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;


public class OpenPopupCommand : EventCommand
{
	public OpenPopupCommand() {}
	
	public override void Execute()
	{
		if(evt.data == null) {
			return;
		}
		
		String popupName 			= evt.data as String;
		GameObject prefab 	= Resources.Load<GameObject>("Prefabs/Views/Popups/" + popupName);
		
		if(prefab) {
			// Open popups are asked to close only once the prefab is found; an unknown name
			// changes nothing.
			dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
			GameObject popup = NGUITools.AddChild(GameObject.Find("HUD").gameObject, prefab);
			NGUITools.BringForward(popup);
		}
	}
}
