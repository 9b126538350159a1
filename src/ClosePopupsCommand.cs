/*
 * Closes each object tagged "Popup": one holding a BasePopupView in its hierarchy is asked to Hide
 * itself, and any other is destroyed outright.
 */
using UnityEngine;
using strange.extensions.command.impl;


public class ClosePopupsCommand : EventCommand
{
	public ClosePopupsCommand() {}
	
	public override void Execute()
	{
		GameObject[] popups = GameObject.FindGameObjectsWithTag("Popup");
		
		foreach (GameObject popup in popups) 
		{	
			if(popup.GetComponentInChildren<BasePopupView>()) {
				popup.GetComponentInChildren<BasePopupView>().Hide();
				
			}else {
				GameObject.Destroy(popup);
			}
		}
	}
}
