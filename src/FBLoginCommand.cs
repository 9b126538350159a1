/*
 * Logs the player in, reads id, first name and picture from /me, stores them in PlayerPrefs and
 * dispatches LOGGED. If the adapter is not ready it dispatches INIT and waits for INITIALIZED. A
 * login error, a /me error or a missing public_profile permission each end with the loading
 * indicator hidden and LOGOFF dispatched, the last one after logging out. An existing session
 * skips the login dialog and goes straight to /me.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Facebook;
using Branono.Services;
using Branono.Utils;
using SimpleJSON;
using UnityEngine;

public class FBLoginCommand : EventCommand
{
    #region inject facebook

    [Inject]
    public IFacebookAdapter facebook { get; set; }

    #endregion inject facebook

    #region inject user

    [Inject]
    public ICloudUserData user { get; set; }

    #endregion inject user

    public override void Execute()
    {
        _init();
    }

    private void _init()
    {
        if (facebook.IsInitialized)
        {
            _login();
        }
        else
        {
            // The listener is added before INIT is dispatched, so an INITIALIZED sent during that
            // dispatch is still caught.
            dispatcher.AddListener(FacebookEvent.INITIALIZED, _onInitCallback);
            dispatcher.Dispatch(FacebookEvent.INIT);
        }
    }

    private void _login()
    {
        // Shown here, so each exit below must hide it; the callbacks do so on every path.
        dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, true);

        if (facebook.IsLoggedIn)
        {
            _getInfos();
        }
        else
        {
            facebook.Login(new FacebookLoginData("public_profile,user_friends", _onLoginCallback));
        }
    }

    private void _getInfos()
    {
        facebook.Api(new FacebookApiData("/me?fields=id,first_name,picture,permissions", HttpMethod.GET, _onApiCallback));
    }

    private void _onInitCallback(IEvent evt)
    {
        // Removed first so a later INITIALIZED does not start another login through this instance.
        dispatcher.RemoveListener(FacebookEvent.INITIALIZED, _onInitCallback);

        _login();
    }

    private void _onLoginCallback(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.LogWarning("[Warning] FBLoginCommand :: _onLoginCallback -> result.Error = " + result.Error);
            dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
            dispatcher.Dispatch(FacebookEvent.LOGOFF);

            return;
        }

        _getInfos();
    }

    private void _onApiCallback(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.LogWarning("[Warning] FBLoginCommand :: _onApiCallback -> result.Error = " + result.Error);
            dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
            dispatcher.Dispatch(FacebookEvent.LOGOFF);

            return;
        }

        // A session without public_profile is ended rather than kept, and the logout callback then
        // reports LOGOFF.
        if (!FacebookUtils.CheckForGrantedPermission(result, "public_profile"))
        {
            facebook.Logout(new FacebookLogoutData(_onLogoutCallback));

            return;
        }

        JSONNode json = JSON.Parse(result.Text);

        string firstName = json["first_name"].Value;
        string userId = json["id"].Value;
        string urlPicture = json["picture"]["data"]["url"].Value;

        Tracker.Instance.TrackSocialConnection(1, userId);
        // The second tracking call fires only when the stored id matches the new one, so the
        // stored id must be read before SetString overwrites it.
        if (PlayerPrefs.GetString("myFbid") == userId)
        {
            Tracker.Instance.TrackSocialConnection(12, userId);
        }

        // These keys persist across sessions, so later runs see the last logged-in player's
        // values.
        PlayerPrefs.SetString("myFbid", userId);
        PlayerPrefs.SetString("myName", firstName);
        PlayerPrefs.SetString("myUrlPicture", urlPicture);
        PlayerPrefs.Save();

        dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
        dispatcher.Dispatch(FacebookEvent.LOGGED);
    }

    private void _onLogoutCallback()
    {
        dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
        dispatcher.Dispatch(FacebookEvent.LOGOFF);
    }
}
