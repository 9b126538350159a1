/*
 * Like prompt popup. Awake wires the like and check buttons, which each dispatch one event with no
 * payload, and fills in the texts.
 */
using UnityEngine;


public class LikePopupView : BasePopupView
{
	#region const
	public const string PRESS_LIKE_BUTTON = "LikePopupView.pressLikeButton";
	public const string PRESS_CHECK_BUTTON = "LikePopupView.pressCheckButton";
	#endregion
	
	#region public var
	public UILabel title;
	public UILabel description;
	public UILabel likeButtonText;
	#endregion

	public LikePopupView ()
	{
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		
		GameObject likeButton = transform.FindChild ("likeButton").gameObject;
		UIEventListener.Get (likeButton).onClick += LikeButtonClick;
		
		GameObject checkButton = transform.FindChild ("checkButton").gameObject;
		UIEventListener.Get (checkButton).onClick += CheckButtonClick;
		
		// The game name is localized separately and then put into the {0} slot of the localized
		// title template.
		title.text = Branono.ServiceLocator.Instance.Localization.Get ("Did you enjoy {0}?").Replace ("{0}", Branono.ServiceLocator.Instance.Localization.Get ("Stupid Pigeon 3"));
		description.text = Branono.ServiceLocator.Instance.Localization.Get ("Like the Pigeon Facebook page and he will remove his pants");
		
		// Literal label, not passed through Localization like the other texts.
		likeButtonText.text = "Like";
	}
	
	public void LikeButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_LIKE_BUTTON);
	}
	
	public void CheckButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_CHECK_BUTTON);
	}
	
}
