/*
 * Settings popup with sound, music, cloud-connection, Facebook and Twitter buttons. Init, not
 * Awake, wires the buttons, loads their on/off states from Params.instance and localizes the
 * labels, so it must be called before the popup is used. Each click only dispatches its event; the
 * displayed state changes only when onSoundMute, onMusicMute, onConnect or onDeconnect is called
 * afterwards.
 */
using System;
using UnityEngine;
using Branono;

public class SettingsPopupView : BasePopupView
{
	public const String PRESS_CLOSE_BUTTON = "SettingsPopupView.pressCloseButton";
	public const String PRESS_RESTART_BUTTON = "SettingsPopupView.pressRestartButton";
	public const String PRESS_QUIT_BUTTON = "SettingsPopupView.pressQuitButton";
	public const String PRESS_SOUND_BUTTON = "SettingsPopupView.pressSoundButton";	
	public const String PRESS_MUSIC_BUTTON = "SettingsPopupView.pressMusicButton";	
	public const String PRESS_CONNECTION_BUTTON = "SettingsPopupView.pressConnectionButton";
	public const String PRESS_FACEBOOK_BUTTON = "SettingsPopupView.pressFacebookButton";
	public const String PRESS_TWITTER_BUTTON = "SettingsPopupView.pressTwitterButton";
	
	public UILabel title;
	public UILabel soundTxt;
	public UILabel musicTxt;	
	public UILabel connectTxt;
	public UILabel fbTxt;
	public UILabel twitterTxt;
	public UILabel visitTwitterTxt;
	public UILabel visitFbTxt;
	
	/// <summary>
	/// Set only by Init, so ConnectButton returns null before Init runs.
	/// </summary>
	private GameObject connectButton;
	
#region GETTER & SETTER
	public GameObject ConnectButton {
		get {
		return connectButton;
			}
	}
#endregion
	
	public void Init()
	{
		// Children are found by path relative to this popup; if a container or button is renamed,
		// FindChild finds nothing and the .gameObject access throws.
		GameObject soundButton = transform.FindChild("soundContainer/soundButton").gameObject;
		UIEventListener.Get(soundButton).onClick	+= SoundButtonClick;
		
		GameObject musicButton = transform.FindChild("musicContainer/musicButton").gameObject;
		UIEventListener.Get(musicButton).onClick	+= MusicButtonClick;
		
		connectButton = transform.FindChild("connectContainer/connectButton").gameObject;
		UIEventListener.Get(connectButton).onClick	+= ConnectionButtonClick;
		
		GameObject facebookbutton = transform.FindChild("facebookContainer/facebookButton").gameObject;
		UIEventListener.Get(facebookbutton).onClick	+= FacebookButtonClick;
		
		GameObject twitterbutton = transform.FindChild("twitterContainer/twitterButton").gameObject;
		UIEventListener.Get(twitterbutton).onClick	+= TwitterButtonClick;
		
		// The buttons start out matching the stored settings rather than their own default state.
		musicButton.GetComponent<OnOffButton>().currentState = Params.instance.musicVolume;
		soundButton.GetComponent<OnOffButton>().currentState = Params.instance.effectVolume;
		
		title.text = Branono.ServiceLocator.Instance.Localization.Get("Settings");
		fbTxt.text = Branono.ServiceLocator.Instance.Localization.Get("Facebook FanPage");
		musicTxt.text = Branono.ServiceLocator.Instance.Localization.Get("Music");
		soundTxt.text = Branono.ServiceLocator.Instance.Localization.Get("Sound effects");
		twitterTxt.text = Branono.ServiceLocator.Instance.Localization.Get("Follow us on Twitter");
		visitFbTxt.text = Branono.ServiceLocator.Instance.Localization.Get("Visit");
		visitTwitterTxt.text = Branono.ServiceLocator.Instance.Localization.Get("Visit");
	}
	
	public void SoundButtonClick(GameObject go)
	{
		OnOffButton btn = go.GetComponent<OnOffButton>();
		// The click does not change the button itself; its displayed state is refreshed from
		// Params.instance when onSoundMute is called.
		dispatcher.Dispatch(PRESS_SOUND_BUTTON);
	}
	
	public void MusicButtonClick(GameObject go)
	{
		OnOffButton btn = go.GetComponent<OnOffButton>();
		dispatcher.Dispatch(PRESS_MUSIC_BUTTON);
	}
	
	public void ConnectionButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CONNECTION_BUTTON);
	}
	
	public void FacebookButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_FACEBOOK_BUTTON);
	}
	
	public void TwitterButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_TWITTER_BUTTON);
	}
	
	public void CloseButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CLOSE_BUTTON);
	}	
	
	public void onSoundMute()
	{
		GameObject soundButton = transform.FindChild("soundContainer/soundButton").gameObject;
		// Re-reads the stored setting, so the button shows whatever Params.instance now holds
		// instead of simply flipping.
		soundButton.GetComponent<OnOffButton>().currentState = Params.instance.effectVolume;
	}
	
	public void onMusicMute()
	{
		GameObject musicButton = transform.FindChild("musicContainer/musicButton").gameObject;
		musicButton.GetComponent<OnOffButton>().currentState = Params.instance.musicVolume;
	}
	
	public void onConnect(string fbid) 
	{
		// Looks the button up again instead of using the field, so this also works if Init has not
		// run.
		GameObject connectButton = transform.FindChild("connectContainer/connectButton").gameObject;
		connectButton.GetComponent<OnOffButton>().currentState = true;
		// The Facebook id replaces the {0} placeholder; for id 12345 the label reads the localized
		// "ID: 12345".
		connectTxt.text = Branono.ServiceLocator.Instance.Localization.Get("ID: {0}").Replace("{0}", fbid);
	}
	
	public void onDeconnect()
	{
		GameObject connectButton = transform.FindChild("connectContainer/connectButton").gameObject;
		connectButton.GetComponent<OnOffButton>().currentState = false;
		// Switching the button off restores the generic cloud-connection label.
		connectTxt.text = Branono.ServiceLocator.Instance.Localization.Get("Cloud Connection");
	}
}
