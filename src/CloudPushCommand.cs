/*
 * Shares the pull command's shape: Execute passes a null error, so the empty success branch runs
 * and nothing is sent or logged.
 */
using strange.extensions.command.impl;
using Branono.Services;
using UnityEngine;


internal class CloudPushCommand : EventCommand 
{
	#region inject service

    [Inject]
    public ICloudService Service { get; set;}

    #endregion inject service
	public override void Execute ()
	{
		Response(null);
    }

    private void Response(string error)
    {
		if (error == null)
        {
        }
        else
        {
            Debug.LogError(string.Format("CloudPushCommand: Error:{0}", error));
        }
    }
}
