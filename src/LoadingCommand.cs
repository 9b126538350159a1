/*
 * Shows or hides the loading object from the event's boolean payload, and disables UI event input
 * while loading is shown.
 */
using System;
using UnityEngine;
using UnityProjectTemplate;
using strange.extensions.command.impl;


public class LoadingCommand : EventCommand
{
	public LoadingCommand() {}

	public override void Execute()
	{
		Debug.Log("LoadingCommand :: Execute");
		bool showLoading = Convert.ToBoolean(evt.data);

		Main.loading.SetActive(showLoading);
		UIEventListener.enabled = !showLoading;
	}
}
