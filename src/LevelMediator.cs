/*
 * Ties the level scene to the banner flow. On register it resets music pitch, listens for the
 * banner show and hide replies, then asks for the banner. On remove it asks to hide the banner and
 * drops the listeners.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LevelMediator : MediatorScene
{
	[Inject]
	public LevelView view {get;set;}

	public LevelMediator ()
	{
	}
	
	public override void OnRegister ()
	{
		Debug.Log("LevelMediator :: OnRegister");
		
		base.OnRegister();
		if (AudioEngine.Instance.music != null)
		{
			AudioEngine.Instance.music.pitch = 1f;
		}
		
		
		// Listeners are added before SHOW_BANNER is dispatched, so a reply raised during that
		// dispatch is not missed.
		dispatcher.AddListener(MoPubEvent.SHOW_BANNER_FINISH, OnShowBannerFinish);
		
		dispatcher.AddListener(MoPubEvent.HIDE_BANNER_FINISH, OnHideBannerFinish);
		
		dispatcher.Dispatch(MoPubEvent.SHOW_BANNER);
	}
	
	public override void OnRemove() {
		Debug.Log("LevelMediator :: OnRemove");
		
		if (AudioEngine.Instance.music != null)
		{
			AudioEngine.Instance.music.pitch = 1f;
		}
		dispatcher.Dispatch(MoPubEvent.HIDE_BANNER);
		
		dispatcher.RemoveListener(MoPubEvent.SHOW_BANNER_FINISH, OnShowBannerFinish);
		
		dispatcher.RemoveListener(MoPubEvent.HIDE_BANNER_FINISH, OnHideBannerFinish);
		
		
		base.OnRemove();
	}
	
	protected void OnShowBannerFinish (IEvent evt) {
		view.OnShowBannerFinish();
	}
	
	protected void OnHideBannerFinish (IEvent evt) {
		view.OnHideBannerFinish();
	}
}
