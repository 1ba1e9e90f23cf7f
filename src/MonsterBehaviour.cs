/*
 * Applies named monster presets: each BehaviourData bundles eye, eyelid, head, face and
 * browsing-face choices with blink and dance flags, and SetBehaviour finds one by name and applies
 * it part by part. Each enum choice is turned into its member name and matched against string
 * cases in SetEyes, SetHead and SetFace, which forward to MonsterController and shared Statics
 * fields. Start must run first, since it fetches the controller and animation and builds the
 * lookup list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;

using UnityEngine;

/// <summary>
/// Serializable preset with one choice per enum; name is the key SetBehaviour searches for, and the
/// enum member names double as the string cases matched in MonsterBehaviour, so renaming a member
/// makes that choice match no case.
/// </summary>
[Serializable]
public class BehaviourData
{
	public enum Mouth
	{
		Normal,
		Closed,
		Animated,
		Unchanged
	}

	public enum Eyes
	{
		AtFront,
		Browse,
		UpperBrowse,
		Ceiling_1,
		Ceiling_2,
		Room_1,
		Room_2,
		AtPlayer,
		AtRaisingTarget,
		Poked,
		Bug,
		DraggedItem
	}

	public enum Head
	{
		FollowSightStraight,
		FollowSightAway,
		IndependentStraight,
		IndependentAway,
		Ceiling_1,
		Ceiling_2,
		Room_1,
		Room_2,
		AtFront,
		Ceiling_1_Direct,
		AtPlayer_Direct,
		AtFront_Direct,
		AtRaisingTarget,
		Unchanged
	}

	public enum Face
	{
		Default,
		Smile,
		Sad,
		Uu,
		Meh,
		Opened
	}

	public enum Eyelids
	{
		Unchanged,
		Default,
		Open,
		Closed
	}

	public string name;
	public BehaviourData.Mouth mouth;
	public BehaviourData.Eyes eyes;
	public BehaviourData.Eyelids eyelids;
	public float eyelidSpeed;
	public BehaviourData.Head head;
	public BehaviourData.Face face;
	public BehaviourData.Face browsingFace;
	public bool blinking;
	public bool dancing;

	/// <summary>
	/// Overwrites every field except name, so the preset keeps its lookup key while its content
	/// changes.
	/// </summary>
	public virtual void SetBehaviour(
		BehaviourData.Mouth newMouth,
		BehaviourData.Eyes newEyes,
		BehaviourData.Eyelids newEyelids,
		float newEyelidSpeed,
		BehaviourData.Head newHead,
		BehaviourData.Face newFace,
		BehaviourData.Face newBrowsingFace,
		bool newBlinking,
		bool newDancing)
	{
		mouth = newMouth;
		eyes = newEyes;
		eyelids = newEyelids;
		eyelidSpeed = newEyelidSpeed;
		head = newHead;
		face = newFace;
		browsingFace = newBrowsingFace;
		blinking = newBlinking;
		dancing = newDancing;
	}
}

[Serializable]
public class MonsterBehaviour : MonoBehaviour
{
	/// <summary>
	/// Name of the last applied preset; SetBehaviour skips a preset whose name equals it, so
	/// starting empty lets the first call with a non-empty name apply.
	/// </summary>
	public string currentBehaviour = string.Empty;
	public AnimationClip[] faceAnimations;
	private Animation monsterAnimation;
	/// <summary>
	/// SetEyes and SetHead index entries 0 to 3 here and in allBrowseHeadTgts for the Ceiling and
	/// Room choices, so both arrays need at least four entries for those.
	/// </summary>
	public Transform[] allBrowseEyeTgts;
	public Transform[] allBrowseHeadTgts;
	public Transform[] upperBrowseEyeTgts;
	public Transform[] upperBrowseHeadTgts;
	public List<BehaviourData> idleBehaviours = new List<BehaviourData>();
	public BehaviourData defaultBehaviour;
	public BehaviourData mouthSearchBehaviour;
	public BehaviourData eyeSearchBehaviour;
	public BehaviourData camRotateBehaviour;
	public BehaviourData armSearchBehaviour;
	public BehaviourData headSearchBhv;
	public BehaviourData footSearchBhv;
	public BehaviourData bugHuntBhv;
	public BehaviourData bugHuntMopenBhv;
	public BehaviourData smileBhv;
	public BehaviourData fartBhv;
	public BehaviourData itemFollowBhv;
	public BehaviourData itemFollowMouthOpenedBhv;
	public BehaviourData chewingPepperBhv;
	public BehaviourData rainBrowseBhv;
	public BehaviourData firecrakerFollowBhv;
	public BehaviourData sadBhv;
	/// <summary>
	/// Lookup list for SetBehaviour, filled in Start with the idle presets first, then the named
	/// presets.
	/// </summary>
	private List<BehaviourData> allBehaviours = new List<BehaviourData>();
	private int index;
	private MonsterController monsterController;

	/// <summary>
	/// Needs a MonsterController on this object whose monster carries an Animation holding every
	/// face clip under its clip name.
	/// </summary>
	public virtual void Start()
	{
		monsterController = (MonsterController) gameObject.GetComponent(typeof(MonsterController));
		monsterAnimation = (Animation) monsterController.monster.GetComponent(typeof(Animation));
		foreach (AnimationClip faceClip in faceAnimations)
		{
			// Putting every face clip on layer 3 lets the StopSameLayer crossfade in SetFace stop
			// only other face clips.
			monsterAnimation[faceClip.name].blendMode = AnimationBlendMode.Blend;
			monsterAnimation[faceClip.name].layer = 3;
		}
		allBehaviours.Clear();
		IEnumerator idleEnumerator = UnityRuntimeServices.GetEnumerator(idleBehaviours);
		while (idleEnumerator.MoveNext())
		{
			BehaviourData idleBehaviour;
			idleBehaviour = (BehaviourData) RuntimeServices.Coerce(idleEnumerator.Current, typeof(BehaviourData));
			allBehaviours.Add(idleBehaviour);
			UnityRuntimeServices.Update(idleEnumerator, idleBehaviour);
		}
		allBehaviours.Add(mouthSearchBehaviour);
		allBehaviours.Add(eyeSearchBehaviour);
		allBehaviours.Add(camRotateBehaviour);
		allBehaviours.Add(armSearchBehaviour);
		allBehaviours.Add(defaultBehaviour);
		allBehaviours.Add(headSearchBhv);
		allBehaviours.Add(footSearchBhv);
		allBehaviours.Add(bugHuntBhv);
		allBehaviours.Add(bugHuntMopenBhv);
		allBehaviours.Add(smileBhv);
		allBehaviours.Add(fartBhv);
		allBehaviours.Add(itemFollowBhv);
		allBehaviours.Add(itemFollowMouthOpenedBhv);
		allBehaviours.Add(chewingPepperBhv);
		allBehaviours.Add(rainBrowseBhv);
		allBehaviours.Add(firecrakerFollowBhv);
		allBehaviours.Add(sadBhv);
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Applies a preset by name; an unknown name is ignored, and reapplying the current preset does
	/// nothing.
	/// </summary>
	public virtual void SetBehaviour(string behaviourName)
	{
		BehaviourData foundBehaviour = null;
		IEnumerator behaviourEnumerator = UnityRuntimeServices.GetEnumerator(allBehaviours);
		while (behaviourEnumerator.MoveNext())
		{
			BehaviourData behaviour;
			behaviour = (BehaviourData) RuntimeServices.Coerce(behaviourEnumerator.Current, typeof(BehaviourData));
			// The loop does not stop at a match, so with duplicate names the last one in
			// allBehaviours wins, a named preset over an idle one.
			if (behaviour.name == behaviourName)
			{
				foundBehaviour = behaviour;
				UnityRuntimeServices.Update(behaviourEnumerator, behaviour);
			}
		}
		if (RuntimeServices.EqualityOperator(foundBehaviour, null)) return;
		// Because of this guard, switching A to A does not restart the face crossfade or dance
		// coroutine, while A to B to A does.
		if (behaviourName != currentBehaviour)
		{
			currentBehaviour = behaviourName;
			SetMouth(foundBehaviour.mouth.ToString());
			SetEyes(foundBehaviour.eyes.ToString());
			SetEyelids(foundBehaviour.eyelids.ToString(), foundBehaviour.eyelidSpeed);
			SetHead(foundBehaviour.head.ToString());
			SetFace(foundBehaviour.face.ToString(), true);
			SetBrowsingFace(foundBehaviour.browsingFace.ToString());
			// Blinking is a shared static flag, so the preset just applied decides it for every
			// reader of Statics.doBlinking.
			if (foundBehaviour.blinking) Statics.doBlinking = true; else Statics.doBlinking = false;
			// Either branch starts a coroutine on this object's MonsterDance component, which must
			// exist.
			if (foundBehaviour.dancing) StartCoroutine(((MonsterDance) gameObject.GetComponent(typeof(MonsterDance))).StartDance()); else StartCoroutine(((MonsterDance) gameObject.GetComponent(typeof(MonsterDance))).StopDance());
		}
	}

	public virtual void SetMouth(string toMouth)
	{
	}

	/// <summary>
	/// Maps an Eyes member name to a controller call; a name matching no case does nothing.
	/// </summary>
	public virtual void SetEyes(string toEyes)
	{
		switch (toEyes)
		{
		case "AtFront":
		{
			monsterController.SetEyesToFront();
			break;
		}
		case "Poked":
		{
			monsterController.SetEyesToPoked();
			break;
		}
		case "Browse":
		{
			// Both shared Statics target lists are cleared before refilling, so entries from an
			// earlier Browse or UpperBrowse choice do not remain.
			Statics.browseEyeTgts.Clear();
			Statics.browseHeadTgts.Clear();
			int eyeIndex = 0;
			Transform[] eyeTargets = allBrowseEyeTgts;
			while (eyeIndex < eyeTargets.Length)
			{
				Statics.browseEyeTgts.Add(eyeTargets[eyeIndex]);
				eyeIndex += 1;
			}
			int headIndex = 0;
			Transform[] headTargets = allBrowseHeadTgts;
			while (headIndex < headTargets.Length)
			{
				Statics.browseHeadTgts.Add(headTargets[headIndex]);
				headIndex += 1;
			}
			// Browse passes 2 to SetEyesToBrowse, while UpperBrowse passes 0 with the upper target
			// arrays.
			monsterController.SetEyesToBrowse(2f);
			break;
		}
		case "UpperBrowse":
		{
			Statics.browseEyeTgts.Clear();
			Statics.browseHeadTgts.Clear();
			int eyeIndex = 0;
			Transform[] eyeTargets = upperBrowseEyeTgts;
			while (eyeIndex < eyeTargets.Length)
			{
				Statics.browseEyeTgts.Add(eyeTargets[eyeIndex]);
				eyeIndex += 1;
			}
			int headIndex = 0;
			Transform[] headTargets = upperBrowseHeadTgts;
			while (headIndex < headTargets.Length)
			{
				Statics.browseHeadTgts.Add(headTargets[headIndex]);
				headIndex += 1;
			}
			monsterController.SetEyesToBrowse(0f);
			break;
		}
		case "Ceiling_1":
		{
			// Ceiling_1, Ceiling_2, Room_1 and Room_2 select fixed indices 0, 1, 2 and 3 of
			// allBrowseEyeTgts.
			monsterController.SetEyesTo(allBrowseEyeTgts[0]);
			break;
		}
		case "Ceiling_2":
		{
			monsterController.SetEyesTo(allBrowseEyeTgts[1]);
			break;
		}
		case "Room_1":
		{
			monsterController.SetEyesTo(allBrowseEyeTgts[2]);
			break;
		}
		case "Room_2":
		{
			monsterController.SetEyesTo(allBrowseEyeTgts[3]);
			break;
		}
		case "AtPlayer":
		{
			// These cases read their target field once, at call time; reassigning that field later
			// has no effect here until SetEyes runs again.
			monsterController.SetEyesTo(monsterController.playerEyesTarget);
			break;
		}
		case "AtRaisingTarget":
		{
			monsterController.SetEyesTo(Statics.raisingTarget_Eye);
			break;
		}
		case "Bug":
		{
			monsterController.SetEyesTo(Statics.currentFlyingBug);
			break;
		}
		case "DraggedItem":
		{
			monsterController.SetEyesTo(Statics.guiItemTarget);
			break;
		}
		case "Unchanged":
		{
			return;
		}
		}
	}

	public virtual void SetEyelids(string toEyelids, float eyelidTranstionSpeed)
	{
		monsterController.SetEyelidsTo(toEyelids, eyelidTranstionSpeed);
	}

	/// <summary>
	/// Each case sets the head mode or target, then starts a SetHeadSwingTo coroutine; the Ceiling
	/// cases index allBrowseHeadTgts as SetEyes does.
	/// </summary>
	public virtual void SetHead(string toHead)
	{
		switch (toHead)
		{
		case "FollowSightStraight":
		{
			monsterController.SetHeadDirectionStraight();
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "FollowSightAway":
		{
			monsterController.SetHeadDirectionAway();
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "IndependentStraight":
		{
			monsterController.SetHeadDirIndependentStraight();
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "IndependentAway":
		{
			monsterController.SetHeadDirIndependentAway();
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "Ceiling_1":
		{
			monsterController.SetHeadDirTo(allBrowseHeadTgts[0]);
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "Ceiling_2":
		{
			monsterController.SetHeadDirTo(allBrowseHeadTgts[1]);
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "Room_1":
		{
			monsterController.SetHeadDirTo(allBrowseHeadTgts[2]);
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "Room_2":
		{
			monsterController.SetHeadDirTo(allBrowseHeadTgts[3]);
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "AtFront":
		{
			monsterController.SetHeadDirTo(monsterController.staticTargetFront);
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "Ceiling_1_Direct":
		{
			monsterController.SetHeadDirectTo(allBrowseHeadTgts[0]);
			StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
			break;
		}
		case "AtPlayer_Direct":
		{
			monsterController.SetHeadDirectTo(monsterController.playerHeadTarget);
			// Only AtPlayer_Direct passes a negative value, -0.005; AtFront_Direct and
			// AtRaisingTarget pass 0 and every other case 0.05.
			StartCoroutine(monsterController.SetHeadSwingTo(-0.005f));
			break;
		}
		case "AtFront_Direct":
		{
			monsterController.SetHeadDirectTo(monsterController.staticTargetFront);
			StartCoroutine(monsterController.SetHeadSwingTo(0f));
			break;
		}
		case "AtRaisingTarget":
		{
			monsterController.SetHeadDirectTo(Statics.raisingTarget_Head);
			StartCoroutine(monsterController.SetHeadSwingTo(0f));
			break;
		}
		// Unchanged, like any unmatched name, lands here and leaves the head as it is.
		default:
		{
			break;
		}
		}
	}

	public virtual void SetBrowsingFace(string toFace)
	{
		Statics.browsingFace = toFace;
	}

	/// <summary>
	/// Default, Smile, Sad, Uu and Meh pick clips 0 to 4 of faceAnimations and set the mouth mode;
	/// every case except Uu also starts RewindMouthBlendshapes.
	/// </summary>
	public virtual void SetFace(string toFace, bool setAsCurrent)
	{
		AnimationClip faceClip = null;
		switch (toFace)
		{
		case "Default":
		{
			faceClip = faceAnimations[0];
			monsterController.SetMouthToClosed();
			StartCoroutine(monsterController.RewindMouthBlendshapes());
			break;
		}
		case "Smile":
		{
			faceClip = faceAnimations[1];
			monsterController.SetMouthToNormal();
			StartCoroutine(monsterController.RewindMouthBlendshapes());
			break;
		}
		case "Sad":
		{
			faceClip = faceAnimations[2];
			monsterController.SetMouthToNormal();
			StartCoroutine(monsterController.RewindMouthBlendshapes());
			break;
		}
		case "Uu":
		{
			faceClip = faceAnimations[3];
			monsterController.SetMouthToNormal();
			break;
		}
		case "Meh":
		{
			faceClip = faceAnimations[4];
			monsterController.SetMouthToNormal();
			StartCoroutine(monsterController.RewindMouthBlendshapes());
			break;
		}
		case "Opened":
		{
			// Opened has no clip, so after opening the mouth it skips the crossfade below and
			// leaves Statics.currentFace unchanged.
			faceClip = null;
			monsterController.SetMouthToOpen();
			StartCoroutine(monsterController.RewindMouthBlendshapes());
			break;
		}
		default:
		{
			break;
		}
		}
		// currentFace is recorded only when a clip was chosen and setAsCurrent is true; an
		// unmatched name changes nothing at all.
		if (faceClip != null)
		{
			if (setAsCurrent) Statics.currentFace = toFace;
			monsterAnimation[faceClip.name].speed = 1f;
			// Speed is reset to 1 before crossfading over 0.2 seconds, which stops the other face
			// clips on layer 3.
			monsterAnimation.CrossFade(faceClip.name, 0.2f, PlayMode.StopSameLayer);
		}
	}

	/// <summary>
	/// Plays the Uu clip without changing the mouth mode or Statics.currentFace.
	/// </summary>
	public virtual void PlayTestFace()
	{
		AnimationClip faceClip = faceAnimations[3];
		monsterAnimation[faceClip.name].speed = 1f;
		monsterAnimation.CrossFade(faceClip.name, 0.2f, PlayMode.StopSameLayer);
	}

	public virtual void Main()
	{
	}
}
