/*
 * Asks the service locator's MoPub service to load the cross-promotion ad, logging the call first.
 */
using UnityEngine;
using Branono;
using strange.extensions.command.impl;


public class LoadCrossPromoCommand : Command
{
	public LoadCrossPromoCommand() {}
	
	public override void Execute() {
		Debug.Log("LoadCrossPromoCommand :: Execute");
		ServiceLocator.Instance.MoPub.LoadCrossPromo();
	}
}
