using UnityEngine;
using System;
using System.Collections.Generic;

// An arm or tongue collider: dragging it scrubs myAnimation (MonsterController.AnimateNode).
[Serializable]
public class AnimatedNode : MonoBehaviour
{
	public string actionName = string.Empty;	// "ArmL", "ArmR" or "Tongue"
	public string behaviourName = string.Empty;	// empty: no search behaviour
	public AnimationClip myAnimation;
	public AnimationClip myBackwardsAnimation;	// optional, played when released near the end
	public List<GameObject> myHidingPlaces = new List<GameObject>();
	public Transform myTargetEye;
	public Transform myTargetHead;
}
