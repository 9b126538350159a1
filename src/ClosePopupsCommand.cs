using UnityEngine;
using strange.extensions.command.impl;


public class ClosePopupsCommand : EventCommand
{
	public ClosePopupsCommand() {}
	
	public override void Execute()
	{
		GameObject[] list = GameObject.FindGameObjectsWithTag("Popup");
		
		foreach (GameObject obj in list) 
		{	
			// Popups that have a BasePopupView are closed through Hide; other tagged objects are
			// destroyed outright.
			if(obj.GetComponentInChildren<BasePopupView>()) {
				obj.GetComponentInChildren<BasePopupView>().Hide();
				
			}else {
				GameObject.Destroy(obj);
			}
		}
	}
}
