/*
 * Signs out of the cloud service by clearing its token; nothing else is reset or dispatched.
 */
using Branono.Services;
using strange.extensions.command.impl;
using UnityEngine;

public class CloudUnauthCommand : EventCommand
{
    #region inject cloud
    [Inject]
    public ICloudService cloud { get; set; }
    #endregion

    public override void Execute ()
    {
        cloud.Token = null;
    }
}
