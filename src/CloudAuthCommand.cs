/*
 * Receives the cloud service by injection, but its Execute body is empty, so running it changes
 * nothing.
 */
using Branono;
using Branono.Services;
using strange.extensions.command.impl;
using UnityEngine;

internal class CloudAuthCommand : EventCommand 
{
    #region inject service

    [Inject]
    public ICloudService service { get; set; }

    #endregion inject service

    public override void Execute ()
	{
    }
}
