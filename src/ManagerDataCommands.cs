using System;
using System.Globalization;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using strange.extensions.command.api;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Boomlagoon.JSON;

/// <summary>
/// Loads balloon stats in two chained requests, "maniabilitie" then "balloon", and writes storage
/// only after both succeed.
/// </summary>
public class GetBalloonDataCommand : EventCommand
{
	JSONObject objToSave;
	JSONObject maniabilitiesJson;
	JSONObject powerDurationJson;
	JSONObject startManiabilityJson;
	JSONObject startLiveJson;
	JSONObject startPowerJson;
	JSONObject maxManiabilityJson;
	JSONObject maxLiveJson;
	JSONObject maxPowerJson;
	JSONObject refillTimeJson;
	JSONObject refillPriceJson;
	JSONObject priceJson;

	[Inject]
	public AppCenterService appCenterService { get; set; }

	public override void Execute()
	{
		// The connection check only chooses the log message; the request is sent either way.
		if (ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO)
		{
			Debug.Log("GetBalloonDataCommand.Execute -> No Connection");
		}
		else
		{
			Debug.Log("GetBalloonDataCommand.Execute");
		}

		// These maps are reset on each run so that a repeated run starts from empty maps instead
		// of adding to the last one.
		objToSave = new JSONObject();
		maniabilitiesJson = new JSONObject();
		powerDurationJson = new JSONObject();
		startManiabilityJson = new JSONObject();
		startLiveJson = new JSONObject();
		startPowerJson = new JSONObject();
		maxManiabilityJson = new JSONObject();
		maxLiveJson = new JSONObject();
		maxPowerJson = new JSONObject();
		refillTimeJson = new JSONObject();
		refillPriceJson = new JSONObject();
		priceJson = new JSONObject();

		appCenterService.Get(HttpServiceComponent.Create("getManiabilitie", OnSuccessManiabilitie, OnErrorH), "maniabilitie");
	}

	public void OnSuccessManiabilitie(object result)
	{
		Debug.Log("GetBalloonDataCommand.OnSuccessManiabilitie");

		JSONArray jArray = JSONArray.Parse((string)result);
		for (int i = 0; i < jArray.Length; i++)
		{
			JSONObject value = jArray[i].Obj;

			// Keyed by the "level" string. Values are read with the server's dot decimals in any
			// culture; one that cannot be read throws before anything is saved or dispatched.
			maniabilitiesJson.Add(value.GetString("level").ToString(), new JSONValue(float.Parse(value.GetString("value").ToString(), CultureInfo.InvariantCulture)));
		}

		appCenterService.Get(HttpServiceComponent.Create("getBalloon", OnSuccessBalloon, OnErrorH), "balloon");
	}

	public void OnSuccessBalloon(object result)
	{
		Debug.Log("GetBalloonDataCommand.OnSuccessBalloon");

		JSONArray jArray = JSONArray.Parse((string)result);
		for (int i = 0; i < jArray.Length; i++)
		{
			JSONObject value = jArray[i].Obj;

			// Each balloon id becomes a key in all ten stat maps, so the saved object is grouped
			// by stat and then by balloon.
			string balloonIndice = value.GetString("balloon");
			powerDurationJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("powerduration").ToString(), CultureInfo.InvariantCulture)));
			startManiabilityJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("startmaniability").ToString(), CultureInfo.InvariantCulture)));
			startLiveJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("startlive").ToString(), CultureInfo.InvariantCulture)));
			startPowerJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("startpower").ToString(), CultureInfo.InvariantCulture)));
			maxManiabilityJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("maxmaniability").ToString(), CultureInfo.InvariantCulture)));
			maxLiveJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("maxlive").ToString(), CultureInfo.InvariantCulture)));
			maxPowerJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("maxpower").ToString(), CultureInfo.InvariantCulture)));
			refillTimeJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("refilltime").ToString(), CultureInfo.InvariantCulture)));
			refillPriceJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("refillprice").ToString(), CultureInfo.InvariantCulture)));
			priceJson.Add(balloonIndice, new JSONValue(float.Parse(value.GetString("price").ToString(), CultureInfo.InvariantCulture)));
		}

		objToSave.Add("maniabilities", maniabilitiesJson);
		objToSave.Add("powerDuration", powerDurationJson);
		objToSave.Add("startManiability", startManiabilityJson);
		objToSave.Add("startLive", startLiveJson);
		objToSave.Add("startPower", startPowerJson);
		objToSave.Add("maxManiability", maxManiabilityJson);
		objToSave.Add("maxLive", maxLiveJson);
		objToSave.Add("maxPower", maxPowerJson);
		objToSave.Add("refillTime", refillTimeJson);
		objToSave.Add("refillPrice", refillPriceJson);
		objToSave.Add("price", priceJson);

		// The save and the config reload come before the finish event, so listeners see the new
		// values.
		IStorage persistentData = StorageFactory.createPersistentData("appcenter-balloon", true);
		persistentData.Save(objToSave);

		BalloonConfig.Instance.Load();

		dispatcher.Dispatch(AppCenterEvent.GET_BALLOON_DATA_FINISH);
	}

	/// <summary>
	/// Either request failing sends the same finish event as success, and the stored data is left
	/// as it was.
	/// </summary>
	public void OnErrorH(string error)
	{
		Debug.Log("GetBalloonDataCommand.OnErrorH -> error = " + error);

		dispatcher.Dispatch(AppCenterEvent.GET_BALLOON_DATA_FINISH);
	}
}
	
public class GetLevelDataCommand : EventCommand
{
    [Inject]
    public AppCenterService appCenterService { get; set; }

    public override void Execute()
    {
		if (ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO)
		{
			Debug.Log("GetLevelDataCommand.Execute -> No Connection");
		}
		else
		{
			Debug.Log("GetLevelDataCommand.Execute");
		}

        appCenterService.Get(HttpServiceComponent.Create("getLevel", OnSuccessLevel, OnErrorH), "level");
    }

    public void OnSuccessLevel(object result)
    {
		Debug.Log("GetLevelDataCommand.OnSuccessLevel");

		JSONObject objToSave = new JSONObject();
        JSONArray jArray = JSONArray.Parse((string)result);
		// Each level goes to slot order-1, so orders must run 1..N with no repeats. An order
		// outside that range throws, a duplicate overwrites a slot, and a gap leaves a slot unset.
		JSONArray wjArray = new JSONArray(jArray.Length);
		for (int i = 0; i < jArray.Length; i++)
		{
			JSONObject currentObject = jArray[i].Obj;
			int orderIndex = int.Parse(currentObject.GetString("order").ToString());
			// A missing level falls back to "00" plus the order, e.g. order 7 gives "007" and
			// order 12 gives "0012".
			String currentLevelSting = currentObject.ContainsKey("level") ? currentObject.GetString("level") : "00" + orderIndex;
			string currentTime = currentObject.ContainsKey("time") ? currentObject.GetString("time") : "0";
			// An empty time counts as "0". Each entry is stored as "level|time", e.g. "007|0".
			if (string.IsNullOrEmpty(currentTime))
			{
				currentTime = "0";
			}

			wjArray[orderIndex - 1] = currentLevelSting + "|" + currentTime;
		}
		objToSave.Add("levels", wjArray);

		IStorage persistentData = StorageFactory.createPersistentData("appcenter-level", true);
		persistentData.Save(objToSave);

		dispatcher.Dispatch(AppCenterEvent.GET_LEVEL_DATA_FINISH);
    }

    /// <summary>
    /// Failure sends the same finish event as success and leaves the stored level list unchanged.
    /// </summary>
    public void OnErrorH(string error)
    {
		Debug.Log("GetLevelDataCommand.OnErrorH -> error = " + error);

		dispatcher.Dispatch(AppCenterEvent.GET_LEVEL_DATA_FINISH);
    }
}

public class GetPubDataCommand : EventCommand
{
    [Inject]
    public AppCenterService appCenterService { get; set; }

    public override void Execute()
    {
		if (ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO)
		{
			Debug.Log("GetPubDataCommand.Execute -> No Connection");
		}
		else
		{
			Debug.Log("GetPubDataCommand.Execute");
		}
        
        appCenterService.Get(HttpServiceComponent.Create("GetPubData", OnSuccessH, OnErrorH), "pub");
    }

    public void OnSuccessH(object result)
    {
		Debug.Log("GetPubDataCommand.OnSuccessH");
		JSONArray jArray = JSONArray.Parse((string)result);
		for (int i = 0; i < jArray.Length; i++)
		{
			JSONObject currentObject = jArray[i].Obj;
			string name = currentObject.GetString("name");
			// Each name/value pair is saved on its own before Pub reloads. A non-integer value
			// throws and stops the loop.
			int value = int.Parse(currentObject.GetString("value"));
			Pub.Instance.Save(name, value);
		}
		Pub.Instance.Load();

        dispatcher.Dispatch(AppCenterEvent.GET_PUB_DATA_FINISH);
    }

    /// <summary>
    /// Failure sends the same finish event as success, so Pub keeps its current values.
    /// </summary>
    public void OnErrorH(string error)
    {
		Debug.Log("GetPubDataCommand.OnErrorH -> error = " + error);

		dispatcher.Dispatch(AppCenterEvent.GET_PUB_DATA_FINISH);
    }
}
