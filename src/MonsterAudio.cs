/*
 * Plays two clips through an AudioSource that Start adds to this object. Pitch is randomized
 * between 0.8 and 1.2, and nothing plays unless the sfxOn stat is 0.
 */
using System;

using UnityEngine;

[Serializable]
public class MonsterAudio : MonoBehaviour
{
	public AudioClip stretch;
	public AudioClip slap;

	public virtual void Start()
	{
		gameObject.AddComponent(typeof(AudioSource));
	}

	public virtual void Update()
	{
	}

	public virtual void PlayStretch()
	{
		if (UberManager.stats[(int) Stat.sfxOn] == 0 && !audio.isPlaying)
		{
			// Pitch is re-rolled only when switching to the stretch clip, so consecutive stretch
			// plays keep the same pitch.
			if (audio.clip != stretch)
			{
				audio.clip = stretch;
				audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
			}
			audio.Play();
		}
	}

	public virtual void PauseStretch()
	{
		if (audio.isPlaying) audio.Pause();
	}

	public virtual void StopAll()
	{
		audio.Stop();
	}

	public virtual void PlaySlap()
	{
		if (UberManager.stats[(int) Stat.sfxOn] == 0)
		{
			audio.clip = slap;
			audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
			audio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
