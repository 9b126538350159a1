/*
 * Starts the current level. It collects garbage, copies the chosen balloon for play, closes
 * popups, loads the scene and starts the in-game music. It then counts the game and, for a
 * logged-in Facebook user, shares a balloon-use story.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
using Branono;
using Branono.Services;

public class StartLevelCommand : EventCommand
{
	
	public StartLevelCommand() { }

    [Inject]
    public IFacebookAdapter FacebookAdapter { get; set; }
	
	public override void Execute ()
	{
        try
        {
            GC.Collect();
        }
        catch (Exception)
        {
        }

		// PlayingBalloon is a clone, so in-level changes such as lost lives do not alter the saved
		// CurrentBalloon.
		Balloon.PlayingBalloon = Balloon.CurrentBalloon.clone();
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);

		UnityProjectTemplate.Main.prepareSceneToRemove();

		Application.LoadLevel(Level.currentLevel.SceneName);
        AudioEngine.Instance.PlayMusic("Sounds/Bgm/2 music ingame", true, 1f);

		Tracker.Instance.TrackStartPlay(Level.currentLevel.Id, Balloon.CurrentBalloon.Id);
		
		Pub.Instance.gameCount ++;
		
		// share OG
		if(FacebookAdapter.IsLoggedIn) {
			
			string title = Balloon.CurrentBalloon.name;
			// Replace fills the placeholders: {0} with the balloon description and {1} with its
			// name.
			string desc = ServiceLocator.Instance.Localization.Get("{0} thanks to the {1}. Try it now!").Replace("{0}", Balloon.CurrentBalloon.description).Replace("{1}", Balloon.CurrentBalloon.name);
			string imgURL = "//"+Config.Instance.AppCenterUrl+"/img/SP3_Use_Equip_Balloon" + Balloon.CurrentBalloon.Id.ToString() + ".png";
			// With explicitOG false, the share command would drop this share for a logged-out
			// user; the IsLoggedIn check above already keeps it to logged-in users.
			OGData data = new OGData(title, desc, imgURL, "use", "balloons", false, null);
			dispatcher.Dispatch(FacebookEvent.SHARE, data);
		}
	}
}
