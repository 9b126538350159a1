/*
 * Hides and destroys the ad banner, then dispatches MoPubEvent.HIDE_BANNER_FINISH; when
 * BannerCreate is false nothing happens and no finish event is sent.
 */
using UnityEngine;
using Branono;
using strange.extensions.command.impl;


public class HideBannerCommand : EventCommand
{
	public HideBannerCommand() {}
	
	// Injections
	[Inject]
	public MoPubService moPub { get; set; }
	
	public override void Execute() {
		Debug.Log("HideBannerCommand :: Execute");
		
		if(moPub.BannerCreate) {
			moPub.HideBanner();
			moPub.DestroyBanner();
			
			dispatcher.Dispatch(MoPubEvent.HIDE_BANNER_FINISH);	
		}
	}
}
