using UnityEngine;
using System;

// The eye on eyeSide is shown with eyeState as its default state.
[Serializable]
public class EyesDef
{
	public string eyeSide;
	public EyeState eyeState;
}
