/*
 * Confirmation popup for a Facebook connection: Awake localizes the title and reward description
 * and wires the continue button, whose click only dispatches PRESS_CONTINUE_BUTTON.
 */
using System;
using UnityEngine;

public class WellConnectedPopupView : BasePopupView
{
	public const String PRESS_CONTINUE_BUTTON = "WellConnectedPopupView.pressContinueButton";
	
	public UILabel title;
	public UILabel description;
		
	protected override void Awake() 
	{	
		base.Awake();
		// The button is found by name, so the child must be called continuePopupButton.
		GameObject nextButton = transform.FindChild("continuePopupButton").gameObject;
		UIEventListener.Get(nextButton).onClick	+= ContinueButtonClick;
	
		title.text = Branono.ServiceLocator.Instance.Localization.Get("Successfully connected to Facebook!");
		description.text = Branono.ServiceLocator.Instance.Localization.Get("Here are 3 Facebook balloons as a thank-you!");
	}
	
	public void ContinueButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CONTINUE_BUTTON);
	}
}
