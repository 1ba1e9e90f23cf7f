/*
 * Holds the inspector settings for one consumable item. These cover the layers it reacts to, when
 * it is allowed, its dragging behaviors, and two matching groups of animation, sound, action and
 * behavior fields for the true and false outcomes.
 */
using UnityEngine;
using System;
[Serializable]
public class ConsumableItem {

	public string name;
	public string[] reactToLayers;  
	public bool setDefaultCam;
	public bool allowDuringBugHunt;
	public bool allowDuringPepper;
	public string draggingBhv;
	public string dragBhvMouthOpened;
	
	public string conditionTrue;
	public float animTrueWait;
	public AnimationClip animationTrue;
	public string soundTrue;
	public string monsterSoundTrue;
	public float monsterSoundDelay;
	public GameObject objectTrue;
	public GameObject particleTrue;
	public string actionTrue;
	public string bhvTrue;
	
	public float actionWait;
	
	public float effectDuration;

	public AnimationClip animationFalse;
	public string actionFalse;
	public string soundFalse;
	public string monsterSoundFalse;
	public float monsterRejectSoundDelay;
	public string bhvFalse;

}
