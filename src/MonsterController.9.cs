using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class MonsterController : MonoBehaviour
{
	// referrals
	
	private GameObject[] eyes3D;
	
	public GameObject poeYa_C;
	public GameObject poeYa_S;
	
	private Vector3 staticTargetLeft;
	private Vector3 staticTargetFront;
	private Vector3 staticTargetRight;
	
	public Transform[] eyeTargets = new Transform[3];
	private Transform eyeTgtFollow;
	
	private InputController inputController;
	
	private GUIControl guiControl;
	
	private Animation monsterAnimation;
	
	// belly pets
	
	private GameObject belly;
	
	// mouth behaviour
	
	public Collider mouthCloser;
	public Collider mouthOpener;
	
	private float mouthCloseSpeed;
	public float mouthOpenSpeed;
	
	public AnimationClip mouthOpenAnimation;
	public AnimationClip mouthCloseAnimation;
	
	private float openDanceTimer;
	
	// eye behaviours
	public float blinkingSpeed;
	public float eyeTgtSpeed;
	public float eyeSpringSpeed;
	
	public AnimationCurve bounceBack;
	public AnimationCurve smoothCurve;
	
	public AnimationCurve wiggleCurveLeft;
	public AnimationCurve wiggleCurveRight;
	
	public Transform eyeTgt;
	
	public float blinkingVal;
	
	// time
	private float timer;
	
	// laughter
	public int laughChance;
	public int smileChance;
	
	public float laughTimer;
	public float laughCheckSpeed;
	
	public bool laughReady;
	
	// listed data
	
	private MonsterManager monsterManager;
	private MonsterBelly monsterBelly;
	
	private MonsterBehaviour monsterBehaviour;
	
	private AudioObj[] monsterAudiosNeutral;
	private AudioObj[] monsterAudiosBelly;
	
	private AudioObj[] monsterAudiosScared;
	private AudioObj[] monsterAudiosRainpelly;
	
	public AudioClip[] externalAudios;
	
	private AudioObj[] monsterNeckoExternalDefs;
	
	public AudioObj laughAudio1_S;
	public AudioObj laughAudio2_S;
	public AudioObj laughAudio3_S;
	public AudioObj laughAudio4_S;
	
	public AudioObj smileAudio1_S;
	public AudioObj smileAudio2_S;
	
	// testing versions
	public AudioClip laughAudio1_C;
	public AudioClip laughAudio2_C;
	public AudioClip laughAudio3_C;
	public AudioClip laughAudio4_C;
	
	public AudioClip smileAudio1_C;
	public AudioClip smileAudio2_C;
	
	public LaughingAnimation laugh1_S;
	public LaughingAnimation laugh2_S;
	public LaughingAnimation laugh3_S;
	public LaughingAnimation laugh4_S;
	
	public LaughingAnimation smile1_S;
	public LaughingAnimation smile2_S;
	
	public float blushSpeed;
	public float blushStartAt;
	
	public AnimationClip finishAnimation;
	
	public void Start ()
	{
		// Each coroutine that blocks input decrements this counter and restores it on completion,
		// so every decrement here must be paired with exactly one increment. Start adds one so
		// that input is enabled when the scene begins.
		Statics.canControl++;
		
		canRotate = true;
		
		guiControl = gameObject.GetComponent<GUIControl>();
		
		belly = GameObject.Find("Belly");
		
		eyes3D = GameObject.FindGameObjectsWithTag("Eye");
		
		poeYa_C = GameObject.Find("PoeYa_C");
		poeYa_S = GameObject.Find("PoeYa_S");
		
		// Only the _C object stays visible at start. Find must have already located PoeYa_S, or
		// this call throws.
		poeYa_S.SetActive(false);
		
		// Fixed world-space look targets for the eyes. Left and right mirror each other across the
		// front target on X and share the same Z push, so they stay symmetric around it.
		staticTargetFront = new Vector3(1.347805f, 5.732741f, 26.94658f);
		staticTargetLeft = staticTargetFront + new Vector3(-8.104683f, 0, 12.79891f);
		staticTargetRight = staticTargetFront + new Vector3(8.104683f, 0, 12.79891f);
		
		monsterAnimation = gameObject.GetComponent<Animation>();
		
		mouthCloseSpeed = Statics.CalculateAnimationTime(mouthCloseAnimation);
		
		inputController = gameObject.GetComponent<InputController>();
		
		monsterManager = GameObject.Find("MonsterManager").GetComponent<MonsterManager>();
		monsterBelly = gameObject.GetComponent<MonsterBelly>();
		
		monsterBehaviour = gameObject.GetComponent<MonsterBehaviour>();
		
		monsterAudiosNeutral = monsterManager.monsterAudiosNeutral;
		monsterAudiosBelly = monsterManager.monsterAudiosBelly;
		
		monsterAudiosScared = monsterManager.monsterAudiosScared;
		monsterAudiosRainpelly = monsterManager.monsterAudiosRainpelly;
		
		monsterNeckoExternalDefs = monsterManager.monsterNeckoExternalDefs;
		
		// Each branch assumes the source arrays hold at least four entries (six for the external
		// defs), or indexing throws. The _S audio picks are independent of the _C clips assigned
		// below.
		if (Statics.gamePart == 1)
		{
			if (Statics.beforeWater)
			{
				laughAudio1_S = monsterAudiosNeutral[0];
				laughAudio2_S = monsterAudiosNeutral[1];
				
				laughAudio3_S = monsterAudiosScared[0];
				laughAudio4_S = monsterAudiosScared[1];
				
				smileAudio1_S = monsterAudiosNeutral[2];
				smileAudio2_S = monsterAudiosNeutral[3];
			}
			else
			{
				laughAudio1_S = monsterAudiosBelly[0];
				laughAudio2_S = monsterAudiosBelly[1];
				
				laughAudio3_S = monsterAudiosRainpelly[0];
				laughAudio4_S = monsterAudiosRainpelly[1];
				
				smileAudio1_S = monsterAudiosBelly[2];
				smileAudio2_S = monsterAudiosBelly[3];
			}
		}
		else
		{
			laughAudio1_S = monsterNeckoExternalDefs[0];
			laughAudio2_S = monsterNeckoExternalDefs[1];
			
			laughAudio3_S = monsterNeckoExternalDefs[2];
			laughAudio4_S = monsterNeckoExternalDefs[3];
			
			smileAudio1_S = monsterNeckoExternalDefs[4];
			smileAudio2_S = monsterNeckoExternalDefs[5];
		}
		
		// The laugh animations play the _C clips, not the _S AudioObj set chosen above.
		laugh1_S.laughAudio = laughAudio1_C;
		laugh2_S.laughAudio = laughAudio2_C;
		laugh3_S.laughAudio = laughAudio3_C;
		laugh4_S.laughAudio = laughAudio4_C;
		
		smile1_S.laughAudio = smileAudio1_C;
		smile2_S.laughAudio = smileAudio2_C;
			
		Statics.eyeStretched = false;
		
		// The behaviour sequence starts only after every reference above has been resolved.
		StartCoroutine(BehaviourSetter());
	}
	
	public void FixedUpdate()
	{
	}
	
	public IEnumerator PokeEyes()
	{
		Statics.canControl--; // block input
		
		foreach(Eye eyeScript in eyeScripts)
		{
			if (eyeScript.eyePoked)
			{
				eyeScript.ReleaseEyeStretch(eyeSpringSpeed);
				
				if (Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeStretchTut(eyeScript.gameObject);
			}
			else
			{
				StartCoroutine(eyeScript.CloseEye(blinkingSpeed));
			}
		}
		
		monsterAudio.PlaySlap();
		
		StartCoroutine(ChangeEyeTarget(staticTargetFront, 0.05f, 2));
		
		// Input stays blocked until the stretched eye has sprung back. stopWhiles aborts the wait,
		// and in that case input is not restored here.
		while (Statics.eyeStretched & !Statics.stopWhiles) { yield return null; }
		
		if (!Statics.stopWhiles)
		{
			Statics.canControl++; // allow input
		
			yield return StartCoroutine(HeadBob(0.5f, false));
		
			foreach(Eye eyeScript in eyeScripts)
			{
				if(eyeScript.gameObject.activeSelf)
				{
					StartCoroutine(eyeScript.SetEyelidState("Default", blinkingSpeed));
				}
			}
		
			// The bug hunt restarts only after the head bob has finished.
			if (Statics.bugHunt > 0) BugHuntStarted();
		}
	}
	
	// * CHANGE EYE TARGET * //
	
	public IEnumerator ChangeEyeTarget(Transform toTarget, float speed)
	{
		// Raising the stop flag for one frame ends any running ChangeEyeTarget loop before this
		// one clears the flag and takes over.
		Statics.stopEyeTgting = true;
		yield return null;
		
		if (!Statics.eyeStretched) Blink(UnityEngine.Random.Range(1, 3));
		
		eyeTgtFollow = null;
		Statics.stopEyeTgting = false;
		
		float i = 0;
		
		// The loop ends when another retarget raises the flag, when a global stop is set, or when
		// the target is destroyed. i is clamped, so the last step slerps fully onto the target.
		while (i <= 1 & !Statics.stopEyeTgting & !Statics.stopWhiles & toTarget != null)
		{
			i += Time.deltaTime * speed;
			i = Mathf.Clamp(i, 0, 1);
			
			eyeTgt.position = Vector3.Slerp(eyeTgt.position, toTarget.position, smoothCurve.Evaluate(i));
			
			yield return null;
		}
		
		// The eyes keep following the target only if this retarget was not interrupted.
		if (!Statics.stopEyeTgting && !Statics.stopWhiles) eyeTgtFollow = toTarget;
	}
	
	// * MOUTH CLOSE * //
	
	public IEnumerator SetMouthState()
	{
		// Input stays blocked until the open or close animation ends. It is restored only when
		// stopWhiles is not set.
		Statics.canControl--;
		
		if (Statics.mouthClosed)
		{
			StartCoroutine(OpenPokedEyes());
			monsterBehaviour.SetBehaviour("MouthSearchBhv");
			
			Statics.pauseBehaviours = true;
			
			EnableBellyCollider(false);
			
			if (Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneMouthTut();
		}
		else
		{
			StartCoroutine(CloseMouth());
			
			EnableBellyCollider(true);
		}
		
		// This waits on both clips because this method only starts the close. The open path relies
		// on OpenMouth being driven elsewhere.
		while ((monsterAnimation.IsPlaying(mouthOpenAnimation.name) | monsterAnimation.IsPlaying(mouthCloseAnimation.name)) & !Statics.stopWhiles) { yield return null; }
		
		if (!Statics.stopWhiles)
		{
			// this if check prevents the extra eyes to pin head back when entering belly mode
			if (Statics.mouthClosed & Statics.pokedEyes == 0 & !Statics.rotateCam & !Statics.animatingNode) Statics.pauseBehaviours = false;
			
			Statics.canControl++;
		}
	}
	
	// * CLOSE MOUTH * //
	
	public IEnumerator CloseMouth()
	{
		// Re-entry guard: a close already in progress, or a mouth already shut, returns without
		// touching the animation or the colliders.
		if (Statics.mouthClosing) yield break;
		if (Statics.mouthClosed) { Statics.mouthClosing = false; yield break; }
		
		guiControl.SwitchGuiViewToMain();
		
		if (Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneMouthCloseTut();
		
		Statics.mouthClosing = true;
		
		// The close clip deliberately uses mouthOpenSpeed. mouthCloseSpeed is only computed in
		// Start.
		monsterAnimation[mouthCloseAnimation.name].speed = mouthOpenSpeed;
		monsterAnimation.Play(mouthCloseAnimation.name);
		
		while (monsterAnimation.IsPlaying(mouthCloseAnimation.name) & !Statics.stopWhiles)
		{
			// The head offset runs from 1 down to 0 as the close plays, the mirror of OpenMouth.
			// For example, normalizedTime 0.25 gives 0.75.
			Statics.headTgtOffset = 1 - monsterAnimation[mouthCloseAnimation.name].normalizedTime;
			
			yield return null;
		}
		
		if (!Statics.stopWhiles)
		{
			Statics.mouthClosed = true;
			
			mouthCloser.enabled = false;
			mouthOpener.enabled = true;
		
			EnableMouthCavityColliders(false);
			
			if (monsterBehaviour.currentBehaviour == "MouthSearchBhv") monsterBehaviour.SetBehaviour("DefaultBhv");
		}
		else monsterAnimation.Stop();
		
		// Always cleared so that a later close is not blocked by the guard above.
		Statics.mouthClosing = false;
	}
	
	// * OPEN MOUTH * //
	
	public IEnumerator OpenMouth()
	{
		Statics.mouthOpening = true;
		
		float laughPitch = UnityEngine.Random.Range(1, 1.2f);
		
		SoundManager.PlaySFX(SoundManager.Load(Statics.monsterAudioDef + "_Aaa"), 1, laughPitch);
		
		// Disabled at once so a second tap cannot restart the open while it plays.
		mouthOpener.enabled = false;
		
		Statics.pauseBehaviours = true;
		
		monsterAnimation[mouthOpenAnimation.name].speed = mouthOpenSpeed;
		monsterAnimation.CrossFade(mouthOpenAnimation.name, 0.2f);
		
		StartCoroutine(SetCamToDefault());
		
		StartCoroutine(BellyBob(0.3f, 5));
		
		while (monsterAnimation.IsPlaying(mouthOpenAnimation.name) & !Statics.stopWhiles)
		{
			// The head offset follows the clip from 0 to 1. Update resets it to 0 only when no eye
			// is poked and the opener is disabled.
			Statics.headTgtOffset = monsterAnimation[mouthOpenAnimation.name].normalizedTime;
			
			yield return null;
		}
		
		if (!Statics.stopWhiles)
		{
			Statics.mouthOpening = false;
			Statics.mouthClosed = false;
			
			mouthCloser.enabled = true;
			
			SetMouthNodesOriginalPositions();
			
			EnableMouthCavityColliders(true);
			
			guiControl.SwitchGuiViewToMouth();
			
			StartCoroutine(WaitForOpenDance());
		}
		else monsterAnimation.Stop();
	}
	
	// * WAIT FOR OPEN MOUTH DANCE * //
	
	public IEnumerator WaitForOpenDance()
	{
		Statics.waitingForOpenDance = true;
		
		openDanceTimer = 0;
		
		// About five seconds with the mouth open starts the dance. Closing the mouth first cancels
		// it.
		while (openDanceTimer < 5 & !Statics.mouthClosed & !Statics.stopWhiles)
		{
			openDanceTimer += Time.deltaTime;
			
			yield return null;
		}
		
		if (!Statics.mouthClosed & !Statics.stopWhiles) StartCoroutine(((MonsterDance)gameObject.GetComponent(typeof(MonsterDance))).StartDance());
		
		Statics.waitingForOpenDance = false;
	}
	
	// * POKE EYES * //
	
	public IEnumerator PokeEye(GameObject pokedEye)
	{
		Eye eyeScript = (Eye)pokedEye.GetComponent(typeof(Eye));
		
		if (eyeScript != null)
		{
			eyeScript.PokeEye(blinkingSpeed);
			
			if(!Statics.mouthClosed)
			{
				StartCoroutine(CloseMouth());
			
				EnableBellyCollider(true);
			}
		}
		
		// This runs even when the object has no Eye, and the branches then use eyeScript.myIndex.
		// pokedEyes is read after PokeEye has updated it.
		if(Statics.pokedEyes == 1)
		{
			guiControl.SwitchGuiViewToEye(eyeScript.myIndex);
			
			if (Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeTut(pokedEye);
			
			Statics.pauseBehaviours = true;
		
			monsterBehaviour.SetBehaviour("EyeSearchBhv");
		
			if (CameraControl.CheckIfCamOutOfBounds()) StartCoroutine(SetCamToDefault());
		
			StartCoroutine(eyeScript.WiggleEye(2, 0.3f));
			
			yield return StartCoroutine(HeadBob(0.5f, false));
		}
		else if (Statics.pokedEyes == 0)
		{
			Blink(4);
			
			// Behaviours resume only outside a bug hunt, which keeps them paused.
			if (Statics.bugHunt == 0) Statics.pauseBehaviours = false;
			
			guiControl.SwitchGuiViewToMain();
		}
		else if (Statics.pokedEyes > 1)
		{
			guiControl.SwitchGuiViewToEye(eyeScript.myIndex);
			
			if (Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeTut(pokedEye);
			
			StartCoroutine(eyeScript.WiggleEye(2, 0.7f));
			
			yield return StartCoroutine(HeadBob(0.5f, false));
		}
	}
	
	// * OPEN POKED EYES * //
	
	public IEnumerator OpenPokedEyes()
	{
		if (Statics.bugHunt == 0)
		{
			// The pupils dilate, then return to 0 a frame later. Both steps are skipped during a
			// bug hunt.
			yield return StartCoroutine(DilatePupil(0.5f, 5));
		}
		
		yield return null;
		
		if (Statics.bugHunt == 0) StartCoroutine(DilatePupil(0, 5));
	}

	// * BELLY COUNTDOWN * //

	public IEnumerator CountDownLaughTimer()
	{
		// The value rises by laughCheckSpeed every 0.01 s until clamped at 1. For example, at 0.02
		// it takes about 50 steps, roughly 0.5 s plus frame slack.
		while (laughTimer < 1)
		{
			laughTimer += laughCheckSpeed;
			laughTimer = Mathf.Clamp(laughTimer, 0, 1);
			
			yield return new WaitForSeconds(0.01f);
		}

		laughReady = true;
	}
	
	// * LAUGH *
	
	public IEnumerator Laugh(LaughingAnimation laughPlaying, float overridePitch)
	{
		Statics.playingLaughAnimation = true;
		
		float laughPitch = laughPlaying.laughPitch;
		
		// Zero means no override. The animation itself still plays at the clip's own laughPitch.
		if (overridePitch != 0) laughPitch = overridePitch;
		
		SoundManager.PlaySFX(belly.gameObject, laughPlaying.laughAudio, false, 1.2f, laughPitch);
		
		yield return StartCoroutine(PlayNeekoAnimation(laughPlaying.laughAnim, laughPlaying.laughPitch, "SmileBhv"));
		
		Statics.playingLaughAnimation = false;
		
		StartCoroutine(CountDownLaughTimer());
	}
	
	// * FINISH GAME * //
	
	public IEnumerator FinishGame()
	{
		Statics.canControl--;
		
		Statics.GUI_Controllable--;
		
		StopXray();
		
		// The state is captured before BreakInput, which may clear the flag.
		bool mouthStretched = Statics.mouthStretched;
		
		inputController.BreakInput();
		
		if (mouthStretched)
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		// Leaves head or foot search before the win routine.
		if(Statics.headSearchMode | Statics.feetSearchMode) yield return StartCoroutine(GoToDefaultSearch(false));
		
		((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).volume = UberManager.maxMusicVolume / 3;
		
		SoundManager.PlaySFX(SoundManager.Load("You Win- Drarania Zenlavio"), 1.2f, 1);
		
		SoundManager.PlaySFX(SoundManager.Load(Statics.monsterAudioDef + "_Yeah"), 0.85f, 1);
		
		StartCoroutine(SetCamToDefault());
		
		guiControl.SwitchGuiViewToNone();
		
		if (!Statics.neekoDiscoDancing) yield return StartCoroutine(PlayNeekoAnimation(finishAnimation, 1.2f, "SmileBhv"));
		else yield return new WaitForSeconds(2);
		
		((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).volume = UberManager.maxMusicVolume;
		
		// This pairs with the two decrements at the start. The exit after a stop still restores
		// them.
		Statics.canControl++;
		
		Statics.GUI_Controllable++;
	}
	
	// * PLAY NEEKOS ANIMATION * //
	
	public IEnumerator PlayNeekoAnimation(AnimationClip clipToPlay, float animSpeed, string animBhv)
	{
		bool setBlushing = false;
		
		Statics.pauseBehaviours = true;
		
		Statics.playingFullAnimation = true;
		Statics.stopFullAnimation = false;
		
		monsterBehaviour.SetBehaviour(animBhv);
		
		monsterAnimation[clipToPlay.name].blendMode = AnimationBlendMode.Blend;
		
		// A high layer so this full-body clip blends over the lower-layer idle clips.
		monsterAnimation[clipToPlay.name].layer = 6;
		
		monsterAnimation[clipToPlay.name].speed = animSpeed;
		monsterAnimation[clipToPlay.name].weight = 0;
		
		monsterAnimation.Play(clipToPlay.name);
		
		// Fade-in: weight equals normalizedTime×10, reaching 1 at 10% of the clip.
		// totalAnimationLerp reaches 1 at 20%, which ends the loop.
		while (Statics.totalAnimationLerp < 1 & monsterAnimation.IsPlaying(clipToPlay.name) & !Statics.stopWhiles & !Statics.stopFullAnimation)
		{
			monsterAnimation[clipToPlay.name].weight = monsterAnimation[clipToPlay.name].normalizedTime * 10;
			
			Statics.totalAnimationLerp = (monsterAnimation[clipToPlay.name].normalizedTime / 2) * 10;
			
			yield return null;
		}
		
		monsterAnimation[clipToPlay.name].weight = 1;
		Statics.totalAnimationLerp = 1;
		
		while (monsterAnimation.IsPlaying(clipToPlay.name) & !Statics.stopWhiles & !Statics.stopFullAnimation)
		{
			// Fade-out: weight is 10−t×10, clamped, so it starts falling at 90%. For example,
			// t=0.95 gives 0.5.
			float weightValue = 10 - monsterAnimation[clipToPlay.name].normalizedTime * 10;
			
			monsterAnimation[clipToPlay.name].weight = Mathf.Clamp(weightValue, 0, 1);
			
			Statics.totalAnimationLerp = Mathf.Clamp(weightValue, 0, 1);
			
			// Blushing fires once per play, and only for the pepper-chewing behaviour, after
			// blushStartAt.
			if (animBhv == "ChewingPepperBhv" & !setBlushing & monsterAnimation[clipToPlay.name].normalizedTime > blushStartAt)
			{
				setBlushing = true;
				
				StartCoroutine(Colorize(blushSpeed, new Color(1, 0.5f, 0.5f, 1), false, 0, 0));
			}
			
			yield return null;
		}
		
		// If the clip ended early, the residual weight decays at 2 per second.
		while (Statics.totalAnimationLerp > 0 & !Statics.stopWhiles & !Statics.stopFullAnimation)
		{
			monsterAnimation[clipToPlay.name].weight -= Time.deltaTime * 2;
			
			Statics.totalAnimationLerp -= Time.deltaTime * 2;
			
			yield return null;
		}
		
		// On a forced stop the pose is reset by sampling the startup clips. Input is blocked for
		// one frame while this happens.
		if (Statics.stopFullAnimation)
		{
			Statics.canControl--;
			
			SoundManager.StopSFXObject(belly.gameObject);
			
			monsterAnimation.Stop(clipToPlay.name);
			
			monsterAnimation[clipToPlay.name].normalizedTime = 0;
			
			monsterAnimation.gameObject.SampleAnimation(laugh_S.laughAnim, 0);
			
			monsterAnimation.gameObject.SampleAnimation(startupAnimations[1], 1);
			monsterAnimation.gameObject.SampleAnimation(startupAnimations[2], 1);
			
			Statics.totalAnimationLerp = 0;
			
			yield return null;

			Statics.canControl++;
		}
		
		Statics.playingFullAnimation = false;
		
		// After a forced stop, behaviours stay paused for whoever requested the stop.
		if (!Statics.stopFullAnimation) Statics.pauseBehaviours = false;
	}
	
	// * ONBUTTONDOWN * //
	
	public void OnButtonDown(GameObject whichButton)
	{
		if(whichButton.GetComponent<MouthCloserScript>() != null) StartCoroutine(SetMouthState());

		if(whichButton.GetComponent<EyesOpenerScript>() != null) StartCoroutine(OpenPokedEyes());
	}
	
	// * MAIN BEHAVIOUR CONTROL * //
	
	public IEnumerator BehaviourSetter()
	{
		monsterBehaviour.SetBehaviour("IdleBhv");

		// The tutorial text must finish before the icons and the main GUI appear.
		while(!Statics.textFinished) { yield return new WaitForSeconds(0.1f); }

		yield return new WaitForSeconds(1);

		Statics.showIcons = true;

		guiControl.SwitchGuiViewToMain(true);

		yield return new WaitForSeconds(1);
		
		// Stays idle until a tap ends the idle state, but only before the water stage.
		while(Statics.onIdle & Statics.beforeWater) { yield return new WaitForSeconds(0.1f); }
		
		yield return new WaitForSeconds(10); // neeko wait time

		monsterAudio.PlayVoice();

		Statics.onIdle = true;
		
		monsterBehaviour.SetBehaviour("DefaultBhv");
	}

	
	public void Update ()
	{
		// BUFFS AND DEBUFFS if not in belly mode
		if(!mouthOpener.enabled)
		{
			if(Statics.buffActive != 0)
			{
				switch(Statics.buffActive)
				{
					case 1: Statics.canRay = true; break;
					case 2: Statics.canMelt = true; break;
					case 3: Statics.canSmoke = true; break;
				}
			}

			if(Statics.debuffActive != 0)
			{
				switch(Statics.debuffActive)
				{
					case 1: Statics.canRay = false; break;
					case 2: Statics.canMelt = false; break;
					case 3: Statics.canSmoke = false; break;
				}
			}
		}
		
		// CALC HEAD TARGET WEIGHT
		if(Statics.pokedEyes == 0 & !mouthOpener.enabled) Statics.headTgtOffset = 0; // do not override any offset
		
		feetSearchTgt.rotation = Quaternion.Slerp(feetSearchTgt.rotation, footGrabTarget.rotation, Time.deltaTime * 5);
		
		// LAUGH Timer
		if (!Statics.canLaugh & !Statics.playingLaughAnimation)
		{
			bool canCount = !Statics.monsterCoughing;
			
			if (Statics.mouthOpening | Statics.mouthClosing) canCount = false;
			
			if(canCount)
			{
				laughTimer += laughCheckSpeed;
				laughTimer = Mathf.Clamp(laughTimer, 0, 1);
			
				// A countdown starts only when the timer is near 0. Each started countdown also
				// adds to the same timer.
				if(laughTimer <= 0.05f) StartCoroutine(CountDownLaughTimer());	
			}
		}
		
		// Readiness is lost whenever the timer is below full.
		if (laughTimer < 1) laughReady = false;
	}
	
	// HANDLING LAUGHTER DETECTION --------------
	
	public void OnHeadTriggerExit(Collider other)
	{
		if(Statics.beforeWater)
		{
			if(Statics.gamePart == 2)
			{
				if(Statics.mouthClosed) StartCoroutine(Laugh(smile1_S, 0));
				else StartCoroutine(Laugh(smile2_S, 0));
			}
			else
			{
				if(Statics.mouthClosed) StartCoroutine(Laugh(laugh1_S, 0));
				else StartCoroutine(Laugh(laugh2_S, 0));
			}
		}
		else
		{
			if(Statics.gamePart == 2)
			{
				if(Statics.mouthClosed) StartCoroutine(Laugh(smile1_S, 0));
				else StartCoroutine(Laugh(smile2_S, 0));
			}
			else
			{
				// The third and fourth laughs are used once emptyAmount exceeds one half.
				if(emptyAmount <= 0.5f)
				{
					if(Statics.mouthClosed) StartCoroutine(Laugh(laugh1_S, 0));
					else StartCoroutine(Laugh(laugh2_S, 0));
				}
				else
				{
					if(Statics.mouthClosed) StartCoroutine(Laugh(laugh3_S, 0));
					else StartCoroutine(Laugh(laugh4_S, 0));
				}
			}
		}
	}
}
