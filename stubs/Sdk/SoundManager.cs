// Stand-in for the sound manager SDK (not here): clips by name, sound effects played on audio
// sources, a pause that holds what plays and lets nothing new start, and the effects turned off
// and on: while off, no effect plays.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
	// Names of the clips played, in order, so tests can see a sound was played.
	public static List<string> played = new List<string>();
	static List<AudioSource> sources = new List<AudioSource>(), held = new List<AudioSource>();
	static bool paused, sfxOff;

	// No sound files here: a placeholder clip named after the sound.
	public static AudioClip Load(string name) { return new AudioClip { name = name }; }

	// Plain sound effects share one source on an object of the manager's own.
	public static void PlaySFX(AudioClip clip, float volume, float pitch)
	{
		GameObject shared = GameObject.Find("SoundManager");
		if (!shared)
			Object.DontDestroyOnLoad(shared = new GameObject("SoundManager"));
		PlaySFX(shared, clip, false, volume, pitch);
	}

	public static void PlaySFX(GameObject obj, AudioClip clip, bool loop, float volume, float pitch)
	{
		if (paused || sfxOff || !clip)
			return;
		AudioSource source = obj.GetComponent<AudioSource>() ?? obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		if (!sources.Contains(source))
			sources.Add(source);
		played.Add(clip.name);
	}

	public static void SetSFXOn(bool on) { sfxOff = !on; }

	public static void StopSFXObject(GameObject obj)
	{
		AudioSource source = obj.GetComponent<AudioSource>();
		if (source)
		{
			source.Stop();
			held.Remove(source);
		}
	}

	public static void Pause()
	{
		paused = true;
		sources.RemoveAll(s => !s);
		foreach (AudioSource s in sources)
			if (s.isPlaying && !held.Contains(s))
			{
				s.Pause();
				held.Add(s);
			}
	}

	// Play on a paused source resumes it, as in Unity 4.
	public static void UnPause()
	{
		paused = false;
		foreach (AudioSource s in held)
			if (s)
				s.Play();
		held.Clear();
	}
}
