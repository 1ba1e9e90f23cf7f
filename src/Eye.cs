/*
 * Drives one eye of a character. Each frame it turns the eyeball toward Statics.eyeTgt plus noise,
 * lets the eyelids follow the eyeball's pitch when idle, and clamps the eyeball's angles in
 * LateUpdate. Coroutines (SetEyelidState, RotateEyelidsTo, CloseEye, Blink, WiggleEye) animate
 * private eyelid Euler fields, and LateUpdate writes those fields to the lid transforms. The parts
 * coordinate through Statics flags such as eyeStateFinished, blinking and stopWhiles. Poking
 * toggles eyePoked and closes the eye, and drag input then stretches one lid through the Node
 * components that SetVars wires, so SetVars must run before MoveEyelids or ReleaseEyeStretch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class Eye : MonoBehaviour
{
	public bool setStates;
	public bool debugging;
	public string eyeSide;
	public float xRotMin;
	public float xRotMax;
	public float yRotMin;
	public float yRotMax;
	public Transform eyeball;
	public Transform eyelidUp;
	public Transform eyelidDown;
	public Transform eyelidStretcherUp;
	public Transform eyelidStretcherDown;
	public EyeState defaultState;
	public EyeState openState;
	public EyeState closedState;
	
	public EyeState currentState;
	public bool eyePoked;
	public bool eyeStretched;
	public float upperLimiterScale = 0.7f;
	public float lowerLimiterScale = 1.0f;
	public List<GameObject> myHidingPlaces = new List<GameObject>();
	
	Node eyelidStretchUpScript;
	Node eyelidStretchDownScript;
	Node stretchedLidScript;
	
	GameObject limit_Eyes;
	GameObject limit_Eyes_Small;
	
	InputController inputController;
	
	bool eyeClosing;
	bool eyeClosed;
	Vector3 initialLocalScale;
	
	public AnimationCurve eyeWiggleX;
	public AnimationCurve eyeWiggleY;

	public GameObject[] eyelidMeshes;

	public int myIndex;

	/// <summary>
	/// Target Euler angles for each lid, written by Update and the coroutines and applied in
	/// LateUpdate; y is recopied from the lid each frame, so only x and z are driven.
	/// </summary>
	Vector3 eyelidUpEulerRot;
	Vector3 eyelidDownEulerRot;
	Vector3 relativeLimiterPos;
		
	void Start ()
	{
		// Requires a scene object named "UI Root" carrying an InputController; otherwise the next
		// line throws a NullReferenceException.
		inputController = (InputController)GameObject.Find("UI Root").GetComponent(typeof(InputController));
		limit_Eyes = inputController.limit_Eyes;
		limit_Eyes_Small = inputController.limit_Eyes_Small;
		// Base scale that WiggleEye offsets from and restores.
		initialLocalScale = transform.localScale;
	}

	public void DefineDefaultState(EyeState toState)
	{
		// The open state then takes the upper lid's rotation, slope and follow flag from the new
		// default, while keeping its own lower-lid values.
		defaultState = new EyeState(toState.eyelidRots, toState.upperFollow, toState.lowerFollow);
		openState.eyelidRots.x = defaultState.eyelidRots.x;
		openState.eyelidRots.z = defaultState.eyelidRots.z;
		openState.upperFollow = defaultState.upperFollow;
	}

	void Update () 
	{
		// If no target is set, the look rotation keeps this default value.
		Quaternion eyeLookTgtRot = new Quaternion();
		eyelidUpEulerRot.y = eyelidUp.localEulerAngles.y;
		eyelidDownEulerRot.y = eyelidDown.localEulerAngles.y;

		if (Statics.eyeTgt) eyeLookTgtRot = Quaternion.LookRotation(Statics.eyeTgt.position - eyeball.position);
		
		// If setting states manually:
		if (setStates)
		{
			// eyelidRots packs both lids: x feeds the upper lid's z angle, z its x angle, and y
			// and w the lower lid's z and x.
			eyelidUpEulerRot.z = defaultState.eyelidRots.x;
			eyelidUpEulerRot.x = defaultState.eyelidRots.z;
			eyelidDownEulerRot.z = defaultState.eyelidRots.y;
			eyelidDownEulerRot.x = defaultState.eyelidRots.w;
		}
		// If animation is done and nothing's going on:
		else if (Statics.eyeStateFinished && !eyeClosing && !eyeClosed && !Statics.blinking && !Statics.stopWhiles && !eyePoked && !Statics.mouthReleaseSequenceInProgress)
		{
			// Lids track the eyeball only when no state change, close, blink, poke or mouth
			// sequence owns them; the upper lid adds the negated clamped pitch and the lower lid
			// the plain one, each offset by the current state.
			if (currentState.upperFollow)
				eyelidUpEulerRot.z = -ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + currentState.eyelidRots.x;
			if (currentState.lowerFollow)
				eyelidDownEulerRot.z = ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + currentState.eyelidRots.y;
		}
		
		// Adds the noise offsets to the pitch and yaw of the look rotation; roll is left
		// unchanged.
		Quaternion resultTgtRot = Quaternion.Euler(eyeLookTgtRot.eulerAngles.x+Statics.eyeNoiseRot.x, eyeLookTgtRot.eulerAngles.y+Statics.eyeNoiseRot.y, eyeLookTgtRot.eulerAngles.z);
		
		float tgtDiff = Quaternion.Angle(eyeball.rotation, resultTgtRot);
		
		// The maximum step is 10 times the remaining angle per second, which eases out: at 60 fps
		// each frame covers about a sixth of the gap, so a 30° gap moves 5°.
		eyeball.rotation = Quaternion.RotateTowards(eyeball.rotation, resultTgtRot, tgtDiff * Time.deltaTime * 10.0f);
	}
	
	void LateUpdate ()
	{
		// Feed local rotations to each eyelid
		var upLidRot = Quaternion.Euler(eyelidUpEulerRot);
		var downLidRot = Quaternion.Euler(eyelidDownEulerRot);
		
		// Slerps from the computed rotation toward the lid's current rotation. A factor of 0
		// applies the computed angles fully, and 1 keeps whatever animation set; for example,
		// blinkAllowedDuringAnim of 1 gives 0, so the computed lids win.
		eyelidUp.localRotation = Quaternion.Slerp(upLidRot, eyelidUp.localRotation, Statics.totalAnimationLerp * Mathf.Abs(1-Statics.blinkAllowedDuringAnim));
		eyelidDown.localRotation = Quaternion.Slerp(downLidRot, eyelidDown.localRotation, Statics.totalAnimationLerp * Mathf.Abs(1-Statics.blinkAllowedDuringAnim));
		if (debugging)
		{
		}
		// Clamps pitch and then yaw into the allowed ranges after animation and the Update
		// rotation, writing one component back at a time.
		float newX = ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z);
		Vector3 zummy = eyeball.localEulerAngles;
		zummy.x = newX;
		eyeball.localEulerAngles = zummy;
		
		float newY = ClampAngle(eyeball.localEulerAngles.y, yRotMin, yRotMax, eyeball.localEulerAngles.z);
		Vector3 zummy2 = eyeball.localEulerAngles;
		zummy2.y = newY;
		eyeball.localEulerAngles = zummy2;
	}
	
	/// <summary>
	/// Offsets x and y scale from the start scale by amount times each curve value; lerp advances
	/// speed per second, so speed 3 lasts about a third of a second, and amount 0.2 with a curve
	/// value of 0.5 adds 0.1.
	/// </summary>
	public IEnumerator WiggleEye (float speed, float amount)
	{
		Vector3 targetScale = initialLocalScale * amount;
		float lerp = 0;
		while (lerp < 1 && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime*speed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			
			float newScaleX = initialLocalScale.x + amount*eyeWiggleX.Evaluate(lerp);
			
			Vector3 newScaleVec = transform.localScale;
			newScaleVec.x = newScaleX;
			transform.localScale = newScaleVec;
			
			
			
			float newScaleY = initialLocalScale.y + amount*eyeWiggleY.Evaluate(lerp);
			Vector3 newScaleVec2 = transform.localScale;
			newScaleVec2.y = newScaleY;
			transform.localScale = newScaleVec2;
		
			
			yield return null;
		}
		
		// Restores the start scale only on normal completion; exiting on stopWhiles leaves the
		// last scale in place.
		if (!Statics.stopWhiles)
			transform.localScale = initialLocalScale;
	}
	
	/// <summary>
	/// Treats angles as 0–360 Euler values. Below 180 the angle is clamped to [0, max], otherwise
	/// to [360+min, 360], so min is expected to be negative. For min -20 and max 20: 30 becomes 20,
	/// 350 stays 350, and 300 becomes 340.
	/// </summary>
	public static float ClampAngle (float angle , float min , float max , float zComponent) 
	{
		if ( angle < -360 ) 
			angle += 360; 
		
		if ( angle > 360 ) 
			angle -= 360;   
 
		float angleClamp = 0;
		if ( angle < 180 ) 
		{ 
			angleClamp = Mathf.Clamp (angle , 0 , max);        
		} 
		else 
		{ 
			angleClamp = Mathf.Clamp (angle , 360+min , 360);    
		} 
		
		return angleClamp; 
	}

	/// <summary>
	/// Clears eyeStateFinished for the duration, which halts lid following in Update; an unknown
	/// name changes nothing and only sets the flag back.
	/// </summary>
	public IEnumerator SetEyelidState (string toState, float speed = 200f)
	{
		Statics.eyeStateFinished = false;
		switch(toState)
		{
			case "Default":
				yield return StartCoroutine(RotateEyelidsTo (defaultState, speed));
				break;
			case "Open":
				yield return StartCoroutine(RotateEyelidsTo (openState, speed));
				break;
			case "Closed":
				yield return StartCoroutine(RotateEyelidsTo (closedState, speed));
				break;
			default:
				break;
		}
		Statics.eyeStateFinished = true;
	}
	
	/// <summary>
	/// Interpolates each lid's z and x from its current value to the target state, recomputing the
	/// follow targets every frame so a moving eyeball is tracked. Mathf.LerpAngle clamps t, so with
	/// speed 200 at 60 fps lerp passes 1 on the first frame and the target is reached at once.
	/// </summary>
	public IEnumerator RotateEyelidsTo (EyeState toState, float speed)
	{
		float lerp = 0;
		float startingRotUp = eyelidUpEulerRot.z;
		float startingRotDown = eyelidDownEulerRot.z;
		
		float startingSlopeUp = eyelidUpEulerRot.x;
		float startingSlopeDown = eyelidDownEulerRot.x;
		
		// Clearing eyeClosed lets Update's following resume once the other flags allow it.
		eyeClosed = false;

		while (lerp < 1 && !eyePoked && !Statics.stopWhiles && !Statics.mouthReleaseSequenceInProgress)
		{
			lerp += Time.deltaTime*speed;
			
			if (toState.upperFollow)
				eyelidUpEulerRot.z = Mathf.LerpAngle (startingRotUp, -ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + toState.eyelidRots.x, lerp);			
			else
				eyelidUpEulerRot.z = Mathf.LerpAngle (startingRotUp, toState.eyelidRots.x, lerp);
			
			eyelidUpEulerRot.x = Mathf.LerpAngle (startingSlopeUp, toState.eyelidRots.z, lerp);
			
			if (toState.lowerFollow)
				eyelidDownEulerRot.z = Mathf.LerpAngle (startingRotDown, ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + toState.eyelidRots.y, lerp);
			else
				eyelidDownEulerRot.z = Mathf.LerpAngle (startingRotDown, toState.eyelidRots.y, lerp);
			eyelidDownEulerRot.x = Mathf.LerpAngle (startingSlopeDown, toState.eyelidRots.w, lerp);
			
			yield return null;
		}
		
		// Assigned even when a poke, stopWhiles or a mouth sequence cuts the loop short, so
		// currentState can differ from the lids shown.
		currentState = toState;
	}
	
	/// <summary>
	/// Each blink wiggles the eye and waits for it to close, then reopens it to currentState;
	/// blinking stays true throughout, so Update leaves the lids alone. A blink step is skipped
	/// silently while a state change, poke or mouth sequence is active.
	/// </summary>
	public IEnumerator Blink (int numberOfBlinks, float blinkingSpeed)
	{
		Statics.blinking = true;
		for (int blinkNo = 1; blinkNo <= numberOfBlinks; blinkNo++)
		{
			if (Statics.eyeStateFinished && !Statics.mouthReleaseSequenceInProgress && !eyePoked)
			{
				StartCoroutine(WiggleEye(3, 0.2f));
				yield return StartCoroutine(CloseEye (blinkingSpeed));
			}
			if (Statics.eyeStateFinished && !Statics.stopWhiles && !Statics.mouthReleaseSequenceInProgress && !eyePoked)
				yield return StartCoroutine (RotateEyelidsTo (currentState, blinkingSpeed));
		}
		Statics.blinking = false;
	}
	
	/// <summary>
	/// The first call while unstretched picks the upper lid for an upward drag and the lower lid
	/// otherwise. It scales the limiter, centres it on the eye at the limiter's own depth, and
	/// turns the limiter's right axis down for the upper lid or up for the lower.
	/// </summary>
	public void MoveEyelids (Vector3 moveEyelidVector, float multiplier, float rotationAmt, Vector2 screenDragVector)
	{	
		if (eyePoked && eyeStretched)
		{
			limit_Eyes.transform.position = new Vector3(transform.position.x, limit_Eyes.transform.position.y, limit_Eyes.transform.position.z);
			limit_Eyes.transform.position = new Vector3(limit_Eyes.transform.position.x, transform.position.y, limit_Eyes.transform.position.z);
			stretchedLidScript.MoveNode(moveEyelidVector, multiplier, rotationAmt);
		}
		else
		if (!eyeStretched)
		{
			if (screenDragVector.y > 0)
			{
				stretchedLidScript = eyelidStretchUpScript;
				limit_Eyes.transform.localScale = Vector3.one*upperLimiterScale;
				limit_Eyes.transform.position = new Vector3(transform.position.x, limit_Eyes.transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.position = new Vector3(limit_Eyes.transform.position.x, transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.right = -Vector3.up;
			}
			else
			if (screenDragVector.y <= 0)
			{
				stretchedLidScript = eyelidStretchDownScript;
				limit_Eyes.transform.localScale = Vector3.one*lowerLimiterScale;
				limit_Eyes.transform.position = new Vector3(transform.position.x, limit_Eyes.transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.position = new Vector3(limit_Eyes.transform.position.x, transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.right = Vector3.up;
			}
			// From here on, calls move the lid only while eyePoked is also true.
			eyeStretched = true;
		}
	}
	
	public void ReleaseEyeStretch (float speed)
	{
		if (eyePoked && eyeStretched)
		{
			// Releases only the lid chosen in MoveEyelids, with a larger, slower wiggle than a
			// blink uses.
			StartCoroutine(stretchedLidScript.ReleaseEyeStretch(speed));
			StartCoroutine(WiggleEye(2, 0.7f));
		}
	}
	
	/// <summary>
	/// Toggles the poke. The first call plays a monster-specific sound, closes the eye and
	/// increments Statics.pokedEyes; the next plays one of two sounds, reopens the eye to
	/// currentState and decrements the count.
	/// </summary>
	public void PokeEye (float pokingSpeed)
	{
		float pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		
		if (!eyePoked)
		{
			SoundManager.PlaySFX(SoundManager.Load(Statics.monsterAudioDef + "_Oi"), 1, pitch);
			StartCoroutine(CloseEye(pokingSpeed));
			eyePoked = true;
			Statics.pokedEyes++;
		}
		else
		{
			// Random.Range with ints excludes the maximum, so this yields 1 or 2 with equal odds.
			int selectUnpokeSound = UnityEngine.Random.Range(1,3);
			if (selectUnpokeSound == 1)
				SoundManager.PlaySFX(SoundManager.Load("popup_open_01_unpoke"), 1, pitch);
			else
				SoundManager.PlaySFX(SoundManager.Load("popup_open_02_unpoke"), 1, pitch);
			
			eyePoked = false;
			StartCoroutine(RotateEyelidsTo(currentState, pokingSpeed));
			Statics.pokedEyes--;
		}
	}
	
	/// <summary>
	/// Resets both stretcher Nodes, then drives the upper lid's z to 180 and the lower lid's z and
	/// both slopes to 0. eyeClosing and then eyeClosed block idle following until RotateEyelidsTo
	/// clears eyeClosed.
	/// </summary>
	public IEnumerator CloseEye (float closeSpeed)
	{
		((Node)eyelidStretcherUp.GetComponent(typeof(Node))).SetOriginalPos();
		((Node)eyelidStretcherDown.GetComponent(typeof(Node))).SetOriginalPos();
		eyeClosing = true;
		float lerp = 0;
		
		float startingRotUp = eyelidUpEulerRot.z;
		float startingRotDown = eyelidDownEulerRot.z;
		
		float startingSlopeUp = eyelidUpEulerRot.x;
		float startingSlopeDown = eyelidDownEulerRot.x;
		
		while (lerp < 1 && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime*closeSpeed;
			
			eyelidUpEulerRot.z = Mathf.LerpAngle (startingRotUp, 180, lerp);
			eyelidUpEulerRot.x = Mathf.LerpAngle (startingSlopeUp, 0, lerp);
			
			eyelidDownEulerRot.z = Mathf.LerpAngle (startingRotDown, 0, lerp);
			eyelidDownEulerRot.x = Mathf.LerpAngle (startingSlopeDown, 0, lerp);
			
			yield return null;
		}
		
		eyeClosing = false;
		eyeClosed = true;
	}

	/// <summary>
	/// Caches both stretcher Nodes for MoveEyelids and points each one back to this eye.
	/// </summary>
	public void SetVars ()
	{
		eyelidStretchUpScript = (Node)eyelidStretcherUp.GetComponent(typeof(Node));
		eyelidStretchDownScript = (Node)eyelidStretcherDown.GetComponent(typeof(Node));
		eyelidStretchUpScript.myEye = this;
		eyelidStretchDownScript.myEye = this;
	}
}
