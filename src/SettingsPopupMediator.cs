/*
 * Runs the settings popup: it fills the view with the current login state, turns presses into
 * sound and music toggles, login or logout requests and links to localized social pages, and
 * mirrors bus events back into the view. The sound and music toggles flip a flag in Params, apply
 * it to AudioEngine and save, then raise an event that this same mediator listens for to refresh
 * the view. OnRemove drops every listener and resets Time.timeScale to 1.
 */
using UnityEngine;
using Branono;
using Branono.Services;


using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class SettingsPopupMediator : EventMediator 
{
	[Inject]
	public SettingsPopupView view {get;set;}
	
	[Inject]
	public IFacebookAdapter FacebookAdapter {get;set;}
	
	public SettingsPopupMediator() 
	{}

	public override void OnRegister()
	{
		
		// Init runs before the login state is pushed, so onConnect or onDeconnect act on an
		// initialised view.
		view.Init();
		if (FacebookAdapter.IsLoggedIn) {
			view.onConnect(FacebookAdapter.UserId);
		} else {
			view.onDeconnect();
		}
		
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.AddListener(SettingsPopupView.PRESS_SOUND_BUTTON, OnSoundButtonClick);
		view.dispatcher.AddListener(SettingsPopupView.PRESS_MUSIC_BUTTON, OnMusicButtonClick);
		
		view.dispatcher.AddListener(SettingsPopupView.PRESS_CONNECTION_BUTTON, OnConnectionButtonClick);
		
		view.dispatcher.AddListener(SettingsPopupView.PRESS_FACEBOOK_BUTTON, OnFacebookButtonClick);
		view.dispatcher.AddListener(SettingsPopupView.PRESS_TWITTER_BUTTON, OnTwitterButtonClick);
		
		// These come from the shared dispatcher, so a mute change or a login or logout raised
		// elsewhere also updates this popup.
		dispatcher.AddListener(SoundsEvent.MUTE_SOUND, onSoundMute);
		dispatcher.AddListener(SoundsEvent.MUTE_MUSIC, onMusicMute);
		dispatcher.AddListener(FacebookEvent.LOGGED, onConnect);
		dispatcher.AddListener(FacebookEvent.LOGOFF, onDeconnect);
		
	}
	
	protected void OnCloseButtonClick (IEvent evt) {
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	protected void onSoundMute (IEvent evt) {
		view.onSoundMute();	
	}
	
	protected void onMusicMute (IEvent evt) {
		view.onMusicMute();
	}
	
	protected void onConnect (IEvent evt) {
		view.onConnect(FacebookAdapter.UserId);
	}
	
	protected void onDeconnect(IEvent evt) {
		view.onDeconnect();
	}
	
	protected void OnSoundButtonClick (IEvent evt) {
		// The flag means sound is on, so MuteSound takes its inverse. For example, effectVolume
		// true toggles to false, which sets MuteSound to true.
		Params.instance.effectVolume = !Params.instance.effectVolume;
		AudioEngine.Instance.MuteSound = !Params.instance.effectVolume;
		Params.instance.Save();
		dispatcher.Dispatch(SoundsEvent.MUTE_SOUND);
	}
	
	protected void OnMusicButtonClick (IEvent evt) {
		Params.instance.musicVolume = !Params.instance.musicVolume;
		// Same inversion as for sound, applied to the music source's mute flag.
		AudioEngine.Instance.music.mute = !Params.instance.musicVolume;
		Params.instance.Save();
		dispatcher.Dispatch(SoundsEvent.MUTE_MUSIC);
	}
	
	protected void OnConnectionButtonClick (IEvent evt) {
		// The button toggles: when logged in it asks for logout, otherwise for login. The view
		// updates later through LOGGED or LOGOFF.
		if (FacebookAdapter.IsLoggedIn) {
			dispatcher.Dispatch(FacebookEvent.LOGOUT);
		} else {
			dispatcher.Dispatch(FacebookEvent.LOGIN);
		}
	}
	
	protected void OnFacebookButtonClick (IEvent evt) {
		string subdomain = "m";
		// Chooses the Facebook page by language file: fr_FR and es_ES each get their own page, and
		// any other language gets the default.
		if (ServiceLocator.Instance.Localization.LanguageFilename == "fr_FR") {
			Application.OpenURL("http://" + subdomain + ".facebook.com/examplegamefr");
		} else if (ServiceLocator.Instance.Localization.LanguageFilename == "es_ES") {
			Application.OpenURL("http://" + subdomain + ".facebook.com/examplegamees");
		} else {
			Application.OpenURL("http://" + subdomain + ".facebook.com/examplegame");
		}
	}
	
	protected void OnTwitterButtonClick (IEvent evt) {
		
		// Same language choice as the Facebook button, for the Twitter page.
		if (ServiceLocator.Instance.Localization.LanguageFilename == "fr_FR") {
			Application.OpenURL("http://twitter.com/examplegamefr");
		} else if (ServiceLocator.Instance.Localization.LanguageFilename == "es_ES") {
			Application.OpenURL("http://twitter.com/examplegamees");
		} else {
			Application.OpenURL("http://twitter.com/examplegame");
		}
	}
	
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		view.dispatcher.RemoveListener(SettingsPopupView.PRESS_SOUND_BUTTON, OnSoundButtonClick);
		view.dispatcher.RemoveListener(SettingsPopupView.PRESS_MUSIC_BUTTON, OnMusicButtonClick);
		view.dispatcher.RemoveListener(SettingsPopupView.PRESS_CONNECTION_BUTTON, OnConnectionButtonClick);
		view.dispatcher.RemoveListener(SettingsPopupView.PRESS_FACEBOOK_BUTTON, OnFacebookButtonClick);
		view.dispatcher.RemoveListener(SettingsPopupView.PRESS_TWITTER_BUTTON, OnTwitterButtonClick);
		
		dispatcher.RemoveListener(SoundsEvent.MUTE_SOUND, onSoundMute);
		dispatcher.RemoveListener(SoundsEvent.MUTE_MUSIC, onMusicMute);
		dispatcher.RemoveListener(FacebookEvent.LOGGED, onConnect);
		dispatcher.RemoveListener(FacebookEvent.LOGOFF, onDeconnect);
		
		
		Time.timeScale = 1;
	}
}
