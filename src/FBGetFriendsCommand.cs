/*
 * Builds a shuffled list of friends for the FriendRequest carried by the event and dispatches it
 * as SEND_FRIENDS. When not logged in, it first dispatches LOGIN and resumes only if LOGGED comes
 * back. Player and invitable friends are fetched from the Graph API and kept in static lists on
 * Friend after a successful fetch, so later requests reuse them without a network call. An ALL
 * request chains the player fetch into the invitable fetch before sending. The loading indicator
 * is shown before fetching and hidden again on every path that showed it.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Facebook;
using Branono;
using Branono.Services;
using SimpleJSON;
using UnityEngine;

public class FBGetFriendsCommand : EventCommand
{
    #region inject facebook

    [Inject]
    public IFacebookAdapter facebook { get; set; }

    #endregion inject facebook

    private FriendRequest _friendRequest;
    /// <summary>
    /// Keys live as long as this command instance, so a friend sorted again by the same instance
    /// keeps its earlier key.
    /// </summary>
    private Dictionary<object, float> _aleaKeys = new Dictionary<object, float>();

    public override void Execute()
    {
        if (facebook.IsInitialized && facebook.IsLoggedIn)
        {
            _getFriends();
        }
        else
        {
            // Listening for both LOGGED and LOGOFF lets _onLoginCallback remove the pair on
            // whichever arrives first.
            dispatcher.AddListener(FacebookEvent.LOGGED, _onLoginCallback);
            dispatcher.AddListener(FacebookEvent.LOGOFF, _onLoginCallback);
            dispatcher.Dispatch(FacebookEvent.LOGIN);
        }
    }

    private void _getFriends()
    {
        dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, true);

        // The request is read here rather than in Execute because this is also reached from the
        // login callback; a payload that is not a FriendRequest leaves it null and the next line
        // fails.
        _friendRequest = evt.data as FriendRequest;

        // INVITABLE goes straight to the invitable list; PLAYERS and any other type start with
        // player friends.
        if(_friendRequest.type == FriendRequest.INVITABLE)
        {
            _getInvitableFriends();
        }
        else
        {
            _getPlayerFriends();
        }
    }

    private void _getPlayerFriends()
    {
        // A cached list skips the network call; for ALL the invitable list is still needed next.
        if (Friend.PlayerFriendsList != null)
        {
            if (_friendRequest.type == FriendRequest.ALL)
            {
                _getInvitableFriends();
            }
            else
            {
                _sendFriends();
            }
            return;
        }

        facebook.Api(new FacebookApiData("/me/friends?fields=first_name,id,picture", HttpMethod.GET, _onGetPlayerFriendsCallback));
    }

    private void _getInvitableFriends()
    {
        if (Friend.InvitableFriendsList != null)
        {
            _sendFriends();
            return;
        }

        facebook.Api(new FacebookApiData("/me/invitable_friends?fields=first_name,id,picture", HttpMethod.GET, _onGetInvitableFriendsCallback));
    }

    private void _onLoginCallback(IEvent evt)
    {
        dispatcher.RemoveListener(FacebookEvent.LOGGED, _onLoginCallback);
        dispatcher.RemoveListener(FacebookEvent.LOGOFF, _onLoginCallback);

        // A LOGOFF ends the command with no friends sent.
        if (evt.type.Equals(FacebookEvent.LOGGED))
        {
            _getFriends();
        }
    }

    private void _onGetPlayerFriendsCallback(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            // On failure the loading indicator is hidden and no SEND_FRIENDS is dispatched, so
            // listeners get no reply.
            Debug.LogWarning("[Warning] FBGetFriendsCommand :: _onGetPlayerFriendsCallback -> result.Error = " + result.Error);
            dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);

            return;
        }
        // The cache is created only after a successful response, so a failed call leaves it null
        // and the next request retries.
        Friend.PlayerFriendsList = new List<Friend>();

        JSONNode json = JSON.Parse(result.Text);
        Friend friend;
        JSONArray arrayData = json["data"].AsArray;

        for (int i = 0; i < arrayData.Count; i++)
        {
            friend = new Friend();
            friend.name = arrayData[i]["first_name"].Value;
            friend.id = arrayData[i]["id"].Value;
            // Each entry relies on the nested picture.data.url path requested by the fields
            // parameter above.
            friend.imgURL = arrayData[i]["picture"]["data"]["url"].Value;
            friend.type = Friend.TYPE_PLAYER;
            Friend.PlayerFriendsList.Add(friend);
        }

        // ALL continues to the invitable fetch; PLAYERS sends now.
        if (_friendRequest.type == FriendRequest.ALL)
        {
            _getInvitableFriends();
        }
        else
        {
            _sendFriends();
        }
    }

    private void _onGetInvitableFriendsCallback(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.LogWarning("[Warning] FBGetFriendsCommand :: _onGetInvitableFriendsCallback -> result.Error = " + result.Error);
            dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);

            return;
        }

        Friend.InvitableFriendsList = new List<Friend>();

        JSONNode json = JSON.Parse(result.Text);
        Friend friend;
        JSONArray arrayData = json["data"].AsArray;

        for (int i = 0; i < arrayData.Count; i++)
        {
            friend = new Friend();
            friend.name = arrayData[i]["first_name"].Value;
            friend.id = arrayData[i]["id"].Value;
            friend.imgURL = arrayData[i]["picture"]["data"]["url"].Value;
            friend.type = Friend.TYPE_INVITABLE;
            Friend.InvitableFriendsList.Add(friend);
        }

        _sendFriends();
    }

    private void _sendFriends()
    {
        List<Friend> newList = new List<Friend>();

        if (_friendRequest.type == FriendRequest.INVITABLE)
        {
            // Sorting with random keys shuffles the shared static list in place, so its order
            // changes for every later reader.
            Friend.InvitableFriendsList.Sort(_aleaCompare);
            // Takes up to count entries: with 3 cached and count 5, all 3 are taken.
            for (int i = 0; i < _friendRequest.count; i++)
            {
                if (i < Friend.InvitableFriendsList.Count)
                {
                    newList.Add(Friend.InvitableFriendsList[i]);
                }
            }
        }
        else if (_friendRequest.type == FriendRequest.PLAYERS)
        {
            Friend.PlayerFriendsList.Sort(_aleaCompare);
            for (int i = 0; i < _friendRequest.count; i++)
            {
                if (i < Friend.PlayerFriendsList.Count)
                {
                    newList.Add(Friend.PlayerFriendsList[i]);
                }
            }
        }
        else
        {
            // ALL fills the list with player friends first, up to count.
            Friend.PlayerFriendsList.Sort(_aleaCompare);
            for (int i = 0; i < Friend.PlayerFriendsList.Count; i++)
            {
                if (i < _friendRequest.count)
                {
                    newList.Add(Friend.PlayerFriendsList[i]);
                }
            }
            Friend.InvitableFriendsList.Sort(_aleaCompare);

			// Invitable friends fill the remaining slots: count 5 with 3 players adds 2
			// invitables; if players already reach count, the bound is zero or negative and none
			// are added.
			for (int i = 0; i < _friendRequest.count-Friend.PlayerFriendsList.Count; i++)
            {
                if (i < Friend.InvitableFriendsList.Count)
                {
                    newList.Add(Friend.InvitableFriendsList[i]);
                }
            }
        }

        dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
        // The sent list is a fresh List whose entries are the cached Friend objects themselves.
        dispatcher.Dispatch(FacebookEvent.SEND_FRIENDS, newList);
    }

    // Shuffles: each friend draws one random key, so every comparison of two friends agrees.
    private int _aleaCompare(System.Object a, System.Object b)
    {
        if (!_aleaKeys.ContainsKey(a)) _aleaKeys[a] = UnityEngine.Random.value;
        if (!_aleaKeys.ContainsKey(b)) _aleaKeys[b] = UnityEngine.Random.value;
        return _aleaKeys[a].CompareTo(_aleaKeys[b]);
    }
}
