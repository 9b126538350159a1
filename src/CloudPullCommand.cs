/*
 * Loads the user model from the JSON held by the cloud service, then dispatches DID_PULL on the
 * local dispatcher.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Branono.Services;
using UnityEngine;

internal class CloudPullCommand : EventCommand 
{
	#region inject crossContextDispatcher
    [Inject(ContextKeys.CROSS_CONTEXT_DISPATCHER)]
    public IEventDispatcher crossContextDispatcher { get; set; }
    #endregion

    #region inject CloudService
    [Inject]
    public ICloudService CloudService { get; set;}
    #endregion

    #region inject userData
    [Inject]
    public ICloudUserData userData { get; set; }
    #endregion

    public override void Execute ()
	{
		// Passing null always takes the success branch, so the error logging below is not reached
		// from here.
		Response(null);
    }

    private void Response(string error)
    {
        if (error == null)
        {
            UserDataModel model = userData as UserDataModel;
            model.FromJson(CloudService.UserData.UserData.JsonData);
        }
        else
        {
            Debug.LogError(string.Format("CloudPullCommand: Error:{0}", error));
        }
        // DID_PULL goes out on both branches, so listeners hear it whether or not the load worked.
        dispatcher.Dispatch(CloudEvent.DID_PULL);
    }
}
