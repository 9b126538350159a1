/*
 * Ends the session and always dispatches LOGOFF, initializing the adapter first through INIT and
 * INITIALIZED when needed.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono.Services;
using Facebook;

public class FBLogoutCommand : EventCommand
{
    #region inject facebook

    [Inject]
    public IFacebookAdapter facebook { get; set; }

    #endregion inject facebook

    public override void Execute()
    {
        _init();
    }

    private void _init()
    {
        if (facebook.IsInitialized)
        {
            _logout();
        }
        else
        {
            dispatcher.AddListener(FacebookEvent.INITIALIZED, _onInitCallback);
            dispatcher.Dispatch(FacebookEvent.INIT);
        }
    }

    private void _logout()
    {
        if (facebook.IsLoggedIn)
        {
            facebook.Logout(new FacebookLogoutData(_onLogoutCallback));
        }
        else
        {
            // Not being logged in still reports LOGOFF, so listeners get the same answer either
            // way.
            _onLogoutCallback();
        }
    }

    private void _onInitCallback(IEvent evt)
    {
        // Unsubscribing before logging out keeps this instance from reacting to any later
        // INITIALIZED.
        dispatcher.RemoveListener(FacebookEvent.INITIALIZED, _onInitCallback);

        _logout();
    }

    private void _onLogoutCallback()
    {
        dispatcher.Dispatch(FacebookEvent.LOGOFF);
    }
}
