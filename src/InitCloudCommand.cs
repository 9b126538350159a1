/*
 * Configures the injected cloud service before use: it picks the server tier from the configured
 * app center URL, sets the app path, keys, social id and device, and shares the user data object
 * with both the service and Pub.Instance.
 */
using Branono.Services;
using Branono;

using strange.extensions.command.impl;
using UnityEngine;

internal class InitCloudCommand : EventCommand
{
    #region inject service

    [Inject]
    public ICloudService service { get; set; }

    #endregion inject service

    #region inject IFacebookAdapter

    [Inject]
    public IFacebookAdapter facebook { get; set; }

    #endregion

    #region inject userData

    [Inject]
    public ICloudUserData userData { get; set; }

    #endregion

    public override void Execute()
    {
        // Unrecognized URLs fall back to PROD, the same as the production match.
        switch (Config.Instance.AppCenterUrl)
        {
            case "dev.studio.example/stupidpigeon3":
                service.Arch = CloudArch.DEV;
                break;
            case "game-pp.studio.example/stupidpigeon3":
                service.Arch = CloudArch.PREPROD;
                break;
            case "game.studio.example/stupidpigeon3":
                service.Arch = CloudArch.PROD;
                break;
            default:
                service.Arch = CloudArch.PROD;
                break;
        }

        service.AppPath = "stupidpigeon3";
        service.PublicKey = "YOUR_PUBLIC_KEY";
        service.PrivateKey = "YOUR_PRIVATE_KEY";
        // Read once at this point; a later login does not update SocialID unless this command runs
        // again.
        service.SocialID = facebook.UserId;
        service.Device = ServiceLocator.Instance.DeviceInfos.OperatingSystem;
        service.UserData = userData;

        Pub.Instance.UserData = userData;

        Debug.Log("InitCloudCommand :: Execute -> service.Device = " + service.Device);
    }
}
