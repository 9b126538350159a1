/*
 * Inbox popup that lists messages as instantiated rows in a scroll view and lets the player accept
 * the checked ones. setInbox builds the rows and subscribes to each row's check event. The
 * select-all button and onPressCheckButton keep the All flag and the Check mark in step with the
 * rows. Accepting removes the checked rows from friendsList, destroys them, repacks the rest with
 * _refreshFriends and dispatches the accepted messages as a List<Message>.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

public class InboxPopupView : BasePopupView
{
    #region const
    public const string PRESS_VALID_BUTTON = "InboxPopupView.pressValidButton";
    #endregion

    #region public var
    public UILabel title;
    public UIScrollView scrollview;
    public UILabel validText;
    public GameObject checkButton;
    public GameObject validButton;
    public UILabel selectAll;
    #endregion

    #region private var

    /// <summary>
    /// Backing field of All; change it only through All so the Check mark stays in sync.
    /// </summary>
    private bool all;
    List<FriendInbox> friendsList = new List<FriendInbox>();
    #endregion

    public InboxPopupView()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        title.text = Branono.ServiceLocator.Instance.Localization.Get("Inbox");
        selectAll.text = Branono.ServiceLocator.Instance.Localization.Get("Select all");
        validText.text = Branono.ServiceLocator.Instance.Localization.Get("Accept");
        UIEventListener.Get(checkButton).onClick += OnSelectAllButtonClick;
        UIEventListener.Get(validButton).onClick += OnValidButtonClick;
    }
    /// <summary>
    /// Flips All and pushes the new state to every row, so all rows end up checked or all
    /// unchecked, whatever mix they had before.
    /// </summary>
    public void OnSelectAllButtonClick(GameObject go)
    {
        All = !All;
        foreach (FriendInbox friend in friendsList)
        {
            friend.check(All);
        }
    }
    public void OnValidButtonClick(GameObject go)
    {
        List<FriendInbox> checkedRows = new List<FriendInbox>();
        // Scans backwards so RemoveAt(i) only shifts entries already visited. checkedRows
        // therefore holds the checked rows last-first: rows 0 and 2 checked give [row2, row0], and
        // the loop below adds row0's message and then row2's, which restores list order.
        for (int i = friendsList.Count - 1; i >= 0; i--)
        {
            if (friendsList[i] != null && friendsList[i].active)
            {
                checkedRows.Add(friendsList[i]);
                friendsList.RemoveAt(i);
            }
        }
        if (checkedRows.Count == 0)
        {
            return;
        }
        int index = checkedRows.Count;
        List<Message> acceptedMessages = new List<Message>();
        // Post-decrement visits checkedRows[count-1] down to checkedRows[0], collecting each message
        // before its row is destroyed.
        while (index-- > 0)
        {
            acceptedMessages.Add(checkedRows[index].Message);
            Destroy(checkedRows[index].gameObject);
        }
        // Runs after the removals so the surviving rows close the gaps.
        _refreshFriends();
        dispatcher.Dispatch(PRESS_VALID_BUTTON, acceptedMessages);
    }

    /// <summary>
    /// Rows start at y = 141 and step down by 80 (141, 61, -19, ...). After the message rows, one
    /// more element is added with setEmpty at the next slot. That element is not in friendsList, so
    /// select-all, accept and repacking all ignore it. Rows from an earlier call are not removed.
    /// </summary>
    public void setInbox(List<Message> messages)
    {
        int deltaY = 141;
        GameObject inboxElement = Resources.Load<GameObject>("Prefabs/Views/Popups/Inbox/InboxElement");
        friendsList = new List<FriendInbox>();
        GameObject newElement;
        for (int i = 0; i < messages.Count; i++)
        {
            newElement = GameObject.Instantiate(inboxElement) as GameObject;
            newElement.transform.parent = scrollview.transform;
            newElement.transform.localPosition = new Vector3(0, deltaY, 0);
            newElement.transform.localScale = Vector3.one;
            deltaY -= 80;
            newElement.SetActive(true);
            newElement.GetComponent<FriendInbox>().Message = messages[i];
            newElement.GetComponent<FriendInbox>().dispatcher.AddListener(FriendInbox.PRESS_CHECK_BUTTON, onPressCheckButton);
            friendsList.Add(newElement.GetComponent<FriendInbox>());
        }
        newElement = GameObject.Instantiate(inboxElement) as GameObject;
        newElement.transform.parent = scrollview.transform;
        newElement.transform.localPosition = new Vector3(0, deltaY, 0);
        newElement.transform.localScale = Vector3.one;
        newElement.SetActive(true);
        newElement.GetComponent<FriendInbox>().setEmpty();
        inboxElement.SetActive(false);
    }

    /// <summary>
    /// Reassigns slots from y = 141 in steps of 80, in list order, to rows that are non-null and
    /// still children of the scroll view; rows failing either test take no slot.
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
    /// Called when any row's check button fires. If a row is unchecked while All is set, All is
    /// cleared at once and the method returns. If every row is checked, All is set. With an empty
    /// list isAllCheck stays true and All becomes true.
    /// </summary>
    protected void onPressCheckButton(IEvent evt)
    {
        bool isAllCheck = true;
        foreach (FriendInbox row in friendsList)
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
    /// The setter keeps the Check child of the select-all button visible exactly when all is true.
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
