/*
 * Holds an eyelid pose as a Vector4 of rotations, plus flags for whether the upper and lower lids
 * follow.
 */
using UnityEngine;
using System;

[Serializable]
public class EyeState
{
	public Vector4 eyelidRots;
	public bool upperFollow;
	public bool lowerFollow;
	
	public EyeState(Vector4 eyelidRotsDef, bool upperFollowDef, bool lowerFollowDef)
	{
		this.eyelidRots = eyelidRotsDef;
		this.upperFollow = upperFollowDef;
		this.lowerFollow = lowerFollowDef;
	}
}
