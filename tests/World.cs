using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh world for one test: its own save and server folders, the game's and the stand-ins' static state as at a
// process start, then the game started by the host as the console program starts it.
public class World : IDisposable
{
	public readonly string SaveDir = Temp("save");
	public readonly string ServerDir;
	public readonly List<object> Events = new List<object>();

	public World(bool server = true)
	{
		ServerDir = server ? Temp("server") : null;
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_DIR", ServerDir);
		CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
	}

	static string Temp(string name)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", name + "-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Writes a file of the server folder: an AppCenter answer ("level.json"), "facebook/me.json", ...
	public World Serve(string path, string text)
	{
		string file = Path.Combine(ServerDir, path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, text);
		return this;
	}

	public string Served(string path)
	{
		string file = Path.Combine(ServerDir, path);
		return File.Exists(file) ? File.ReadAllText(file) : "";
	}

	// Starts the game like a new process: statics reset, Main created, Home placed, start-up run.
	public World Start(float seconds = 2)
	{
		ResetStatics();
		Host.Begin();
		Listen(ApplicationEvent.STARTUP_FINISH);
		Run(seconds);
		return this;
	}

	// Every event dispatched on the context's dispatcher from now on is recorded in Events.
	public void Listen(params object[] types)
	{
		foreach (object type in types) Dispatcher.AddListener(type, Record);
	}

	void Record(IEvent evt)
	{
		Events.Add(evt.type);
	}

	public IEventDispatcher Dispatcher
	{
		get { return UnityProjectTemplate.Main.mainContext.dispatcher; }
	}

	public void Dispatch(object type, object data = null)
	{
		Dispatcher.Dispatch(type, data);
		Run(1);
	}

	public void Run(float seconds)
	{
		Engine.Run(seconds);
	}

	// The static fields of the game and the stand-ins as a new process has them: read once, before any test runs.
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot(typeof(Balloon).Assembly, typeof(Engine).Assembly);

	static List<KeyValuePair<FieldInfo, object>> Snapshot(params Assembly[] assemblies)
	{
		List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Assembly assembly in assemblies)
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsLiteral && !field.IsInitOnly) fields.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
				}
			}
		}
		return fields;
	}

	static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> pair in initial)
		{
			object value = pair.Value;
			// A collection that starts empty starts empty again.
			if (value is System.Collections.ICollection && ((System.Collections.ICollection)value).Count == 0 && !(value is Array)) value = Activator.CreateInstance(value.GetType());
			pair.Key.SetValue(null, value);
		}
	}

	// The active object of that name or path; the test fails when there is none.
	public GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go;
	}

	public bool Shows(string name)
	{
		return GameObject.Find(name) != null;
	}

	// What the context injects for that type: a model, a service.
	public T Get<T>()
	{
		return UnityProjectTemplate.Main.mainContext.injectionBinder.GetInstance<T>();
	}

	public VOUser User
	{
		get { return ((UserDataModel)Get<Branono.Services.ICloudUserData>()).MyUser; }
	}

	public int SavedCoins
	{
		get { return (int)Boomlagoon.JSON.JSONObject.Parse(File.ReadAllText(Path.Combine(SaveDir, "user.json"))).GetValue("CoinCount").Number; }
	}

	public string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	// Goes from Home to the Map and clicks the spot of that level, which opens its Level popup.
	public void OpenLevel(Level level)
	{
		Click("startButton", 2);
		foreach (MapLevelScript spot in UnityEngine.Object.FindObjectsOfType<MapLevelScript>())
		{
			if (spot.Level == level) UICamera.Notify(spot.gameObject, "OnClick", null);
		}
		Run(1);
	}

	public void Click(string name, float seconds = 1)
	{
		UICamera.Notify(Find(name), "OnClick", null);
		Run(seconds);
	}

	public void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_DIR", null);
		Directory.Delete(SaveDir, true);
		if (ServerDir != null) Directory.Delete(ServerDir, true);
	}
}
