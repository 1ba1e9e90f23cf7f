// Stand-in for the NGUI 3 UI plug-in (a renderer, not rebuilt): tweeners and UIPlayTween. A tweener
// advances each frame (on RealTime when ignoreTimeScale), through its curve, applies its value to the
// transform or widget, and when it ends it calls onFinished and eventReceiver's callWhenFinished,
// then disables itself, as NGUI does with a Once tween (the only style the scripts use).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Trigger { OnClick, OnDoubleClick = 10 }
	public enum Direction { Reverse = -1, Forward = 1 }
	public enum EnableCondition { DoNothing, EnableThenPlay }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0 }
}

public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	// Called once when the tween ends, then cleared (NGUI's one-shot EventDelegates).
	[NonSerialized] public List<Action> onFinished = new List<Action>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mStartTime, mDuration, mAmountPerDelta = 1000f, mFactor;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}
	internal AnimationOrTween.Direction direction { get { return amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

	protected virtual void Start() { Update(); }
	void OnDisable() { mStarted = false; }

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime)
			return;
		mFactor += amountPerDelta * delta;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			List<Action> calls = onFinished;
			onFinished = new List<Action>();
			foreach (Action call in calls)
				call();
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else
			Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta) * (forward ? 1f : -1f);
		enabled = true;
		Update();
	}
	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor));
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w)
			w.color = Color.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w)
			w.alpha = Mathf.Lerp(from, to, factor);
	}
}

// Plays the tweeners of tweenTarget (or its own object) that are in tweenGroup, on a click when the
// trigger says so, and reports once all of them have finished.
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	public bool resetOnPlay;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
	public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
	public bool includeChildren;
	[NonSerialized] public List<Action> onFinished = new List<Action>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	UITweener[] mTweens;
	int mActive;

	GameObject target { get { return tweenTarget != null ? tweenTarget : gameObject; } }

	void OnClick()
	{
		if (enabled && trigger == AnimationOrTween.Trigger.OnClick)
			Play(true);
	}

	void Update()
	{
		if (disableWhenFinished == AnimationOrTween.DisableCondition.DoNotDisable || mTweens == null)
			return;
		bool properDirection = true;
		foreach (UITweener tw in mTweens)
		{
			if (tw.tweenGroup != tweenGroup)
				continue;
			if (tw.enabled)
				return;
			if ((int)tw.direction != (int)disableWhenFinished)
				properDirection = false;
		}
		if (properDirection)
			target.SetActive(false);
		mTweens = null;
	}

	void OnFinished()
	{
		if (--mActive != 0)
			return;
		foreach (Action call in onFinished.ToArray())
			call();
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	public void Play(bool forward)
	{
		mActive = 0;
		GameObject go = target;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay)
				return;
			go.SetActive(true);
		}
		mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		if (mTweens.Length == 0 && disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
			go.SetActive(false);
		if (playDirection == AnimationOrTween.Direction.Reverse)
			forward = !forward;
		foreach (UITweener tw in mTweens)
		{
			if (tw.tweenGroup != tweenGroup)
				continue;
			++mActive;
			if (resetOnPlay)
			{
				tw.Play(forward);
				tw.ResetToBeginning();
			}
			if (!tw.onFinished.Contains(OnFinished))
				tw.onFinished.Add(OnFinished);
			tw.Play(forward);
		}
	}
}
