/*
 * Level start popup that shows the current level's number, score and best time, a friends panel,
 * and one balloon type with the action that fits its state. Awake reads Level.currentLevel, so it
 * must be set before the popup wakes, and it hides all four action buttons until updateInfos picks
 * a state. Each button only dispatches an event. The displayed balloon changes only when
 * updateInfos is called, and Update keeps the refill countdown live.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPopupView : BasePopupView
{
	#region const
	public const string PRESS_PLAY_BUTTON = "LevelPopupView.pressPlayButton";
	public const string PRESS_SKIP_BUTTON = "LevelPopupView.pressSkipButton";
	public const string PRESS_BUY_BUTTON = "LevelPopupView.pressBuyButton";
    public const string PRESS_ASK_BUTTON = "LevelPopupView.pressAskButton";
	public const string PRESS_INVITE_BUTTON = "LevelPopupView.pressInviteButton";
	public const string PRESS_CONNECT_BUTTON = "LevelPopupView.pressConnectButton";
	public const string PRESS_NEXT_BALLOON_BUTTON = "LevelPopupView.pressNextBalloonButton";
	public const string PRESS_PREVIOUS_BALLOON_BUTTON = "LevelPopupView.pressPreviousBalloonButton";
	#endregion
	
	#region public var
	public UISprite balloonSprite;
	public UILabel chooseTxt;
	public UILabel playTxt;
	public UILabel timeTxt;
	public UILabel skipPriceTxt;
	public UILabel buyPriceTxt;
	public UILabel askTxt;
	public UILabel connectTxt;
    public GameObject skipButton;
    public GameObject playButton;
    public GameObject buyButton;
    public GameObject askButton;
	#endregion
	/// <summary>
	/// Balloon type last passed to updateInfos; Update reads it every frame.
	/// </summary>
	private BalloonType currentDisplayedType;

	public LevelPopupView () {}

	protected override void Awake ()
    {
		base.Awake ();
		
		UIEventListener.Get (playButton).onClick += PlayButtonClick;
		UIEventListener.Get (skipButton).onClick += SkipButtonClick;
		UIEventListener.Get (buyButton).onClick += BuyButtonClick;
        UIEventListener.Get(askButton).onClick += AskButtonClick;

		GameObject nextBalloonButton = transform.FindChild ("nextBalloonButton").gameObject;
		UIEventListener.Get (nextBalloonButton).onClick += OnNextBalloonButtonClick;
		GameObject previousBalloonButton = transform.FindChild ("previousBalloonButton").gameObject;
		UIEventListener.Get (previousBalloonButton).onClick += OnPreviousBalloonButtonClick;

        UILabel title = transform.FindChild("headerBand/titleText").gameObject.GetComponent<UILabel> ();
		// Level ids count from 0, so Id 0 is shown as LEVEL 1.
		title.text = Branono.ServiceLocator.Instance.Localization.Get ("Level").ToUpper() + " " + (Level.currentLevel.Id+1);

		UILabel score = transform.FindChild ("headerBand/scoreText").gameObject.GetComponent<UILabel> ();
		// A negative score is shown as 1000.
		score.text = Level.currentLevel.Score<0 ? "1000" : Level.currentLevel.Score.ToString();

		UILabel time = transform.FindChild ("headerBand/timeText").gameObject.GetComponent<UILabel> ();
		// The translated template keeps a {0} marker, which receives the best time formatted by
		// TimeUtils.
		time.text = Branono.ServiceLocator.Instance.Localization.Get ("Best Time {0}").Replace ("{0}", TimeUtils.GetStringFromSecond (Level.currentLevel.Time));

		
		playTxt.text = Branono.ServiceLocator.Instance.Localization.Get ("Play");
		chooseTxt.text = Branono.ServiceLocator.Instance.Localization.Get ("Choose your balloon");
		askTxt.text = Branono.ServiceLocator.Instance.Localization.Get ("Ask").ToUpper();
		
		// Overwrites any inspector reference with the child named balloonSprite.
		balloonSprite = transform.FindChild ("balloonSprite").gameObject.GetComponent<UISprite> ();
		
		GameObject connectButton = transform.FindChild ("notConnected/connectButton").gameObject;
		UIEventListener.Get (connectButton).onClick += OnConnectButtonClick;
		
		connectButton.transform.FindChild ("connectText").GetComponent<UILabel>().text = Branono.ServiceLocator.Instance.Localization.Get("Connect");
		
		connectTxt.text = Branono.ServiceLocator.Instance.Localization.Get ("Connect to Facebook to see your friends' score!");

        // All actions start hidden, so nothing is clickable before updateInfos runs.
        skipButton.SetActive(false);
        playButton.SetActive(false);
        buyButton.SetActive(false);
        askButton.SetActive(false);

    }
	
	/// <summary>
	/// Acts only while the countdown label is visible, which happens only in the pumping state.
	/// Once the refill time drops below 0, the state is chosen again through updateInfos. Otherwise
	/// the countdown and skip price are rewritten every frame.
	/// </summary>
	public void Update()
	{
		if (timeTxt.gameObject.activeSelf) {
			if(Balloon.Balloons [currentDisplayedType].RestingRefillTime < 0) {
				updateInfos (currentDisplayedType);
			}else{
				timeTxt.text = Branono.DateUtils.UnixTimeStampToString (Balloon.Balloons [currentDisplayedType].RestingRefillTime);
				skipPriceTxt.text = Balloon.Balloons [currentDisplayedType].PricePassPumping.ToString();
			}
		}
	}

	public void PlayButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_PLAY_BUTTON);
	}
	
	public void SkipButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_SKIP_BUTTON);
	}

	public void BuyButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_BUY_BUTTON);
	}

    public void AskButtonClick(GameObject go)
    {
        dispatcher.Dispatch(PRESS_ASK_BUTTON);
    }

    public void OnConnectButtonClick(GameObject go)
	{
        Tracker.Instance.TrackSocialConnection(Tracker.SocialConnectionType.CONNECT_FROM_POPUP, string.Empty);
		dispatcher.Dispatch (PRESS_CONNECT_BUTTON);
	}

    

	public void CloseButtonClick (GameObject go)
	{
		dispatcher.Dispatch (PRESS_CLOSE_BUTTON);
	}

	public void OnNextBalloonButtonClick (GameObject go)
	{
		dispatcher.Dispatch (PRESS_NEXT_BALLOON_BUTTON);
	}
	/// <summary>
	/// Sends the FriendLevel found on the clicked button's parent, so each friend's button must be
	/// a direct child of its FriendLevel object.
	/// </summary>
	public void OnInviteButtonClick (GameObject go)
	{
        dispatcher.Dispatch(PRESS_INVITE_BUTTON, go.transform.parent.gameObject.GetComponent<FriendLevel>());
	}

	public void OnPreviousBalloonButtonClick (GameObject go)
	{
		dispatcher.Dispatch (PRESS_PREVIOUS_BALLOON_BUTTON);
	}

	/// <summary>
	/// Shows exactly one of the notConnected and connected groups.
	/// </summary>
	public void connect (bool connected)
	{
        transform.FindChild("notConnected").gameObject.SetActive(!connected);
        transform.FindChild("connected").gameObject.SetActive(connected);
	}


    /// <summary>
    /// Only the first three friends are shown, in the children friend1 to friend3; extra friends
    /// are skipped. Each call adds another click handler to those buttons, so calling it twice
    /// makes one click dispatch PRESS_INVITE_BUTTON twice. Slots without a friend keep their
    /// previous visibility.
    /// </summary>
    public void setFriends(List<Friend> friends)
    {
        for (int i = 0; i < friends.Count; i++)
        {
            if (i < 3)
            {
                GameObject friend = transform.FindChild("connected/friend" + (i + 1).ToString()).gameObject;
                friend.SetActive(true);
                friend.GetComponent<FriendLevel>().Friend = friends[i];
                UIEventListener.Get(friend.GetComponent<FriendLevel>().button).onClick += OnInviteButtonClick;
            }
        }
	}


	public void updateInfos(BalloonType bType)
	{
		currentDisplayedType = bType;
		// Types not listed keep whatever sprite was shown before.
		switch(Balloon.Balloons[currentDisplayedType].type){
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
		}
		
		// The order decides the state. No quantity means buy or ask, even while refilling; next, a
		// positive refill time means pumping; otherwise the balloon is playable. Example: quantity
		// 2 with refill time 30 gives the pumping state, and quantity 0 with the same time gives
		// the buy state.
		if (Balloon.Balloons [currentDisplayedType].Quantity == 0) {
			switchToNeedBuy(currentDisplayedType);
		}else if (Balloon.Balloons [currentDisplayedType].RestingRefillTime > 0) {
			switchToPumpin(currentDisplayedType);
		}else{
			switchToAvailable(currentDisplayedType);
		}
	}

    /// <summary>
    /// The parameter hides the field of the same name; updateInfos passes the same value. Every
    /// action is hidden first, then exactly one is shown.
    /// </summary>
    private void switchToNeedBuy(BalloonType currentDisplayedType)
    {
        balloonSprite.color = Color.grey;
        timeTxt.gameObject.SetActive(false);

        skipButton.SetActive(false);
        playButton.SetActive(false);
        buyButton.SetActive(false);
        askButton.SetActive(false);

        // Explosive balloons get the ask button instead of a buy button with a price.
        if (currentDisplayedType == BalloonType.EXPLOSIVE)
        {
            askButton.SetActive(true);
        }
        else
        {
            buyPriceTxt.text = Balloon.Balloons[currentDisplayedType].Price.ToString();
            buyButton.SetActive(true);
        }
    }

    /// <summary>
    /// The balloon is greyed with the countdown shown, and skip is the only action.
    /// </summary>
    private void switchToPumpin(BalloonType currentDisplayedType)
    {
        balloonSprite.color = Color.grey;
        timeTxt.gameObject.SetActive(true);

        skipButton.SetActive(true);
        playButton.SetActive(false);
        buyButton.SetActive(false);
        askButton.SetActive(false);
    }

    private void switchToAvailable(BalloonType currentDisplayedType)
    {
        balloonSprite.color = Color.white;
        timeTxt.gameObject.SetActive(false);

        skipButton.SetActive(false);
        playButton.SetActive(true);
        buyButton.SetActive(false);
        askButton.SetActive(false);
    }

	/// <summary>
	/// Hides both balloon arrows; nothing in this view shows them again.
	/// </summary>
	public void hideArrows()
	{
		GameObject nextBalloonButton = transform.FindChild ("nextBalloonButton").gameObject;
		GameObject previousBalloonButton = transform.FindChild ("previousBalloonButton").gameObject;
		nextBalloonButton.SetActive (false);
		previousBalloonButton.SetActive (false);
	}


}
