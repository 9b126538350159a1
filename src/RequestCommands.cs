/*
 * Two commands answer pack requests with a ResponseEvent. One looks up a single pack by the id in
 * the event data. The other shows a loading indicator, fetches the full list, stores it in the
 * model and returns PackList, or shows a localized alert on failure.
 */
using Facebook.MiniJSON;
using strange.extensions.command.impl;
using Branono;
using Branono.Views;
using UnityEngine;

public class RequestPackCommand : EventCommand 
{
	[Inject]
	public IInAppPacksModel InAppPacksModel { get; set; }

	public override void Execute()
	{
		// When the event has no data, nothing is dispatched, so a listener waiting for
		// ResponseEvent.PACK gets no reply.
		if(evt.data == null)
			return;
		
		// Data that is not a string gives a null packId.
		string packId = evt.data as string;
		dispatcher.Dispatch(ResponseEvent.PACK, InAppPacksModel.GetPack(packId));
	}
}

public class RequestPacksListCommand : EventCommand
{
	[Inject]
	public AppCenterService appCenterService { get; set; }
	[Inject]
	public IInAppPacksModel InAppPacksModel { get; set; }
	[Inject]
	public INativeUI nativeUI { get; set; }

    public override void Execute()
    {
		if (ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO)
		{
			Debug.Log("RequestPacksListCommand :: Execute -> No Connection");
		}
		else
		{
			Debug.Log("RequestPacksListCommand :: Execute");
		}

		// The indicator is shown before the request and hidden in both callbacks.
		dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, true);

        appCenterService.Get(HttpServiceComponent.Create("pack", OnSuccessH,OnErrorH), "pack");
    }

    public void OnSuccessH(object result)
    {
        // The model is updated before PackList is read below, so the dispatched list is read after
        // this response has been applied.
        InAppPacksModel.UpdateFromJson((result as string));
        InAppPacksModel.Save((result as string));

		dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
		dispatcher.Dispatch(ResponseEvent.PACKS_LIST, InAppPacksModel.PackList);
    }

	public void OnErrorH(string error)
	{
		Debug.Log("[Error] GetPackDataCommand :: OnErrorH -> error = " + error.ToString());
		dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
		var localizable = ServiceLocator.Instance.Localization;
		// The title, message and button text are looked up through localization keys.
		this.nativeUI.ShowAlertView(localizable.Get("Error"), localizable.Get("Check your network connection."), localizable.Get("Ok"));
	}
}
