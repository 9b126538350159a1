/*
 * Sends app request invites, either to the ids given in the event's InviteData or to friend ids
 * gathered from the Graph API. The chain runs: ensure login, check that user_friends is granted
 * (asking for it through a login call when not), then either invite straight away or fetch
 * /me/friends followed by /me/invitable_friends and invite the collected ids. Fetch errors are not
 * fatal; each step carries on with whatever ids it has. The request's result is handed to the
 * InviteData callback when one is set.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Facebook;
using Boomlagoon.JSON;
using Branono;
using Branono.Services;
using Branono.Utils;
using UnityEngine;

public class FBInviteCommand : EventCommand
{
    #region inject facebook

    [Inject]
    public IFacebookAdapter facebook { get; set; }

    #endregion inject facebook

    private InviteData dataInvite;
    /// <summary>
    /// Accumulates ids across both friend fetches; the cap of 50 is checked after each add.
    /// </summary>
    private List<string> userIds = new List<string>();

    public override void Execute()
    {
        // May be null; every later use either checks for that or uses null-conditional access.
        dataInvite = evt.data as InviteData;

        if (facebook.IsInitialized && facebook.IsLoggedIn)
        {
            _checkPermissions();
        }
        else
        {
            // Whichever of LOGGED or LOGOFF arrives first removes both listeners.
            dispatcher.AddListener(FacebookEvent.LOGGED, _onLoginCallback);
            dispatcher.AddListener(FacebookEvent.LOGOFF, _onLoginCallback);
            dispatcher.Dispatch(FacebookEvent.LOGIN);
        }
    }

    private void _checkPermissions()
    {
        facebook.Api(new FacebookApiData("/me/permissions", HttpMethod.GET, _onPermissionsCallback));
    }

    private void _askPermissions()
    {
        // The login result is not inspected: the flow moves on to invites whether or not the
        // permission was granted.
        facebook.Login(new FacebookLoginData("user_friends", delegate (FBResult loginResult)
        {
            _checkIfRequestFriends();
        }));
    }

    private void _checkIfRequestFriends()
    {
        // Without explicit friend ids the command gathers its own recipients.
        if (dataInvite == null || dataInvite.friends == null || dataInvite.friends.Length == 0)
        {
            _requestFriends();
        }
        else
        {
            _invite();
        }
    }

    private void _requestFriends()
    {
        facebook.Api(new FacebookApiData("/me/friends", HttpMethod.GET, _onFriendsRequestCallback));
    }

    private void _requestInvitableFriends()
    {
        facebook.Api(new FacebookApiData("/me/invitable_friends", HttpMethod.GET, _onInvitableFriendsRequestCallback));
    }

    private void _invite()
    {
        if (dataInvite == null || dataInvite.friends == null || dataInvite.friends.Length == 0)
        {
            // With no given ids, tracking uses the gathered count, which is zero if both fetches
            // failed.
            Tracker.Instance.TrackVirality(0, userIds.Count);
            // Null-conditional access lets a null InviteData through, sending a request with null
            // message, data and title.
            facebook.AppRequest(new FacebookAppRequestData(dataInvite?.message,
                null,
                String.Empty,
                userIds.ToArray(),
                null,
                null,
                null,
                dataInvite?.data,
                dataInvite?.title,
                _onInviteCallback));
        }
        else
        {
            Tracker.Instance.TrackVirality(0, dataInvite.friends.Length);
            facebook.AppRequest(new FacebookAppRequestData(dataInvite.message,
               null,
               String.Empty,
               dataInvite.friends,
               null,
               null,
               null,
               dataInvite.data,
               dataInvite.title,
               _onInviteCallback));
        }
    }

    private void _onLoginCallback(IEvent evt)
    {
        dispatcher.RemoveListener(FacebookEvent.LOGGED, _onLoginCallback);
        dispatcher.RemoveListener(FacebookEvent.LOGOFF, _onLoginCallback);

        // After a login started here the permission check is skipped and the flow goes straight to
        // choosing recipients.
        if (evt.type.Equals(FacebookEvent.LOGGED))
        {
            _checkIfRequestFriends();
        }
    }

    private void _onPermissionsCallback(FBResult result)
    {
        // Granted means choose recipients now; otherwise a login asking for user_friends comes
        // first.
        if (FacebookUtils.CheckForGrantedPermission(result, "user_friends"))
        {
            _checkIfRequestFriends();
        }
        else
        {
            _askPermissions();
        }
    }

    private void _onFriendsRequestCallback(FBResult result)
    {
        // An error or empty body leaves userIds unchanged and still moves on to the invitable
        // fetch.
        if (String.IsNullOrEmpty(result.Error) && !String.IsNullOrEmpty(result.Text))
        {
            JSONObject json = JSONObject.Parse(result.Text);

            if (json != null)
            {
                JSONArray arrayData = json.GetArray("data");
                if (arrayData != null)
                {
                    foreach (JSONValue friendJsonValue in arrayData)
                    {
                        JSONObject friendJsonObject = friendJsonValue.Obj;
                        string userId = friendJsonObject.GetString("id");
                        if (userId != null)
                        {
                            userIds.Add(userId);
                        }

                        // Stops once 50 ids are held: with 60 friends, the invitable fetch starts
                        // with 50 already collected.
                        if (userIds.Count >= 50)
                        {
                            break;
                        }
                    }
                }
            }
        }

        _requestInvitableFriends();
    }

    private void _onInvitableFriendsRequestCallback(FBResult result)
    {
        if (String.IsNullOrEmpty(result.Error) && !String.IsNullOrEmpty(result.Text))
        {
            JSONObject json = JSONObject.Parse(result.Text);

            if (json != null)
            {
                JSONArray arrayData = json.GetArray("data");
                if (arrayData != null)
                {
                    foreach (JSONValue friendJsonValue in arrayData)
                    {
                        JSONObject friendJsonObject = friendJsonValue.Obj;
                        string userId = friendJsonObject.GetString("id");
                        if (userId != null)
                        {
                            userIds.Add(userId);
                        }

                        // This second pass builds on whatever the first left, and the invite goes
                        // out even if nothing was added.
                        if (userIds.Count >= 50)
                        {
                            break;
                        }
                    }
                }
            }
        }

        _invite();
    }

    private void _onInviteCallback(FBResult result)
    {
        // An error is only logged; the callback below still receives the result.
        if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.LogWarning("[Warning] FBInviteCommand :: _onInviteCallback -> result.Error = " + result.Error);
        }

        if (dataInvite != null && dataInvite.callback != null)
        {
            dataInvite.callback(result);
        }
    }
}
