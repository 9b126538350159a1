/*
 * Shows a random wheel prize: Awake picks one of four gains, activates the matching child and
 * appends that gain's phrase to gainText; closing only dispatches PRESS_CLOSE_BUTTON.
 */
using System;
using UnityEngine;

public class WheelGainPopupView : BasePopupView
{
	public const String PRESS_CLOSE_BUTTON = "WheelGainPopupView.pressCloseButton";
	
	public UILabel gainText;
		
	protected override void Awake() 
	{	
		base.Awake();
		gainText.text = "Bravo tu as gagné ";
		
		int gainIndex = UnityEngine.Random.Range(0,4);
		// Range(0,4) yields 0 to 3, which maps to the children "gain1" to "gain4"; index 2
		// activates "gain3".
		NGUITools.SetActive(transform.FindChild("gain"+(gainIndex+1)).gameObject, true);
		if(gainIndex == 0) {
			gainText.text += "des pièces d'or";
		}
		else if(gainIndex == 1) {
			gainText.text += " du super pouvoir";
		}
		else if(gainIndex == 2) {
			gainText.text += "des vies";
		}
		else if(gainIndex == 3) {
			gainText.text += "de la maniabilité";
		}
	}
	
	public void CloseButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CLOSE_BUTTON);
	}
}
