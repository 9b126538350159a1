// Stand-in for the studio library's audio engine: plays nothing, keeps which sounds play (a one-shot for
// OneShotLength seconds, a looping one until stopped), the music path and an AudioSource for pitch and mute.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioEngine
{
	public const float OneShotLength = 1f;

	class Sound
	{
		public float end;
		public Action onComplete;
	}

	static AudioEngine instance;
	public static AudioEngine Instance
	{
		get { if (instance == null) instance = new AudioEngine(); return instance; }
	}

	Dictionary<string, Sound> sounds = new Dictionary<string, Sound>();
	AudioSource musicSource;

	public bool MuteSound { get; set; }
	public string MusicPath { get; private set; }
	public bool MusicLoop { get; private set; }

	// The music source lives on a kept object, made again if the world was reset.
	public AudioSource music
	{
		get
		{
			if (musicSource == null)
			{
				GameObject go = new GameObject("AudioEngineMusic");
				UnityEngine.Object.DontDestroyOnLoad(go);
				musicSource = go.AddComponent<AudioSource>();
			}
			return musicSource;
		}
	}

	public bool ContainsSound(string path)
	{
		Prune();
		return sounds.ContainsKey(path);
	}

	public void PlaySound(string path, bool loop = false, float volume = 1, Action onComplete = null)
	{
		Prune();
		if (MuteSound) return;
		Sound sound = new Sound();
		sound.end = loop ? float.MaxValue : Time.unscaledTime + OneShotLength;
		sound.onComplete = onComplete;
		sounds[path] = sound;
		Debug.Log("AudioEngine :: PlaySound " + path + (loop ? " (loop)" : ""));
	}

	public void StopSound(string path)
	{
		if (sounds.Remove(path)) Debug.Log("AudioEngine :: StopSound " + path);
	}

	// A new path restarts the music; the same one keeps playing.
	public void PlayMusic(string path, bool loop, float volume = 1)
	{
		MusicLoop = loop;
		if (path == MusicPath) return;
		MusicPath = path;
		Debug.Log("AudioEngine :: PlayMusic " + path + (music.mute ? " (muted)" : ""));
	}

	void Prune()
	{
		List<string> ended = new List<string>();
		foreach (KeyValuePair<string, Sound> pair in sounds)
		{
			if (pair.Value.end <= Time.unscaledTime) ended.Add(pair.Key);
		}
		foreach (string path in ended)
		{
			Action done = sounds[path].onComplete;
			sounds.Remove(path);
			if (done != null) done();
		}
	}
}
