/*
 * Makes the monster's belly sway while Statics.dancing is set. Start stores the belly's rest pose
 * and puts every dance clip on layer 5 in Blend mode. StartDance plays the clips and ramps a fade
 * value from 0 to 1. StopDance ramps fade back down, pushes the clips toward the nearest end of
 * their cycle and then stops them. Each frame, LateUpdate adds curve-driven offsets, scaled by
 * fade, to the stored pose. Statics.dancing keeps a dance from starting twice or stopping when
 * none is running.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MonsterDance : MonoBehaviour
{
	public bool realTime;

	public Transform belly;

	public AnimationCurve xPos;

	public AnimationCurve yPos;

	public AnimationCurve zPos;

	public AnimationCurve xRot;

	public AnimationCurve yRot;

	public AnimationCurve zRot;

	public float danceSpeed;

	public float multiplier;

	public float rotationRelativeMult;

	public float fadeSpeed;

	private float fade;

	private float timing;

	private Vector3 bellyStartingPos;

	private Vector3 bellyStartingRot;

	public AnimationClip[] danceAnimations;

	public float animationClipRelativeSpeed;

	private Animation monsterAnimation;

	private bool stopping;

	private Vector3 bellyTempPos;

	private Vector3 bellyTempEulerRot;

	public virtual IEnumerator Start()
	{
		bellyStartingPos = belly.position;
		bellyStartingRot = belly.eulerAngles;
		monsterAnimation = (Animation)((MonsterController)this.gameObject.GetComponent(typeof(MonsterController))).monster.GetComponent(typeof(Animation));
		int index = 0;
		AnimationClip[] clips = danceAnimations;
		for (int count = clips.Length; index < count; index++)
		{
			AnimationState state = this.monsterAnimation[clips[index].name];
			state.layer = 5;
			state.blendMode = AnimationBlendMode.Blend;
		}
		// After one frame the rest pose is read again, so the stored values are those the belly
		// has once the first frame has run.
		yield return null;
		bellyStartingPos = belly.position;
		bellyStartingRot = belly.eulerAngles;
	}

	public virtual IEnumerator StartDance()
	{
		// Does nothing while a dance is running, including during a StopDance fade-out, since
		// dancing stays true until that fade ends.
		if (!Statics.dancing)
		{
			stopping = false;
			int index = 0;
			AnimationClip[] clips = danceAnimations;
			for (int count = clips.Length; index < count; index++)
			{
				AnimationState state = this.monsterAnimation[clips[index].name];
				state.speed = danceSpeed * animationClipRelativeSpeed;
				this.monsterAnimation.Play(clips[index].name);
			}
			timing = 0f;
			fade = 0f;
			Statics.dancing = true;
			// Fade rises by fadeSpeed per second, so with fadeSpeed 2 it reaches 1 in about 0.5 s.
			// The ramp ends early if StopDance sets stopping or Statics.stopWhiles is set.
			while (!(fade >= 1f) && !stopping && !Statics.stopWhiles)
			{
				fade += Time.deltaTime * fadeSpeed;
				yield return null;
			}
		}
	}

	public virtual IEnumerator StopDance()
	{
		if (Statics.dancing)
		{
			stopping = true;
			float danceAnimTimeAtStart = default(float);
			int index = 0;
			AnimationClip[] clips = danceAnimations;
			for (int count = clips.Length; index < count; index++)
			{
				AnimationClip animationClip = clips[index];
				// Each pass overwrites the value, so it ends up as the last clip's normalized
				// time, or 0 when there are no clips.
				danceAnimTimeAtStart = monsterAnimation[animationClip.name].normalizedTime;
			}
			// Repeat wraps looping time into the range 0 to 1; for example, 2.7 becomes 0.7.
			float danceAnimTime = Mathf.Repeat(danceAnimTimeAtStart, 1f);
			while (!(fade <= 0f) && stopping && !Statics.stopWhiles)
			{
				fade -= Time.deltaTime * fadeSpeed;
				// Times at or past 0.5 move up toward 1 and earlier times move down toward 0, at
				// the same rate as fade. From 0.7, with fadeSpeed 2 and 0.02 s frames, each step
				// adds 0.04.
				danceAnimTime = ((!(danceAnimTime >= 0.5f)) ? (danceAnimTime - Time.deltaTime * fadeSpeed) : (danceAnimTime + Time.deltaTime * fadeSpeed));
				danceAnimTime = Mathf.Clamp(danceAnimTime, 0f, 1f);
				int fadeIndex = 0;
				AnimationClip[] fadeClips = danceAnimations;
				for (int fadeCount = fadeClips.Length; fadeIndex < fadeCount; fadeIndex++)
				{
					AnimationState state = this.monsterAnimation[fadeClips[fadeIndex].name];
					state.normalizedTime = danceAnimTime;
				}
				yield return null;
			}
			int stopIndex = 0;
			AnimationClip[] stopClips = danceAnimations;
			for (int stopCount = stopClips.Length; stopIndex < stopCount; stopIndex++)
			{
				// Clips are stopped only after the fade loop ends; dancing then turns false, so
				// LateUpdate stops moving the belly.
				this.monsterAnimation.Stop(stopClips[stopIndex].name);
			}
			fade = 0f;
			Statics.dancing = false;
			timing = 0f;
		}
	}

	public virtual void LateUpdate()
	{
		// With realTime on, clip speed is set again every frame, so changes to danceSpeed or
		// animationClipRelativeSpeed take effect while the clips play.
		if (realTime)
		{
			int index = 0;
			AnimationClip[] clips = danceAnimations;
			for (int count = clips.Length; index < count; index++)
			{
				AnimationState state = this.monsterAnimation[clips[index].name];
				state.speed = danceSpeed * animationClipRelativeSpeed;
			}
		}
		if (!Statics.dancing)
		{
			return;
		}
		timing += Time.deltaTime * danceSpeed;
		// Each axis offset is the curve value times multiplier times fade; a curve value of 1,
		// multiplier 0.1 and fade 0.5 give 0.05 over the rest position. Rotation is also scaled by
		// rotationRelativeMult.
		bellyTempPos.x = bellyStartingPos.x + xPos.Evaluate(timing) * multiplier * fade;
		bellyTempPos.y = bellyStartingPos.y + yPos.Evaluate(timing) * multiplier * fade;
		bellyTempPos.z = bellyStartingPos.z + zPos.Evaluate(timing) * multiplier * fade;
		bellyTempEulerRot.x = bellyStartingRot.x + xRot.Evaluate(timing) * multiplier * rotationRelativeMult * fade;
		bellyTempEulerRot.y = bellyStartingRot.y + yRot.Evaluate(timing) * multiplier * rotationRelativeMult * fade;
		bellyTempEulerRot.z = bellyStartingRot.z + zRot.Evaluate(timing) * multiplier * rotationRelativeMult * fade;
		Quaternion targetRotation = Quaternion.Euler(bellyTempEulerRot);
		// Slerp runs from the target toward the current pose, so a totalAnimationLerp of 0 snaps
		// to the target and values near 1 keep most of the current pose.
		belly.position = Vector3.Slerp(bellyTempPos, belly.position, Statics.totalAnimationLerp);
		belly.rotation = Quaternion.Slerp(targetRotation, belly.rotation, Statics.totalAnimationLerp);
	}
}
