/*
 * Rating prompt popup. Awake wires the note and check buttons by child name and fills in the
 * localized texts; each button click only dispatches its event, with no payload.
 */
using UnityEngine;


public class NotationPopupView : BasePopupView
{
	#region const
	public const string PRESS_NOTE_BUTTON = "NotationPopupView.pressNoteButton";
	public const string PRESS_CHECK_BUTTON = "NotationPopupView.pressCheckButton";
	#endregion
	
	#region public var
	public UILabel title;
	public UILabel description;
	public UILabel later;
	public UILabel noteButonText;
	#endregion

	public NotationPopupView ()
	{
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		
		// Both buttons are found by child name, so if noteButton or checkButton is missing,
		// FindChild returns null and Awake throws.
		GameObject noteButton = transform.FindChild ("noteButton").gameObject;
		UIEventListener.Get (noteButton).onClick += NoteButtonClick;
		
		GameObject checkButton = transform.FindChild ("checkButton").gameObject;
		UIEventListener.Get (checkButton).onClick += CheckButtonClick;
		
		// The game name is translated on its own and substituted for {0} in the translated title
		// template.
		title.text = Branono.ServiceLocator.Instance.Localization.Get ("Did you enjoy {0}?").Replace ("{0}", Branono.ServiceLocator.Instance.Localization.Get ("Stupid Pigeon 3"));
		description.text = Branono.ServiceLocator.Instance.Localization.Get ("Support the team and rate it with 5 stars!");
		
		noteButonText.text = Branono.ServiceLocator.Instance.Localization.Get ("Rate it now");
		later.text = Branono.ServiceLocator.Instance.Localization.Get ("Remind me later.");
	}
	
	public void NoteButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_NOTE_BUTTON);
	}
	
	public void CheckButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_CHECK_BUTTON);
	}
	
}
