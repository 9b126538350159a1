/*
 * Popup asking the player to send help to friends. setFriends binds each friend to a prebuilt
 * child named HelpElement1, HelpElement2 and so on, and shows that child. The send button then
 * collects the rows whose active flag is set and dispatches their friend ids as a string array.
 */
using UnityEngine;
using System.Collections.Generic;


public class HelpPopupView : BasePopupView
{
		#region const
		public const string PRESS_SEND_BUTTON = "HelpPopupView.pressSendButton";

		#endregion

		#region public var
		public UILabel title;
		public UILabel desc;
		public UILabel sendText;
		public GameObject sendButton;
		#endregion

		#region private var
		/// <summary>
		/// Rows from the last setFriends call. The list is empty until then, so a send click before
		/// it dispatches nothing.
		/// </summary>
		List<FriendHelp> friendsList = new List<FriendHelp> ();
		#endregion

		public HelpPopupView ()
		{
				
		}

		protected override void Awake ()
		{
				base.Awake ();
				title.text = Branono.ServiceLocator.Instance.Localization.Get ("Oh no!");
				desc.text = Branono.ServiceLocator.Instance.Localization.Get ("Your friends are stuck in the game. Would you like to send them some Facebook Balloons?");
				sendText.text = Branono.ServiceLocator.Instance.Localization.Get ("Send");
				UIEventListener.Get (sendButton).onClick += OnSendButtonClick;
		}
		public void OnSendButtonClick (GameObject go)
		{
				List<FriendHelp> checkedFriends = new List<FriendHelp> ();
				for (int i = 0; i < friendsList.Count; i++) {
						if (friendsList [i].active) {
								checkedFriends.Add (friendsList [i]);
						}
				}
				// With no row checked, nothing is dispatched.
				if (checkedFriends.Count == 0) {
						return;
				}
				string[] idlist = new string[checkedFriends.Count];
				for (int i = 0; i < checkedFriends.Count; i++) {
						idlist [i] = checkedFriends [i].Friend.id;
				}
				dispatcher.Dispatch (PRESS_SEND_BUTTON, idlist);
		}

		/// <summary>
		/// Needs one HelpElementN child for each friend: if one is missing, FindChild returns null
		/// and reading gameObject throws. Rows from an earlier call stay active; only the list is
		/// replaced.
		/// </summary>
		public void setFriends (List<Friend> friends)
		{
				friendsList = new List<FriendHelp> ();
				for (int i = 0; i < friends.Count; i++) {
                        GameObject newElement = transform.FindChild("HelpElement" + (i + 1)).gameObject;
                        newElement.GetComponent<FriendHelp>().Friend = friends[i];
						friendsList.Add (newElement.GetComponent<FriendHelp> ());
                        newElement.SetActive(true);
                        

				}
		}

}
