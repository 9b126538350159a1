using Facebook;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Branono.Utils;
using Branono.Services;

/// <summary>
/// Publishes an Open Graph action, first making sure of login and the publish_actions permission.
/// </summary>
public class FBShareCommand : EventCommand
{
    [Inject]
    public IFacebookAdapter facebook  { get ; set ; }

    private OGData ogData;

    public override void Execute() {

        ogData = evt.data as OGData;
        // Non-explicit actions are dropped when logged out; explicit ones go on so friends can
        // still be invited.
        if (!ogData.explicitOG && !facebook.IsLoggedIn) { // OG are sent with IsLoggedIn check by default but we need to bypass it in order to invite friends as well
            return;
        }

        if (facebook.IsInitialized && facebook.IsLoggedIn) { /* already logged */
            _checkPermissions();
        } else { /* try login and try again after */
            // The listener removes itself on the first LOGGED or LOGOFF event, so repeated logins
            // do not share twice and a failed one leaves nothing to share at a later login.
            dispatcher.AddListener(FacebookEvent.LOGGED, _onLoginCallback);
            dispatcher.AddListener(FacebookEvent.LOGOFF, _onLoginCallback);
            dispatcher.Dispatch(FacebookEvent.LOGIN);
        }
    }

    private void _checkPermissions() {
        dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, true);
        facebook.Api(new FacebookApiData("/me/permissions", HttpMethod.GET, _onCheckPermissionsCallback, null));
    }
    
    private void _askPermissions() {
        facebook.Login(new FacebookLoginData("publish_actions", _onAskPermissionsCallback));
    }

    private void _share() {
        UnityEngine.Debug.LogWarning("FBShareCommand :: _share");
        string oguid = "stupidpigeonthree";
        string ogurl = "//appcenter.example/links/go/id/47";
        facebook.Api(new FacebookOpenGraphData(ogData.title, ogData.desc, ogData.imgURL, ogurl, facebook.UserId, FBSettings.AppId, oguid, ogData.action, ogData.obj, ServiceLocator.Instance.Localization.LanguageFilename, ogData.explicitOG, ogData.otherFbuid, _onShareCallback));
    }

    /// <summary>
    /// Shares right after login without checking permissions; a failed login shares nothing.
    /// </summary>
    private void _onLoginCallback(IEvent evt) {
        dispatcher.RemoveListener(FacebookEvent.LOGGED, _onLoginCallback);
        dispatcher.RemoveListener(FacebookEvent.LOGOFF, _onLoginCallback);
        if (evt.type.Equals(FacebookEvent.LOGGED)) {
            _share();
        }
    }

    /// <summary>
    /// On error the loading indicator is hidden and nothing is shared or reported to the caller's
    /// callback.
    /// </summary>
    private void _onCheckPermissionsCallback(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            UnityEngine.Debug.LogWarning("[Warning] FBShareCommand :: _onCheckPermissionsCallback -> result.Error = "+result.Error);
            dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
            return;
        }
        if (FacebookUtils.CheckForGrantedPermission(result, "publish_actions")) {
            _share(); // share directly
        } else {
            _askPermissions(); // ask for granting
        }
    }

    private void _onAskPermissionsCallback(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            UnityEngine.Debug.LogWarning("[Warning] FBShareCommand :: _onAskPermissionsCallback -> result.Error = "+result.Error);
            dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
            return;
        }
        _share(); // share after permissions granted
    }
    
    /// <summary>
    /// The caller's callback runs for failures as well as successes; SHARED is dispatched only on
    /// success.
    /// </summary>
    private void _onShareCallback(FBResult result) {
        dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
        if (!string.IsNullOrEmpty(result.Error)) {
            UnityEngine.Debug.LogWarning("[Warning] FBShareCommand :: _onShareCallback -> result.Error = "+result.Error);
        } else {
            dispatcher.Dispatch(FacebookEvent.SHARED);
        }

        if (ogData != null && ogData.callback != null) {
            ogData.callback(result);
        }
    }
}
