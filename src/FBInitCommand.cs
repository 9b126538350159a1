/*
 * Signals INITIALIZED once the adapter is ready, at once if it already is, otherwise from the Init
 * callback.
 */
using strange.extensions.command.impl;
using Facebook;
using Branono.Services;
using UnityEngine;

public class FBInitCommand : EventCommand
{
    #region inject facebook

    [Inject]
    public IFacebookAdapter facebook { get; set; }

    #endregion inject facebook

    public override void Execute()
    {
        if (facebook.IsInitialized)
        {
            _onInitCallback();
        }
        else
        {
            _init();
        }
    }

    private void _init()
    {
        // Init is only called when not yet initialized, so running again just re-dispatches
        // INITIALIZED.
        facebook.Init(new FacebookInitData(_onInitCallback));
    }

    private void _onInitCallback()
    {
        dispatcher.Dispatch(FacebookEvent.INITIALIZED);
    }
}
