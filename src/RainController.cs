/*
 * Clears the raining flag, then unpauses behaviours only if no hunt, search, stretch or disco
 * dance is active and the mouth is closed.
 */
using UnityEngine;
using System;


[Serializable]
public class RainController : MonoBehaviour
{
	public void RainStopped (  )
	{
		Statics.raining = false;
		
		if(Statics.bugHunt == 0 && !Statics.feetSearchMode && !Statics.headSearchMode && !Statics.eyeStretched && !Statics.animNodeBeganSearch && Statics.mouthClosed && !Statics.neekoDiscoDancing)
			Statics.pauseBehaviours = false;
	}
}
