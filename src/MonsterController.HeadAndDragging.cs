/*
 * Animates the creature's head, eyes, jaw and tongue, plays its startup sequence, and turns touch
 * input into stretches, pokes and nudges of mouth, eye, polyp and toe nodes. Most motion runs as
 * coroutines coordinated through shared flags in Statics. Each such coroutine sets its stop flag,
 * yields one frame so an earlier run of the same kind sees the flag and quits, then clears the
 * flag and blends toward its target. A blend that finishes without interruption hands off to a
 * follow field that Update copies every frame, and Statics.stopWhiles aborts every loop. Input
 * arrives as Clicked, then DragNode once per frame, then ReleaseNode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class MonsterController : MonoBehaviour
{
	/// <summary>
	/// Waits delay seconds, then loops until StopEyeBrowse or stopWhiles, each pass choosing a
	/// random look and holding it for a random time. Both waits re-check the flags every frame, so
	/// stopping takes effect within one frame.
	/// </summary>
	public virtual IEnumerator DoEyeBrowse(float delay)
	{
		Statics.eyesBrowsing = true;
		Statics.browseAways = 0;
		float additionalWait = 0;
		float timer = delay;
		while (!(timer <= 0) && Statics.eyesBrowsing && !Statics.stopWhiles)
		{
			timer = timer - Time.deltaTime;
			yield return null;
		}
		while (Statics.eyesBrowsing && !Statics.stopWhiles)
		{
			// browseAways counts picks other than index 0; after two of them the else branch looks
			// to the front once and resets the count, so the eyes never wander more than twice in
			// a row.
			if (Statics.browseAways < 2)
			{
				int randomTgt;
				randomTgt = UnityEngine.Random.Range(0, Statics.browseEyeTgts.Count);
				if (randomTgt != 0) Statics.browseAways++;
				monsterBehaviour.SetFace(Statics.browsingFace, false);
				StartCoroutine_Auto(ChangeEyeTarget(Statics.browseEyeTgts[randomTgt], 0.2f, 2f));
				// When the head is not independent, the eye list's index is reused for the head
				// list, so browseHeadTgts needs at least as many entries as browseEyeTgts.
				if (Statics.headIndependent) randomTgt = UnityEngine.Random.Range(0, Statics.browseHeadTgts.Count);
				StartCoroutine_Auto(ChangeHeadOffsetTgt(Statics.browseHeadTgts[randomTgt], 0.2f));
				additionalWait = 0;
			}
			else
			{
				monsterBehaviour.SetFace(Statics.currentFace, true);
				StartCoroutine_Auto(ChangeEyeTarget(staticTargetFront, 0.2f, 2f));
				Statics.browseAways = 0;
				if (Statics.headIndependent)
				{
					int randomTgt;
					randomTgt = UnityEngine.Random.Range(0, Statics.browseHeadTgts.Count);
					StartCoroutine_Auto(ChangeHeadOffsetTgt(Statics.browseHeadTgts[randomTgt], 0.2f));
				}
				else StartCoroutine_Auto(ChangeHeadOffsetTgt(staticTargetFront, 0.2f));
				// The front-facing look is held two seconds longer than a browse look.
				additionalWait = 2;
			}
			float randomWait;
			randomWait = UnityEngine.Random.Range(0.4f, 2f);
			// Hold time is a random 0.4 to 2 seconds plus the extra, e.g. 1.1 + 2 = 3.1 seconds
			// after a return to front.
			timer = randomWait + additionalWait;
			while (!(timer <= 0) && Statics.eyesBrowsing && !Statics.stopWhiles)
			{
				timer = timer - Time.deltaTime;
				yield return null;
			}
			yield return null;
		}
	}
	public virtual void StopEyeBrowse()
	{
		// DoEyeBrowse checks this flag every frame and exits on its next step.
		if (Statics.eyesBrowsing) Statics.eyesBrowsing = false;
	}
	/// <summary>
	/// This method and the three after it differ only in the mirror direction passed in (-1 or 1)
	/// and in whether later browsing moves the head separately from the eyes.
	/// </summary>
	public virtual void SetHeadDirectionStraight()
	{
		StartCoroutine_Auto(SetHeadEyeFollowDirection(-1f));
		Statics.headIndependent = false;
		StartCoroutine_Auto(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine_Auto(ChangeHeadOffsetTgt(staticTargetFront, 0.2f));
	}
	public virtual void SetHeadDirectionAway()
	{
		StartCoroutine_Auto(SetHeadEyeFollowDirection(1f));
		Statics.headIndependent = false;
		StartCoroutine_Auto(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine_Auto(ChangeHeadOffsetTgt(staticTargetFront, 0.2f));
	}
	public virtual void SetHeadDirIndependentStraight()
	{
		StartCoroutine_Auto(SetHeadEyeFollowDirection(-1f));
		Statics.headIndependent = true;
		StartCoroutine_Auto(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine_Auto(ChangeHeadOffsetTgt(staticTargetFront, 0.2f));
	}
	public virtual void SetHeadDirIndependentAway()
	{
		StartCoroutine_Auto(SetHeadEyeFollowDirection(1f));
		Statics.headIndependent = true;
		StartCoroutine_Auto(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine_Auto(ChangeHeadOffsetTgt(staticTargetFront, 0.2f));
	}
	/// <summary>
	/// Like the independent-straight setup, but the head offset goes to the given transform instead
	/// of the front target.
	/// </summary>
	public virtual void SetHeadDirTo(Transform toTarget)
	{
		StartCoroutine_Auto(SetHeadEyeFollowDirection(-1f));
		Statics.headIndependent = true;
		StartCoroutine_Auto(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine_Auto(ChangeHeadOffsetTgt(toTarget, 0.2f));
	}
	public virtual void SetHeadDirectTo(Transform toTarget)
	{
		// Setting stopHeadDirTgting ends any running SetHeadEyeFollowDirection before it can
		// switch headFollowEyes back on, so Update stops steering headUp.y from the eyes.
		Statics.headFollowEyes = false;
		Statics.stopHeadDirTgting = true;
		StraightenHeadUp();
		StartCoroutine_Auto(ChangeHeadDirectTarget(toTarget, 0.2f));
	}
	/// <summary>
	/// lerp grows by 0.8 per second and is also the Slerp factor on the current position, so the
	/// move eases in and ends after about 1.25 seconds, when lerp passes 1.
	/// </summary>
	public virtual IEnumerator ChangeHeadDirectTarget(Transform toTarget, float time)
	{
		Statics.stopHeadTgting = true;
		yield return null;
		// Clears the follow target so Update stops snapping headTgt while this blend runs.
		headTgtToFollow = null;
		Statics.stopHeadTgting = false;
		float lerp = 0;
		while (!(lerp > 1) && !Statics.stopHeadTgting && !Statics.stopWhiles)
		{
			lerp = lerp + Time.deltaTime * 0.8f;
			headTgt.position = Vector3.Slerp(headTgt.position, toTarget.position, lerp);
			yield return null;
		}
		// Only an uninterrupted blend hands the target to Update for per-frame following; an
		// interrupted one leaves headTgt wherever it stopped.
		if (!Statics.stopHeadTgting && !(lerp < 1) && !Statics.stopWhiles) headTgtToFollow = toTarget;
	}
	/// <summary>
	/// Blends headSwingInfluence with the same stop-flag handshake and 0.8 per second rate as the
	/// target blends above.
	/// </summary>
	public virtual IEnumerator SetHeadSwingTo(float swingTo)
	{
		Statics.stopHeadSwingChange = true;
		yield return null;
		Statics.stopHeadSwingChange = false;
		float lerp = 0;
		while (!(lerp > 1) && !Statics.stopHeadSwingChange && !Statics.stopWhiles)
		{
			lerp = lerp + Time.deltaTime * 0.8f;
			headSwingInfluence = Mathf.Lerp(headSwingInfluence, swingTo, lerp);
			yield return null;
		}
	}
	public virtual void StraightenHeadUp()
	{
	}
	/// <summary>
	/// Blends the mirror factor and headUp.y together; retargetingHeadY keeps Update from moving
	/// headUp.y during the blend.
	/// </summary>
	public virtual IEnumerator SetHeadEyeFollowDirection(float to)
	{
		Statics.retargetingHeadY = true;
		Statics.stopHeadDirTgting = true;
		yield return null;
		// Set again after the yield because an interrupted earlier run sets it false as it exits,
		// which happens during this frame's wait.
		Statics.retargetingHeadY = true;
		Statics.stopHeadDirTgting = false;
		float lerp = 0;
		while (!(lerp > 1) && !Statics.stopHeadDirTgting && !Statics.stopWhiles)
		{
			lerp = lerp + Time.deltaTime * 0.8f;
			Statics.mirrorHeadRot = Mathf.Lerp(Statics.mirrorHeadRot, to, lerp);
			// Uses the same goal as Update's eye-following branch, so the hand-off to Update at
			// the end does not jump.
			headUp.y = Mathf.Lerp(headUp.y, -eyeTgt.position.x * headSwingInfluence, lerp);
			yield return null;
		}
		// headFollowEyes is switched on only when no newer call or SetHeadDirectTo interrupted the
		// blend.
		if (!Statics.stopHeadDirTgting) Statics.headFollowEyes = true;
		Statics.retargetingHeadY = false;
	}
	public virtual void Update()
	{
		// Debug materials are swapped only when the watched value has changed since the last
		// frame.
		if (debuggingControl && Statics.canControl != canControlLastTime)
		{
			if (Statics.canControl == 0) debugControlSphere.renderer.material = debugMat2;
			else debugControlSphere.renderer.material = debugMat3;
			canControlLastTime = Statics.canControl;
		}
		if (debuggingBehaviourPlay && Statics.pauseBehaviours != pauseBehavioursLastTime)
		{
			if (!Statics.pauseBehaviours) debugBhvSphere.renderer.material = debugMat2;
			else debugBhvSphere.renderer.material = debugMat3;
			pauseBehavioursLastTime = Statics.pauseBehaviours;
		}
		if (eyeTgtFollow != null) eyeTgt.position = eyeTgtFollow.position;
		if (headOffsetTgtToFollow != null) headEyeOffsetTgt.position = headOffsetTgtToFollow.position;
		// Random blinks are skipped while a blink or eyelid change is running and during the mouth
		// release sequence.
		if (!Statics.blinking && Statics.eyeStateFinished && !Statics.mouthReleaseSequenceInProgress && Statics.doBlinking)
		{
			int a;
			// Range with int bounds excludes the upper one, giving 0 to eyeBlinkRandomMax + 2;
			// only 1 and 2 blink, so with a maximum of 97 each frame has a 2 in 100 chance, half
			// single and half double.
			a = UnityEngine.Random.Range(0, eyeBlinkRandomMax + 3);
			if (a == 1) Blink(1);
			else if (a == 2) Blink(2);
		}
		if (headTgtToFollow != null) headTgt.position = headTgtToFollow.position;
		// Following eyes moves headUp.y at up to 4 units per second toward the mirrored eye x;
		// otherwise it relaxes to 0 at 2 per second. Neither branch runs while
		// SetHeadEyeFollowDirection is blending.
		if (Statics.headFollowEyes && !Statics.retargetingHeadY) headUp.y = Mathf.MoveTowards(headUp.y, -eyeTgt.position.x * headSwingInfluence, Time.deltaTime * 4);
		else if (!Statics.retargetingHeadY && headUp.y != 0)
		{
			headUp.y = Mathf.MoveTowards(headUp.y, 0, Time.deltaTime * 2);
		}
	}
	/// <summary>
	/// speed sets how fast lerp grows, so the blend lasts about 1/speed seconds. A null target
	/// still stops any running jaw blend and clears the follow target, leaving the jaw where it is.
	/// </summary>
	public virtual IEnumerator ChangeJawTarget(Transform toTarget, float speed)
	{
		Statics.stopJawTgting = true;
		yield return null;
		jawTgtFollow = null;
		Statics.stopJawTgting = false;
		float lerp = 0;
		if (toTarget != null)
		{
			while (!Statics.stopJawTgting && !(lerp > 1) && !Statics.stopWhiles)
			{
				lerp = lerp + Time.deltaTime * speed;
				jawDriver.position = Vector3.Slerp(jawDriver.position, toTarget.position, lerp);
				// Rotation is blended along with position, unlike the head target, which moves
				// only in position.
				jawDriver.rotation = Quaternion.Slerp(jawDriver.rotation, toTarget.rotation, lerp);
				yield return null;
			}
			if (!Statics.stopJawTgting && !(lerp < 1) && !Statics.stopWhiles) jawTgtFollow = toTarget;
		}
	}
	public virtual void Blink(int numberOfBlinks)
	{
		// Blinking is refused until the previous eyelid state finishes and while an eye is being
		// stretched, so a blink never overrides a drag.
		if (Statics.eyeStateFinished && !Statics.stopWhiles && !Statics.eyeStretched)
		{
			StartCoroutine_Auto(WiggleDilation());
			foreach (Eye scr in eyeScripts)
			{
				if (scr.gameObject.activeSelf)
				{
					StartCoroutine_Auto(scr.Blink(numberOfBlinks, blinkingSpeed));
				}
			}
		}
	}
	/// <summary>
	/// Mouth and tongue clips blend on layer 3 above the base animation. Tongue speed 0 keeps the
	/// clip from advancing by itself, so AnimateTongue can set its normalizedTime directly.
	/// </summary>
	public virtual void SetAnimations()
	{
		monsterAnimation[mouthOpenAnimation.name].blendMode = AnimationBlendMode.Blend;
		monsterAnimation[mouthCloseAnimation.name].blendMode = AnimationBlendMode.Blend;
		monsterAnimation[tongueIn_OutAnimation.name].blendMode = AnimationBlendMode.Blend;
        monsterAnimation[mouthOpenAnimation.name].layer = 3;
        monsterAnimation[mouthCloseAnimation.name].layer = 3;
        monsterAnimation[tongueIn_OutAnimation.name].layer = 3;
        monsterAnimation[tongueIn_OutAnimation.name].speed = 0;
	}
	public virtual IEnumerator SetStartupAnimations()
	{
		int a;
		for (a = 0; a < startupAnimations.Length; a++)
		{
            AnimationClip anim = startupAnimations[a];
			// The huge speed makes each startup clip reach its end almost at once; the loop then
			// waits until it stops playing before starting the next.
			monsterAnimation[anim.name].speed = 200000;
			monsterAnimation.Play(anim.name);
			while (monsterAnimation.isPlaying && !Statics.stopWhiles) yield return null;
		}
		foreach (Eye scr in eyeScripts)
		{
			if (scr.gameObject.activeSelf)
			{
				StartCoroutine_Auto(scr.SetEyelidState("Default", 200f));
			}
		}
		while (!Statics.eyeStateFinished && !Statics.stopWhiles) yield return null;
		Statics.headTgtOffset = 0;
		MonsterReady();
	}
	/// <summary>
	/// Runs once after startup. It records the rest positions that later drags are measured from,
	/// hands input to InputController, registers with HideAndSeek and increments canControl.
	/// </summary>
	public virtual void MonsterReady()
	{
		GameObject lights;
		lights = GameObject.Find("_Lights");
		lights.transform.parent = Camera.main.transform;
		// The lights are parented to the main camera at a fixed local offset, so they move with
		// the view from here on.
		lights.transform.localPosition = new Vector3(-0.2505193f, 0.1798477f, 13.15568f);
		lights.transform.localEulerAngles = Vector3.zero;
		inputController.InputReady();
		monsterReady = true;
		SetMouthNodesOriginalPositions();
		SetEyesNodesOriginalPositions();
		SetPolypNodesOriginalPositions();
		SetToeNodesOriginalPositions();
		StartCoroutine_Auto(guiControl.MonsterReady());
		dynamicPolyp.SetupParticles();
		// Behaviours start paused when the scripted tutorial stat is still zero.
		if (UberManager.stats[(int)(Stat.everSeenScriptedTutorial)] == 0) Statics.pauseBehaviours = true;
		((HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek))).monsterController = this;
		CheckForCustomSkin();
		Statics.canControl++;
	}
	/// <summary>
	/// Looks up collaborators by scene object name; the drag, audio and UI methods here rely on
	/// these fields.
	/// </summary>
	public virtual void GetVars()
	{
		monsterAnimation = monster.GetComponent(typeof(Animation)) as Animation;
		inputController = GameObject.Find("UI Root").GetComponent(typeof(InputController)) as InputController;
		hideAndSeek = GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek)) as HideAndSeek;
		monsterAudio = gameObject.GetComponent(typeof(MonsterAudio)) as MonsterAudio;
		guiControl = GameObject.Find("UI Root").GetComponent(typeof(GUI_Control)) as GUI_Control;
	}
	/// <summary>
	/// direction 1 plays the tongue clip forward; any other value plays it backward. With speed 3 a
	/// full pass takes about a third of a second.
	/// </summary>
	public virtual IEnumerator AnimateTongue(float direction, float speed)
	{
		// Set before the yield so DragNode, which checks tongueIn every frame, does not start this
		// coroutine again while it waits.
		if (direction == 1) Statics.tongueIn = true;
		Statics.stopAnimatingTongue = true;
		yield return null;
		Statics.stopAnimatingTongue = false;
		monsterAnimation.Play(tongueIn_OutAnimation.name);
		if (direction == 1)
		{
			Statics.tongueIn = true;
			while (!Statics.stopAnimatingTongue && monsterAnimation[tongueIn_OutAnimation.name].normalizedTime < 1)
			{
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = monsterAnimation[tongueIn_OutAnimation.name].normalizedTime + Time.deltaTime * speed;
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = Mathf.Clamp(monsterAnimation[tongueIn_OutAnimation.name].normalizedTime, 0, 1);
				yield return null;
			}
		}
		else
		{
			while (!Statics.stopAnimatingTongue && monsterAnimation[tongueIn_OutAnimation.name].normalizedTime > 0)
			{
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = monsterAnimation[tongueIn_OutAnimation.name].normalizedTime - Time.deltaTime * speed;
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = Mathf.Clamp(monsterAnimation[tongueIn_OutAnimation.name].normalizedTime, 0, 1);
				yield return null;
			}
			// tongueIn is cleared only when the retraction was not cut short by a newer call.
			if (!Statics.stopAnimatingTongue) Statics.tongueIn = false;
		}
		// Leaves the stop flag raised so no loop of an earlier run can continue.
		Statics.stopAnimatingTongue = true;
	}
	public virtual void DragNode(GameObject draggedObj, int draggedIndex, Vector3 originalPos, Vector3 dragPos, float dragDistance
		, Vector2 screenDragVector)
	{
		Statics.nodeStretched = draggedObj;
		// The stretch sound plays while the drag distance changes by more than 0.01 between calls
		// and pauses when the finger holds still; it is skipped until a drag has begun.
		if (Statics.dragging)
		{
			if (Mathf.Abs(dragDistance - lastDragDistance) > 0.01f) monsterAudio.PlayStretch();
			else monsterAudio.PauseStretch();
		}
		lastDragDistance = dragDistance;
		// Each body part branch writes dragDistanceNormalized as half the drag distance and keeps
		// fingerEyeTgt under the finger. The first call of a drag, detected by dragTriggered, also
		// runs one-time setup.
		if (draggedObj != null && draggedObj.layer == (int)Layers.Mouth && !Statics.mouthClosed)
		{
			// The tongue comes out once the mouth is pulled more than 0.5.
			if (!(dragDistance <= 0.5f) && !Statics.tongueIn && !Statics.mouthClosed) StartCoroutine_Auto(AnimateTongue(1, 3));
			Statics.dragDistanceNormalized = dragDistance / 2;
			if (!Statics.dragTriggered)
			{
				Statics.dragging = true;
				fingerEyeTgt.position = new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
				StartCoroutine_Auto(ChangeEyeTarget(fingerEyeTgt, 0.05f, 2));
				Statics.mouthStretched = true;
				Statics.dragTriggered = true;
			}
			fingerEyeTgt.position = new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
			Vector3 dragVector;
			dragVector = new Vector3(dragPos.x, dragPos.y, dragPos.z) - originalPos;
			lipsNodeScripts[draggedIndex].MoveNode(dragVector, 1, dragDistance * mouthNodeRotAmt);
			int incrementalIndex;
			incrementalIndex = 1;
			// Lip nodes form a ring: each step moves one node on each side with a weight from
			// lipsCurve. With 12 nodes, dragging index 11 at step 2 moves index 1 (13 - 12) and
			// index 9; from index 0 at step 1 the other side wraps to 11.
			while (incrementalIndex <= lipsInfluence)
			{
                int nextIndex;
				nextIndex = draggedIndex + incrementalIndex;
                int lastIndex;
				lastIndex = draggedIndex - incrementalIndex;
                // Wrapping subtracts or adds the count only once, so lipsInfluence must be smaller
                // than lipNodesCount.
                if (nextIndex >= lipNodesCount)
				{
					nextIndex -= lipNodesCount;
				}
				if (lastIndex < 0) lastIndex = lipNodesCount + lastIndex;
                float influenceMultiplier;
				influenceMultiplier = lipsCurve.Evaluate(incrementalIndex * 1f / lipsInfluence);
				lipsNodeScripts[nextIndex].MoveNode(dragVector, influenceMultiplier, dragDistance * mouthNodeRotAmt);
				lipsNodeScripts[lastIndex].MoveNode(dragVector, influenceMultiplier, dragDistance * mouthNodeRotAmt);
				incrementalIndex++;
			}
			if (Statics.tutorialActive)((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneMouthStretchTut();
		}
		else if (draggedObj != null && draggedObj.layer == (int)Layers.Eyes && eyeScripts[draggedIndex].eyePoked)
		{
			Statics.dragDistanceNormalized = dragDistance / 2;
			if (!Statics.dragTriggered)
			{
				Statics.dragging = true;
				fingerEyeTgt.position = new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
				StartCoroutine_Auto(ChangeEyeTarget(fingerEyeTgt, 0.05f, 2));
				Statics.eyeStretched = true;
				// Other eyes are opened when the stretch begins.
				OpenOtherEyes(draggedIndex);
				Statics.dragTriggered = true;
			}
			fingerEyeTgt.position = new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
			Vector3 dragVector;
			dragVector = new Vector3(dragPos.x, dragPos.y, dragPos.z) - originalPos;
			eyeScripts[draggedIndex].MoveEyelids(dragVector, 1, dragVector.magnitude * eyelidNodeRotAmt, screenDragVector);
		}
		else if (draggedObj != null && draggedObj.layer == (int)Layers.Polyps)
		{
			Statics.dragging = true;
			Statics.dragDistanceNormalized = dragDistance / 2;
			if (!Statics.dragTriggered)
			{
				Statics.dragTriggered = true;
			}
			fingerEyeTgt.position = new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
			Vector3 dragVector;
			dragVector = new Vector3(dragPos.x, dragPos.y, dragPos.z) - originalPos;
			polypNodeScripts[draggedIndex].MoveNode(dragVector, 1, 0);
		}
		else if (draggedObj != null && draggedObj.layer == (int)Layers.Toes)
		{
			Statics.dragging = true;
			Statics.dragDistanceNormalized = dragDistance / 2;
			if (!Statics.dragTriggered)
			{
				Statics.toeStretched = true;
				Statics.dragTriggered = true;
			}
			// The tutorial step is reported on every drag frame, not only the first.
			if (Statics.tutorialActive)((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneToesTut(draggedObj);
			fingerEyeTgt.position = new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
			Vector3 dragVector;
			dragVector = new Vector3(dragPos.x, dragPos.y, dragPos.z) - originalPos;
			toeNodeScripts[draggedIndex].MoveNode(dragVector, 1, dragDistance * toeNodeRotAmt);
		}
	}
	public virtual void Clicked(GameObject clickedObj)
	{
		// Resetting this makes the first DragNode of a new press compare against zero.
		lastDragDistance = 0;
		if (clickedObj.layer == (int)Layers.Mouth || clickedObj.layer == (int)Layers.MouthCloser)
		{
			if (!Statics.mouthClosed)
			{
				openDanceTimer = 0;
				StartCoroutine_Auto(((MonsterDance)gameObject.GetComponent(typeof(MonsterDance))).StopDance());
			}
		}
		else if (clickedObj.layer == (int)Layers.Eyes)
		{
			SetEyesNodesOriginalPositions();
			// An unpoked eye is poked on press; ignoreEyeRelease then stops the matching release
			// from poking it a second time.
			if (clickedObj.GetComponent<Eye>().eyePoked == false)
			{
				StartCoroutine_Auto(PokeEye(clickedObj));
				laughTimer = 0;
				ignoreEyeRelease = true;
			}
		}
		else if (clickedObj.layer == (int)Layers.Polyps) clickedObj.GetComponent<Node>().SetOriginalPos();
		else if (clickedObj.layer == (int)Layers.Toes) clickedObj.GetComponent<Node>().SetOriginalPos();
	}
	public virtual void ReleaseNode(GameObject releasedObj, object dragged, float dragDistance)
	{
		Statics.dragging = false;
		if (releasedObj != null)
		{
			// dragged arrives as a plain object and is converted with Boo's truthiness rules;
			// false means a tap.
			if (!RuntimeServices.ToBool(dragged))
			{
				if (releasedObj.layer == (int)Layers.Mouth || releasedObj.layer == (int)Layers.MouthCloser)
				{
					StartCoroutine_Auto(MouthOpenClose());
					laughTimer = 0;
				}
				else if (releasedObj.layer == (int)Layers.Eyes)
				{
					// A tap on an already poked eye pokes again on release, unless this same press
					// did the first poke.
					if (releasedObj.GetComponent<Eye>().eyePoked && !ignoreEyeRelease)
					{
						StartCoroutine_Auto(PokeEye(releasedObj));
						laughTimer = 0;
					}
					ignoreEyeRelease = false;
				}
				else if (releasedObj.layer == (int)Layers.AnimNode)
				{
					Statics.animatingNode = false;
					StartCoroutine_Auto(NudgeAnimatedNode((AnimatedNode)releasedObj.GetComponent(typeof(AnimatedNode)), 0.26f));
					laughTimer = 0;
				}
				else if (releasedObj.layer == (int)Layers.Polyps)
				{
					NudgePolypNode(releasedObj);
					if (Statics.tutorialActive)((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DonePolypTut();
				}
				else if (releasedObj.layer == (int)Layers.Toes) StartCoroutine_Auto(NudgeToeNode(releasedObj));
			}
			else if (RuntimeServices.ToBool(dragged))
			{
				// A drag on the mouth springs the lips back if it stretched them; a drag that
				// started on a closed mouth toggles it like a tap.
				if (releasedObj.layer == (int)Layers.Mouth && Statics.mouthStretched) ReleaseMouthStretch(dragDistance);
				else if (releasedObj.layer == (int)Layers.Mouth && !Statics.mouthStretched && Statics.mouthClosed)
				{
					StartCoroutine_Auto(MouthOpenClose());
					laughTimer = 0;
				}
				else if (releasedObj.layer == (int)Layers.Eyes && Statics.eyeStretched)
				{
					StartCoroutine_Auto(ReleaseEyeStretch());
					ignoreEyeRelease = false;
				}
				else if (releasedObj.layer == (int)Layers.AnimNode)
				{
					StartCoroutine_Auto(ReleaseAnimatedNode((AnimatedNode)releasedObj.GetComponent(typeof(AnimatedNode))));
					laughTimer = 0;
				}
				else if (releasedObj.layer == (int)Layers.Eyes && !Statics.eyeStretched)
				{
					StartCoroutine_Auto(PokeEye(releasedObj));
					laughTimer = 0;
				}
				else if (releasedObj.layer == (int)Layers.Polyps)
				{
					ReleasePolypStretch(releasedObj);
					if (Statics.tutorialActive)((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DonePolypTut();
				}
				else if (releasedObj.layer == (int)Layers.Toes) ReleaseToeStretch(releasedObj);
			}
		}
	}
	public virtual void NudgePolypNode(GameObject polypObj)
	{
		StartCoroutine_Auto(((Node)polypObj.GetComponent(typeof(Node))).Nudge(12, polypSpringSpeed, mouthSpringCurve, Vector3.zero));
	}
	/// <summary>
	/// toeStretched stays true for the whole nudge, since this coroutine waits for the node's nudge
	/// to finish.
	/// </summary>
	public virtual IEnumerator NudgeToeNode(GameObject toeObj)
	{
		Statics.toeStretched = true;
		Statics.nodeStretched = toeObj;
		yield return StartCoroutine_Auto(((Node)toeObj.GetComponent(typeof(Node))).Nudge(6, toeSpringSpeed, toeSpringCurve, -Vector3.up));
		Statics.toeStretched = false;
	}
	public virtual void ReleasePolypStretch(GameObject releasedPolyp)
	{
		monsterAudio.StopAll();
		StartCoroutine_Auto(((Node)releasedPolyp.GetComponent(typeof(Node))).ReleaseStretch(polypSpringSpeed, mouthSpringCurve));
	}
	public virtual void ReleaseToeStretch(GameObject releasedToe)
	{
		monsterAudio.StopAll();
		StartCoroutine_Auto(((Node)releasedToe.GetComponent(typeof(Node))).ReleaseStretch(toeSpringSpeed, toeSpringCurve));
		Statics.toeStretched = false;
	}
	/// <summary>
	/// The release sequence flag stops random blinks in Update until SlapMouth finishes. Every lip
	/// node springs back, not only the ones that moved.
	/// </summary>
	public virtual void ReleaseMouthStretch(float dragDistance)
	{
		if (!Statics.waitingForOpenDance) StartCoroutine_Auto(WaitForOpenDance());
		Statics.mouthReleaseSequenceInProgress = true;
		monsterAudio.StopAll();
		if (Statics.tongueIn) StartCoroutine_Auto(AnimateTongue(-1, 3));
		foreach (Node scr in lipsNodeScripts)
		{
			StartCoroutine_Auto(scr.ReleaseStretch(mouthSpringSpeed, mouthSpringCurve));
		}
		StartCoroutine_Auto(SlapMouth(dragDistance));
		Statics.mouthStretched = false;
	}
	/// <summary>
	/// Closes every eye, wiggles them and waits for the head bob. Afterwards it clears the release
	/// flag and returns active eyes to their default lids, but only if stopWhiles was not raised.
	/// </summary>
	public virtual IEnumerator SlapMouth(float dragDistance)
	{
		monsterAudio.PlaySlap();
		foreach (Eye scr in eyeScripts)
		{
			StartCoroutine_Auto(scr.CloseEye(blinkingSpeed));
		}
		WiggleEyes(2f, 0.7f);
		yield return StartCoroutine_Auto(HeadBob(dragDistance, true));
		if (!Statics.stopWhiles)
		{
			Statics.mouthReleaseSequenceInProgress = false;
			foreach (Eye scr2 in eyeScripts)
			{
				if (scr2.gameObject.activeSelf)
				{
					StartCoroutine_Auto(scr2.SetEyelidState("Default", blinkingSpeed));
				}
			}
		}
	}
	/// <summary>
	/// Runs lerp from 0 to 1 in two halves and switches the gaze to the front between them when
	/// straightenSight is set. Head offset and swing are scaled by 1 + curve × dragDistance ×
	/// intensity, and the belly by a seventh of that. With curve 0.5, distance 2 and intensity 1,
	/// head values double and the belly grows by about 14 percent.
	/// </summary>
	public virtual IEnumerator HeadBob(float dragDistance, bool straightenSight)
	{
		float lerp = 0;
		Vector3 bellyPos;
		while (!(lerp >= 0.5f) && !Statics.stopWhiles)
		{
			lerp = lerp + Time.deltaTime * headBobSpeed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			headOffsetAmt = initialHeadOffset * (1 + headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity);
			headSwingInfluence = initialHeadSwing * (1 + headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity);
			bellyPos = belly.localPosition;
			bellyPos.x = initialBellyPos * (1 + headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity / 7);
			belly.localPosition = bellyPos;
			yield return null;
		}
		if (straightenSight) StartCoroutine_Auto(ChangeEyeTarget(staticTargetFront, 0.05f, 2));
		while (!(lerp >= 1) && !Statics.stopWhiles)
		{
			lerp = lerp + Time.deltaTime * headBobSpeed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			headOffsetAmt = initialHeadOffset * (1 + headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity);
			headSwingInfluence = initialHeadSwing * (1 + headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity);
			bellyPos = belly.localPosition;
			bellyPos.x = initialBellyPos * (1 + headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity / 7);
			belly.localPosition = bellyPos;
			yield return null;
		}
		// Restores the initial values exactly, since the last curve sample may not be zero.
		headOffsetAmt = initialHeadOffset;
		headSwingInfluence = initialHeadSwing;
		bellyPos = belly.localPosition;
		bellyPos.x = initialBellyPos;
		belly.localPosition = bellyPos;
		// During a bug hunt the eyes return to the current flying bug after the bob.
		if (Statics.bugHunt > 0 && Statics.currentFlyingBug) StartCoroutine_Auto(ChangeEyeTarget(Statics.currentFlyingBug, 0.05f, 2));
	}
}
