/*
 * Popup that lists friends as instantiated rows for inviting. setFriends builds the rows and
 * subscribes to each row's check event. The select-all button and onPressCheckButton keep All and
 * its Check mark in step. The invite button removes and destroys the checked rows, repacks the
 * rest and dispatches the chosen friend ids as a string array. setFriends must run before any
 * click handler, since friendsList stays null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

public class InvitationPopup : BasePopupView
{
    #region const

    public const string PRESS_INVITE_BUTTON = "InvitationPopup.pressInviteButton";

    /// <summary>
    /// Two type names; TYPE_INVITE is also the localization key for the invite button label.
    /// </summary>
    public const string TYPE_INVITE = "Invite";
    public const string TYPE_ASK = "AskBalloon";

    #endregion

    #region public var
    public UILabel title;
    public UIScrollView scrollview;
    public UILabel inviteText;
    public GameObject checkButton;
    public GameObject inviteButton;
    public UILabel selectAll;
    #endregion

    /// <summary>
    /// Static, so one value is shared by every instance and kept across popups; it starts as
    /// TYPE_INVITE.
    /// </summary>
    public static string TYPE = TYPE_INVITE;

    #region private var

    private bool all;
    /// <summary>
    /// Null until setFriends, so a select-all or invite click before it throws.
    /// </summary>
    List<FriendInvit> friendsList;
    #endregion

    public InvitationPopup()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        title.text = Branono.ServiceLocator.Instance.Localization.Get("Invite your friends");
        selectAll.text = Branono.ServiceLocator.Instance.Localization.Get("Select all");
        inviteText.text = Branono.ServiceLocator.Instance.Localization.Get(TYPE_INVITE);
        UIEventListener.Get(checkButton).onClick += OnSelectAllButtonClick;
        UIEventListener.Get(inviteButton).onClick += OnInviteButtonClick;
    }
    public void OnSelectAllButtonClick(GameObject go)
    {
        All = !All;
        foreach (FriendInvit friend in friendsList)
        {
            friend.check(All);
        }
    }
    public void OnInviteButtonClick(GameObject go)
    {
        List<FriendInvit> checkedRows = new List<FriendInvit>();
        // Scans backwards so RemoveAt(i) does not shift rows not yet visited. Every entry must be
        // non-null, since active is read without a check.
        for (int i = friendsList.Count - 1; i >= 0; i--)
        {
            if (friendsList[i].active)
            {
                checkedRows.Add(friendsList[i]);
                friendsList.RemoveAt(i);
            }
        }
        if (checkedRows.Count == 0)
        {
            return;
        }
        // Example: friends 0, 1 and 2 with 0 and 2 checked give checkedRows [row2, row0] and
        // idlist [id2, id0]. Each row's object is destroyed right after its id is copied.
        int index = checkedRows.Count;
        string[] idlist = new string[index];
        // idlist keeps the same order as checkedRows, which is the reverse of the on-screen order.
        while (index-- > 0)
        {
            idlist[index] = checkedRows[index].Friend.id;
            Destroy(checkedRows[index].gameObject);
        }
        _refreshFriends();

        dispatcher.Dispatch(PRESS_INVITE_BUTTON, idlist);
    }

    public void setFriends(List<Friend> friends)
    {
        // Layout starts at y = 141 and steps down 80 per friend. A trailing element set with
        // setEmpty takes the next slot but stays out of friendsList, so the select-all and invite
        // logic never touch it.
        int deltaY = 141;
        GameObject inviteElement = Resources.Load<GameObject>("Prefabs/Views/Popups/Inbox/InvitElement");
        friendsList = new List<FriendInvit>();
        GameObject newElement;
        for (int i = 0; i < friends.Count; i++)
        {
            newElement = GameObject.Instantiate(inviteElement) as GameObject;
            newElement.transform.parent = scrollview.transform;
            newElement.transform.localPosition = new Vector3(0, deltaY, 0);
            newElement.transform.localScale = Vector3.one;
            deltaY -= 80;
            newElement.SetActive(true);
            newElement.GetComponent<FriendInvit>().Friend = friends[i];
            newElement.GetComponent<FriendInvit>().dispatcher.AddListener(FriendInvit.PRESS_CHECK_BUTTON, onPressCheckButton);
            friendsList.Add(newElement.GetComponent<FriendInvit>());
        }
        newElement = GameObject.Instantiate(inviteElement) as GameObject;
        newElement.transform.parent = scrollview.transform;
        newElement.transform.localPosition = new Vector3(0, deltaY, 0);
        newElement.transform.localScale = Vector3.one;
        newElement.SetActive(true);
        newElement.GetComponent<FriendInvit>().setEmpty();
        inviteElement.SetActive(false);
    }

    /// <summary>
    /// Repacks surviving rows from y = 141 in steps of 80, skipping null rows and rows no longer
    /// under the scroll view.
    /// </summary>
    private void _refreshFriends()
    {
        if (friendsList == null || friendsList.Count == 0)
        {
            return;
        }
        int deltaY = 141;
        for (int i = 0; i < friendsList.Count; i++)
        {
            if (friendsList[i] != null && friendsList[i].transform.parent == scrollview.transform)
            {
                friendsList[i].transform.localPosition = new Vector3(0, deltaY, 0);
                deltaY -= 80;
            }
        }
    }

    /// <summary>
    /// Any unchecked row clears a set All and returns at once. Otherwise All is set only when every
    /// row is checked, which includes an empty list.
    /// </summary>
    protected void onPressCheckButton(IEvent evt)
    {
        bool isAllCheck = true;
        foreach (FriendInvit row in friendsList)
        {
            if (!row.active && All)
            {
                All = false;
                return;
            }
            else if (!row.active)
            {
                isAllCheck = false;
            }
        }
        if (isAllCheck)
        {
            All = true;
        }
    }

    /// <summary>
    /// Setting All also shows or hides the Check child of the select-all button.
    /// </summary>
    public bool All
    {
        get
        {
            return all;
        }
        set
        {
            all = value;
            checkButton.transform.FindChild("Check").gameObject.SetActive(all);
        }
    }
}
