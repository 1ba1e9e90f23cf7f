/*
 * Holds two serialized audio clips, default and disco music, for other code.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicPlayer : MonoBehaviour
{
	public AudioClip defaultMusic;

	public AudioClip discoMusic;
}
