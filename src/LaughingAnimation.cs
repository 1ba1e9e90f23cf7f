/*
 * One laugh: an animation clip, its audio clip and an audio pitch.
 */
using UnityEngine;
using System;

[Serializable]
public class LaughingAnimation
{
	public AnimationClip laughAnim;
	public AudioClip laughAudio;
	public float laughPitch = 1f;
}
