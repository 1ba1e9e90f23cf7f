// Stand-in for the NGUI 3 UI plug-in (a renderer, not rebuilt): tweeners and UIPlayTween. A tweener
// advances each frame on RealTime (time that runs on while the game is paused), through its curve,
// applies its value to the transform or widget, and when it ends it disables itself, as NGUI does
// with a Once tween (the only style the scripts use), and sends callWhenFinished to eventReceiver.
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
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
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
	public AnimationOrTween.Direction direction { get { return amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

	protected virtual void Start() { Update(); }
	void OnDisable() { mStarted = false; }

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = RealTime.time + delay;
		}
		if (RealTime.time < mStartTime)
			return;
		mFactor += amountPerDelta * RealTime.deltaTime;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			// NGUI also runs the tweener's onFinished delegates when it ends. There is no such
			// list here, only the callWhenFinished message.
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else
			Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		// NGUI first shapes the factor by the tweener's method (linear, ease in, ease out,
		// bounce). Here only the curve applies.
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
		// Only a UIWidget on the same object takes the colour. NGUI's TweenColor also colours a
		// light or a renderer's material.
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
		// Only a UIWidget fades here. NGUI's TweenAlpha also fades a UIPanel.
		UIWidget w = GetComponent<UIWidget>();
		if (w)
			w.alpha = Mathf.Lerp(from, to, factor);
	}
}

// Plays the tweeners of tweenTarget (or its own object) that are in tweenGroup, on a click when the
// trigger says so, and hides the target once they have played back when disableWhenFinished says so.
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
	public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
	public bool includeChildren;

	UITweener[] mTweens;

	GameObject target { get { return tweenTarget != null ? tweenTarget : gameObject; } }

	void OnClick()
	{
		// Only a click plays the tweens here. NGUI's UIPlayTween also plays on double clicks,
		// hovers, presses and its other triggers.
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

	public void Play(bool forward)
	{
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
		foreach (UITweener tw in mTweens)
			if (tw.tweenGroup == tweenGroup)
				tw.Play(forward);
	}
}
