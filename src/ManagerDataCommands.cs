/*
 * Three commands fetch configuration from appCenterService, store it, and then signal completion.
 * The balloon command makes two requests in a chain. The maniability response fills one field, and
 * the balloon response fills ten per-balloon tables. It then joins them into one object, saves it
 * under "appcenter-balloon" and reloads BalloonConfig. The level command saves "name|time"
 * strings, ordered by each level's order, under "appcenter-level". The pub command passes each
 * name/value pair to Pub.Instance. Every error handler dispatches the same finish event as its
 * success path, and the connection check changes only the log text, because the request is sent
 * either way.
 */
using System;
using System.Globalization;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using strange.extensions.command.api;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Boomlagoon.JSON;

public class GetBalloonDataCommand : EventCommand
{
	/// <summary>
	/// These tables are shared by the two callbacks of one run. They are filled across both
	/// responses and attached to objToSave only after the balloon response arrives.
	/// </summary>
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
		if (ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO)
		{
			Debug.Log("GetBalloonDataCommand.Execute -> No Connection");
		}
		else
		{
			Debug.Log("GetBalloonDataCommand.Execute");
		}

		// Every container starts empty on each Execute, so entries from an earlier run in the same
		// instance are not carried into the next save.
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

		// The balloon request is sent only from OnSuccessManiabilitie. If the maniability request
		// fails, the error path dispatches finish and nothing is saved.
		appCenterService.Get(HttpServiceComponent.Create("getManiabilitie", OnSuccessManiabilitie, OnErrorH), "maniabilitie");
	}

	public void OnSuccessManiabilitie(object result)
	{
		Debug.Log("GetBalloonDataCommand.OnSuccessManiabilitie");

		// The result is cast to string and parsed as an array of objects, each read through its
		// "level" and "value" keys.
		JSONArray maniabilities = JSONArray.Parse((string)result);
		for (int i = 0; i < maniabilities.Length; i++)
		{
			JSONObject maniability = maniabilities[i].Obj;

			// Keyed by the "level" string. Values are read with the server's dot decimals in any
			// culture; one that cannot be read throws before anything is saved or dispatched.
			maniabilitiesJson.Add(maniability.GetString("level").ToString(), new JSONValue(float.Parse(maniability.GetString("value").ToString(), CultureInfo.InvariantCulture)));
		}

		// The second request starts only after every maniability has been parsed. The balloon
		// callback can therefore attach maniabilitiesJson already filled.
		appCenterService.Get(HttpServiceComponent.Create("getBalloon", OnSuccessBalloon, OnErrorH), "balloon");
	}

	public void OnSuccessBalloon(object result)
	{
		Debug.Log("GetBalloonDataCommand.OnSuccessBalloon");

		JSONArray balloons = JSONArray.Parse((string)result);
		for (int i = 0; i < balloons.Length; i++)
		{
			JSONObject balloon = balloons[i].Obj;

			// The same "balloon" value keys all ten tables. For example, an entry with balloon
			// "b1" and price "2.5" gives priceJson["b1"] = 2.5.
			string balloonId = balloon.GetString("balloon");
			powerDurationJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("powerduration").ToString(), CultureInfo.InvariantCulture)));
			startManiabilityJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("startmaniability").ToString(), CultureInfo.InvariantCulture)));
			startLiveJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("startlive").ToString(), CultureInfo.InvariantCulture)));
			startPowerJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("startpower").ToString(), CultureInfo.InvariantCulture)));
			maxManiabilityJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("maxmaniability").ToString(), CultureInfo.InvariantCulture)));
			maxLiveJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("maxlive").ToString(), CultureInfo.InvariantCulture)));
			maxPowerJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("maxpower").ToString(), CultureInfo.InvariantCulture)));
			refillTimeJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("refilltime").ToString(), CultureInfo.InvariantCulture)));
			refillPriceJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("refillprice").ToString(), CultureInfo.InvariantCulture)));
			priceJson.Add(balloonId, new JSONValue(float.Parse(balloon.GetString("price").ToString(), CultureInfo.InvariantCulture)));
		}

		// These top-level key names form the layout of the saved "appcenter-balloon" object.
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

		IStorage persistentData = StorageFactory.createPersistentData("appcenter-balloon", true);
		persistentData.Save(objToSave);

		// Load is called after Save, so it runs once the new data has been stored.
		BalloonConfig.Instance.Load();

		dispatcher.Dispatch(AppCenterEvent.GET_BALLOON_DATA_FINISH);
	}

	/// <summary>
	/// Both requests share this handler. It never calls Save, so a failure at either step leaves
	/// storage as this command found it and still lets listeners continue.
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
        JSONArray levels = JSONArray.Parse((string)result);
		// The array is sized to the number of levels, and each entry goes into slot order − 1.
		// Order values are therefore expected to run from 1 to that count. For three levels with
		// orders 3, 1, 2, the slots fill as 0, 1, 2 in the order the entries come.
		JSONArray levelEntries = new JSONArray(levels.Length);
		for (int i = 0; i < levels.Length; i++)
		{
			JSONObject level = levels[i].Obj;
			int orderIndex = int.Parse(level.GetString("order").ToString());
			// Without a "level" key the name is "00" plus the order, so order 7 gives "007" and
			// order 12 gives "0012".
			String levelName = level.ContainsKey("level") ? level.GetString("level") : "00" + orderIndex;
			string time = level.ContainsKey("time") ? level.GetString("time") : "0";
			// A time that is missing or empty is stored as "0" in both cases.
			if (string.IsNullOrEmpty(time))
			{
				time = "0";
			}

			// For example, level "003" with time "45" at order 3 is stored in slot 2 as "003|45".
			levelEntries[orderIndex - 1] = levelName + "|" + time;
		}
		objToSave.Add("levels", levelEntries);

		IStorage persistentData = StorageFactory.createPersistentData("appcenter-level", true);
		persistentData.Save(objToSave);

		dispatcher.Dispatch(AppCenterEvent.GET_LEVEL_DATA_FINISH);
    }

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
		JSONArray entries = JSONArray.Parse((string)result);
		for (int i = 0; i < entries.Length; i++)
		{
			JSONObject entry = entries[i].Obj;
			string name = entry.GetString("name");
			// Each value must parse as an int. If one fails, the exception stops the loop after
			// the earlier pairs were already passed to Pub.Instance.Save, and neither Load nor the
			// finish dispatch is reached.
			int value = int.Parse(entry.GetString("value"));
			Pub.Instance.Save(name, value);
		}
		// Load runs only after every pair has been saved.
		Pub.Instance.Load();

        dispatcher.Dispatch(AppCenterEvent.GET_PUB_DATA_FINISH);
    }

    public void OnErrorH(string error)
    {
		Debug.Log("GetPubDataCommand.OnErrorH -> error = " + error);

		dispatcher.Dispatch(AppCenterEvent.GET_PUB_DATA_FINISH);
    }
}
