/*
 * Creates an ad banner once the next level reaches the configured start level, then reacts to
 * MoPub callbacks: on load it shows the banner and dispatches SHOW_BANNER_FINISH, on failure it
 * hides and destroys it and dispatches HIDE_BANNER_FINISH.
 */
using System.Threading;
using UnityEngine;
using Branono;
using strange.extensions.command.impl;


public class ShowBannerCommand : EventCommand, IMoPubDelegate
{
	private Timer _Timer;
	private int _RetryCount;
	
	public ShowBannerCommand() {}
	
	// Injections
	[Inject]
	public MoPubService moPub { get; set; }
	
	public override void Execute()
	{
		if(!_CanShowBanner()) {
			Debug.Log("ShowBannerCommand :: Execute -> Stop can't show");
			return;
		}

		if(ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO) {
			Debug.Log("ShowBannerCommand :: Execute -> No Connection");
		}else {
			Debug.Log("ShowBannerCommand :: Execute");
		}

		// Registering as MoPub's delegate before creating the banner routes the load callbacks to
		// this instance.
		ServiceLocator.Instance.MoPub.MoPubDelegate = this;
		
		if(!moPub.BannerCreate) {
			moPub.CreateBanner();
		}
	}
	
	public void OnInterstitialLoadedEvent() {}

	public void OnInterstitialFailedEvent() {}

	public void OnInterstitialDismissedEvent() {}
	
	public void OnAdLoadedEvent()
	{
		moPub.ShowBanner();
		dispatcher.Dispatch(MoPubEvent.SHOW_BANNER_FINISH);
	}
	
	public void OnAdFailedEvent()
	{
		moPub.HideBanner();
		moPub.DestroyBanner();
		dispatcher.Dispatch(MoPubEvent.HIDE_BANNER_FINISH);	
	}


	private bool _CanShowBanner() 
	{
		// A next level Id of 0 blocks the banner, as does any Id below startBannerANlevel.
		if(Level.getNextLevel().Id == 0 || Level.getNextLevel().Id < Pub.Instance.startBannerANlevel) {
			return false;
		}
		
		return true;
	}
}
