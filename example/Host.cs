// Does Unity's part for the game: creates Main, places each scene's layouts when the game loads it, runs frames and
// turns typed actions into input.
using System;
using System.Globalization;
using UnityEngine;

public class Host
{
	const float FrameLength = 1f / 30;

	// A fresh world: engine reset, the Home scene placed, then the Main object that it holds in Unity, a few frames run.
	public static void Start()
	{
		Begin();
		Frames(10);
	}

	public static void Begin()
	{
		Engine.Reset();
		Engine.LevelLoader = PlaceScene;
		Application.LoadLevel("Home");
		Frames(1);
		new GameObject("Main").AddComponent<UnityProjectTemplate.Main>();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(FrameLength);
	}

	// The scene's objects go under ContainerView/ActivatorView (inactive); the game's Main activates them.
	public static void PlaceScene(string scene)
	{
		GameObject container = new GameObject("ContainerView");
		container.AddComponent<SwapContainer>();
		GameObject activator = new GameObject("ActivatorView");
		activator.SetActive(false);
		activator.transform.parent = container.transform;
		bool level = scene != "Home" && scene != "Map" && scene != "Wheel";
		Place("Scenes/" + (level ? "Level" : scene), activator.transform);
		if (level) foreach (string first in Level.Levels.Keys)
		{
			if (first == scene) Place("Scenes/Ftu", activator.transform);
			break;
		}
	}

	static void Place(string path, Transform parent)
	{
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
		{
			Console.WriteLine("[host] no layout " + path);
			return;
		}
		// Instantiated inactive so that nothing wakes before its scene is activated.
		bool active = prefab.activeSelf;
		prefab.SetActive(false);
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		prefab.SetActive(active);
		go.name = prefab.name;
		go.transform.parent = parent;
		go.SetActive(active);
	}

	// One typed action; false once the user quits.
	public static bool Do(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "click":
			GameObject go = GameObject.Find(arg);
			// A click on a part of a button lands on the button's collider, as NGUI's ray would.
			while (go != null && go.GetComponent<Collider2D>() == null && go.transform.parent != null) go = go.transform.parent.gameObject;
			if (go == null) Console.WriteLine("[host] no active object " + arg);
			else UICamera.Notify(go, "OnClick", null);
			break;
		case "press":
		case "drag":
		case "release":
			Engine.SetMouse(Number(words, 1), Number(words, 2), words[0] != "release");
			break;
		case "contact":
			GameObject a = GameObject.Find(words.Length > 1 ? words[1] : ""), b = GameObject.Find(words.Length > 2 ? words[2] : "");
			if (a == null || b == null) Console.WriteLine("[host] no active object " + (a == null ? words[1] : words[2]));
			else Engine.Contact(a, b);
			break;
		case "send":
			// A message to a named object's scripts, as a level's hazard sends BalloonScript its Explode.
			GameObject target = GameObject.Find(words.Length > 1 ? words[1] : "");
			if (target == null || words.Length < 3) Console.WriteLine("[host] no active object " + arg);
			else target.SendMessage(words[2]);
			break;
		case "wait":
			Engine.Run(Number(words, 1));
			break;
		case "show":
			Show();
			break;
		case "quit":
			Engine.Quit();
			return false;
		default:
			Console.WriteLine("[host] actions: click NAME, press X Y, drag X Y, release X Y, contact A B, send NAME MESSAGE, wait SECONDS, show, quit");
			return true;
		}
		// A press or release is one frame, so that two taps can make a double tap.
		Frames(words[0] == "press" || words[0] == "release" ? 1 : 3);
		return true;
	}

	static float Number(string[] words, int index)
	{
		float value;
		return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
	}

	// The active labels with their text, and the active objects that take clicks.
	public static void Show()
	{
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) Console.WriteLine("[label] " + go.name + ": " + label.text);
			if (go.GetComponent<UIEventListener>() != null || go.GetComponent<BoxCollider2D>() != null) Console.WriteLine("[button] " + go.name);
		}
	}
}
