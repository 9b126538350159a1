/*
 * Shows one balloon type in a garage popup: its name, description, stat pips, sprite and the
 * action that fits its state, and turns each button press into a dispatched event string. Awake
 * caches child objects and wires the clicks. updateInfos hides every action element, then runs
 * exactly one switchTo method to re-enable what fits the balloon's state. Update reads the type
 * last passed to updateInfos. While the refill timer is visible, Update refreshes the countdown
 * every frame and re-runs updateInfos once the refill time drops below zero.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;

public class BalloonsPopupView : BasePopupView
{
	/// <summary>
	/// Event names dispatched by the click handlers below; listeners match on these exact strings.
	/// </summary>
	public const string PRESS_VALIDATION_BUTTON = "BalloonPopupView.pressValidationButton";
	public const string PRESS_CLOSE_BUTTON = "BalloonPopupView.pressCloseButton";
	public const string PRESS_NEXT_BALLOON_BUTTON = "BalloonPopupView.pressNextBalloonButton";
	public const string PRESS_PREVIOUS_BALLOON_BUTTON = "BalloonPopupView.pressPreviousBalloonButton";
	public const string PRESS_PURCHASE_BUTTON = "BalloonPopupView.pressPurchaseButton";
	public const string PRESS_ASK_BUTTON = "BalloonPopupView.pressAskButton";
	public const string PRESS_PASS_BUTTON = "BalloonPopupView.pressPassButton";

	private GameObject equippedIcon;
	private GameObject validationButton;
	private GameObject purchaseButton;
	private GameObject count;
	private GameObject askButton;
	private GameObject passButton;
	private UILabel validationText;
	private UILabel pricePassText;
	private UILabel pricePurchaseText;
	
	public UISprite balloonSprite;
	public UISprite buttonSprite;
	public UISprite[] filledHearts;
	public UISprite[] filledManiability;
	public UISprite[] filledPower;
	public UILabel title;
	public UILabel subtitle;
	public UILabel equipTxt;
	public UILabel timeText;

	/// <summary>
	/// Type last passed to updateInfos; Update keeps reading it every frame to refresh the refill
	/// timer.
	/// </summary>
	private BalloonType currentDisplayedType;

	protected override void Awake(){
		base.Awake();

		// config
		equippedIcon = transform.FindChild("equippedIcon").gameObject;
		// Each named child must exist under this transform, otherwise .gameObject on the missing
		// lookup throws during Awake.
		validationButton = transform.FindChild("validationButton").gameObject;
		purchaseButton = transform.FindChild("purchaseButton").gameObject;
		count = transform.FindChild("count").gameObject;
		askButton = transform.FindChild("askButton").gameObject;
		passButton = transform.FindChild("passButton").gameObject;
		

		validationText = transform.FindChild("validationText").gameObject.GetComponent<UILabel>();
		// Both buttons keep their price label in a child named price; pricePassText is rewritten
		// every frame by Update while pumping.
		pricePassText = passButton.transform.FindChild("price").GetComponent<UILabel>();
		pricePurchaseText = purchaseButton.transform.FindChild("price").GetComponent<UILabel>();

		// hook up all button presses
		UIEventListener.Get (validationButton).onClick += OnValidationButtonClick;
		GameObject nextButton = transform.FindChild("nextBalloonButton").gameObject;
		UIEventListener.Get (nextButton).onClick += OnNextBalloonButtonClick;
		GameObject previousButton = transform.FindChild("previousBalloonButton").gameObject;
		UIEventListener.Get (previousButton).onClick += OnPreviousBalloonButtonClick;
		UIEventListener.Get (purchaseButton).onClick += OnPurchaseButtonClick;
		UIEventListener.Get (askButton).onClick += OnAskButtonClick;
		UIEventListener.Get (passButton).onClick += OnPassButtonClick;
	}

	public void Update()
	{
		//update Timer
		if(timeText.gameObject.activeSelf){
			// A negative remaining refill time means pumping has ended, so the whole view is
			// re-derived. updateInfos hides timeText and does not choose pumping for a value below
			// zero, so this branch stops running on later frames.
			if(Balloon.Balloons[currentDisplayedType].RestingRefillTime < 0){
				updateInfos(currentDisplayedType);
			}else{
				// Still pumping: show the remaining time and the skip price. The price is re-read
				// each frame rather than cached, so the label follows whatever PricePassPumping
				// returns now.
				timeText.text = Branono.DateUtils.UnixTimeStampToString(Balloon.Balloons[currentDisplayedType].RestingRefillTime);
				pricePassText.text = Balloon.Balloons[currentDisplayedType].PricePassPumping.ToString();
			}

		}
	}

	public void OnPurchaseButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_PURCHASE_BUTTON);
	}
	
	public void OnPassButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_PASS_BUTTON);
	}
	
	public void OnAskButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_ASK_BUTTON);
	}
	
	public void OnNextBalloonButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_NEXT_BALLOON_BUTTON);
	}
	
	public void OnPreviousBalloonButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_PREVIOUS_BALLOON_BUTTON);
	}

	public void OnValidationButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_VALIDATION_BUTTON);
	}

	public void OnCloseButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CLOSE_BUTTON);
	}

	/// <summary>
	/// Stores the type for Update, then redraws every label, stat row, action button and sprite
	/// from Balloon.Balloons[displayedType]. That collection must hold an entry for the type, or
	/// the indexer fails.
	/// </summary>
	public void updateInfos(BalloonType displayedType){
		this.currentDisplayedType = displayedType;

		UILabel balloonNameText		= transform.FindChild("balloonNameText").gameObject.GetComponent<UILabel>();
		balloonNameText.text = Balloon.Balloons[currentDisplayedType].name;

		UILabel descriptionText	= transform.FindChild("descriptionText").gameObject.GetComponent<UILabel>();
		descriptionText.text = Balloon.Balloons[currentDisplayedType].description;
		
		// Each stat row works the same way: slots at or beyond the max hide their whole frame
		// (parent alpha 0), slots below the current value show filled, and the rest show an empty
		// frame. Example: 5 heart slots, MaxLives 3 and Lives 2 give slots 0-1 filled, slot 2
		// empty and slots 3-4 hidden.
		for(int i = 0; i < filledHearts.Length; i++) {
			if(i >= Balloon.Balloons[currentDisplayedType].MaxLives){
				filledHearts[i].parent.alpha = 0;
			}else{
				filledHearts[i].parent.alpha = 1;
				if(i < Balloon.Balloons[currentDisplayedType].Lives){
					filledHearts[i].alpha = 1;
				}else{
					filledHearts[i].alpha = 0;
				}
			}
		}
		
		for(int i = 0; i < filledManiability.Length; i++) {
			if(i >= Balloon.Balloons[currentDisplayedType].MaxManiability){
				filledManiability[i].parent.alpha = 0;
			}else{
				filledManiability[i].parent.alpha = 1;
				if(i < Balloon.Balloons[currentDisplayedType].Maniability){
					filledManiability[i].alpha = 1;
				}else{
					filledManiability[i].alpha = 0;
				}
			}
		}
		
		for(int i = 0; i < filledPower.Length; i++) {
			if(i >= Balloon.Balloons[currentDisplayedType].MaxPower){
				filledPower[i].parent.alpha = 0;
			}else{
				filledPower[i].parent.alpha = 1;
				if(i < Balloon.Balloons[currentDisplayedType].Power){
					filledPower[i].alpha = 1;
				}else{
					filledPower[i].alpha = 0;
				}
			}
		}
	
		// Reset every action element to hidden first so only the state chosen below shows; without
		// this, a button from the previously displayed type would stay visible.
		NGUITools.SetActive(equippedIcon, false);
		NGUITools.SetActive(validationButton, false);
		NGUITools.SetActive(purchaseButton, false);
		NGUITools.SetActive(askButton, false);
		NGUITools.SetActive(passButton, false);
		timeText.gameObject.SetActive(false);
		// The quantity counter only applies to the explosive balloon.
		NGUITools.SetActive(count, currentDisplayedType == BalloonType.EXPLOSIVE);
		// Undo the grey tint that switchToPumping may have applied for the previous type.
		balloonSprite.color = Color.white;
		count.transform.FindChild("countTxt").GetComponent<UILabel>().text = Balloon.Balloons [currentDisplayedType].Quantity.ToString ();

		// State priority: pumping beats everything, then out of stock, then equipped, then
		// equipable. Example: Quantity 0 with RestingRefillTime 30 shows the pumping state, not
		// the buy state. A refill time of exactly 0 does not count as pumping.
		if (Balloon.Balloons[currentDisplayedType].RestingRefillTime > 0) {
			switchToPumping(currentDisplayedType);
		} else if (Balloon.Balloons[currentDisplayedType].Quantity == 0) {
			switchToBuyable(currentDisplayedType);
		} else if (Balloon.CurrentBalloon.type == currentDisplayedType) {
			switchToEqquiped(currentDisplayedType);
		} else {
			switchToEquipable(currentDisplayedType);
		}

		// Types not listed keep whatever sprite name the view already had; SHIELD uses the basic
		// garage sprite.
		switch (Balloon.Balloons[currentDisplayedType].type) {
		case BalloonType.SHIELD:
			balloonSprite.spriteName = "images/balloon-basic-garage";
			break;
		case BalloonType.GHOST:
			balloonSprite.spriteName = "images/balloon-ghost-garage";
			break;
		case BalloonType.ELECTRO:
			balloonSprite.spriteName = "images/balloon-electro-garage";
			break;
		case BalloonType.EXPLOSIVE:
			balloonSprite.spriteName = "images/balloon-explosive-garage";
			break;
		default:
			break;
		}

		// The same name and description also feed title and subtitle, so both label pairs stay in
		// step.
		title.text = Balloon.Balloons [currentDisplayedType].name;
		subtitle.text = Balloon.Balloons [currentDisplayedType].description;
	}

	private void switchToEqquiped(BalloonType currentDisplayedType){
		NGUITools.SetActive(equippedIcon, true);
		validationText.text = Branono.ServiceLocator.Instance.Localization.Get("Equipped").ToUpper();
	}

	private void switchToEquipable(BalloonType currentDisplayedType){
		NGUITools.SetActive(validationButton, true);
		validationText.text = Branono.ServiceLocator.Instance.Localization.Get("Equip").ToUpper();
	}
	
	private void switchToBuyable(BalloonType currentDisplayedType){
		// The explosive balloon shows the ask button instead of the priced purchase button.
		if(currentDisplayedType == BalloonType.EXPLOSIVE){
			NGUITools.SetActive(askButton, true);
			validationText.text = Branono.ServiceLocator.Instance.Localization.Get("Ask").ToUpper();
		}else {
			validationText.text = Branono.ServiceLocator.Instance.Localization.Get("Buy").ToUpper();
			NGUITools.SetActive(purchaseButton, true);
			purchaseButton.transform.FindChild("price").GetComponent<UILabel>().text = Balloon.Balloons [currentDisplayedType].Price.ToString();
		}
	}
	
	private void switchToPumping(BalloonType currentDisplayedType){
		validationText.text = Branono.ServiceLocator.Instance.Localization.Get("Skip").ToUpper();
		// Grey marks a balloon that is refilling; updateInfos resets it to white on its next call.
		balloonSprite.color = Color.grey;


		// Making timeText visible is what lets Update start refreshing the countdown each frame.
		timeText.gameObject.SetActive(true);
		NGUITools.SetActive(passButton, true);
	}
}
