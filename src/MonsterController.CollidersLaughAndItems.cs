/*
 * Registers the monster's foot and animation hiding places and colliders, resets stretchable
 * nodes, and switches groups of colliders on and off. It also runs the timed coroutines for
 * laughing, finishing, farting, recoloring and using or rejecting items. These coroutines
 * coordinate through shared flags on Statics: a sequence decrements Statics.canControl while it
 * holds control and increments it later, and playingLaughAnimation, playingFullAnimation,
 * stopFullAnimation and totalAnimationLerp pass state between PlayLaugh, PlayNeekoAnimation, Fart
 * and CountDownLaughTimer. Colorize records which materials it tinted in colorizedMtl,
 * colorizedEyelidMtl and didColorizeCustom, and ColorizeCooldown fades exactly those back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MonsterController : MonoBehaviour
{
	/// <summary>
	/// For each foot search root, appends its FootInfo colliders to toes and their Node components
	/// to toeNodeScripts in the same order, and adds its hiding places to the hide-and-seek foot
	/// list. The lists are appended to and never cleared here, so a second call adds duplicate
	/// entries.
	/// </summary>
	public void SetupFeet()
	{
		foreach (Transform currentRoot in feetSearchs)
		{
			foreach (Transform currentTransform in currentRoot.GetComponent<FootInfo>().myColliders)
			{
				toes.Add(currentTransform);
				// Keeps toeNodeScripts index-aligned with toes; a toe with no Node adds a null
				// entry, which SetToeNodesOriginalPositions would later dereference.
				toeNodeScripts.Add(currentTransform.gameObject.GetComponent<Node>());
			}

			foreach (GameObject hidingPlace in currentRoot.GetComponent<FootInfo>().myHidingPlaces)
			{
				hideAndSeek.feetHidingPlaces.Add(hidingPlace);
			}
		}
	}

	/// <summary>
	/// Always adds the tongue and both arm hiding places by scene object name. With a tail, it also
	/// enables the tail colliders and adds them to bodyColliders, so that EnableBodyColliders and
	/// IsolateColliders toggle them too.
	/// </summary>
	public void SetupAnimNodes(bool hasTail)
	{
		hideAndSeek.animHidingPlaces.Add(GameObject.Find("HidingPlace_Tongue"));
		hideAndSeek.animHidingPlaces.Add(GameObject.Find("HidingPlace_Arm_L"));
		hideAndSeek.animHidingPlaces.Add(GameObject.Find("HidingPlace_Arm_R"));
		if(hasTail)
		{
			hideAndSeek.animHidingPlaces.Add(GameObject.Find("HidingPlace_Tail"));
			GameObject.Find("Bn_Tail_05").collider.enabled = true;
			GameObject.Find("HelperColliderTail").collider.enabled = true;
			bodyColliders.Add(GameObject.Find("Bn_Tail_05").transform);
			bodyColliders.Add(GameObject.Find("HelperColliderTail").transform);
		}
	}

	/// <summary>
	/// Stores each lip node's current position as its original position, then clears the shared
	/// mouthStretched flag that PlayFinishAnimation reads.
	/// </summary>
	public void SetMouthNodesOriginalPositions()
	{
		foreach (Node currentLipsNode in lipsNodeScripts)
		{
			currentLipsNode.SetOriginalPos();

			//DEBUGGING
			if(debuggingMouth && currentLipsNode.gameObject.renderer)
			{
				currentLipsNode.gameObject.renderer.material = debugMat1;
			}
		}

		Statics.mouthStretched = false;
	}

	public void SetEyesNodesOriginalPositions()
	{
		foreach (Node currentEyeNode in eyeNodeScripts)
		{
			currentEyeNode.SetOriginalPos();
		}

		// Eye and toe resets clear their own stretched flags in the same way; the polyp reset
		// below has no matching flag.
		Statics.eyeStretched = false;
	}

	public void SetPolypNodesOriginalPositions()
	{
		foreach (Node currentPolypNode in polypNodeScripts)
		{
			currentPolypNode.SetOriginalPos();
		}
	}

	public void SetToeNodesOriginalPositions()
	{
		foreach (Node currentToeNode in toeNodeScripts)
		{
			currentToeNode.SetOriginalPos();
		}

		Statics.toeStretched = false;
	}

	/// <summary>
	/// Toggles every lip collider together with the mouthOpener component, so mouth opening works
	/// only while the lips can be hit.
	/// </summary>
	public void EnableLipsColliders(bool enable)
	{
		foreach (Transform currentLipsNode in lipsNodes)
		{
			currentLipsNode.collider.enabled = enable;
		}
		mouthOpener.enabled = enable;
	}

	public void EnableEyesColliders(bool enable)
	{
		foreach (Transform currentEye in eyes)
		{
			currentEye.collider.enabled = enable;
		}
	}

	public void EnableHandsColliders(bool enable)
	{
		foreach (Transform handCollider in handColliders)
		{
			handCollider.collider.enabled = enable;
		}
	}

	public void EnableMouthCavityColliders(bool enable)
	{
		foreach (Transform mouthCol in mouthCavityColliders)
		{
			mouthCol.collider.enabled = enable;
		}
	}

	/// <summary>
	/// Polyp and feet toggles also switch input between the local input plane and the gameplay
	/// object, so enabling either hands touches to the local plane.
	/// </summary>
	public void EnablePolypColliders(bool enable)
	{
		foreach (Transform polypCol in polyps)
		{
			polypCol.collider.enabled = enable;
		}

		EnableLocalInputPlane(enable);
	}

	public void EnableBellyCollider(bool enable)
	{
		belly.collider.enabled = enable;
	}

	public void EnableFeetColliders(bool enable)
	{
		foreach (Transform currentToeCollider in toes)
		{
			currentToeCollider.collider.enabled = enable;
		}

		EnableLocalInputPlane(enable);
	}

	public void EnableBodyColliders(bool enable)
	{
		foreach (Transform bodyCollider in bodyColliders)
		{
			bodyCollider.collider.enabled = enable;
		}
	}

	public void EnableFeetSearchs(bool enable)
	{
		foreach (Transform currentFootSearch in feetSearchs)
		{
			currentFootSearch.collider.enabled = enable;
		}
	}

	/// <summary>
	/// Keeps the two input colliders opposite: true enables the local plane and disables the
	/// gameplay object's collider, false does the reverse.
	/// </summary>
	public void EnableLocalInputPlane(bool enable)
	{
		inputController.localInputPlane.collider.enabled = enable;
		inputController.gameplayObj.collider.enabled = !enable;
	}

	/// <summary>
	/// Disables every body-part group except the head and the feet searches, then re-enables only
	/// the listed colliders. Disabling must come first so that a listed collider belonging to one
	/// of the groups ends up on. The polyp and feet calls each reset the input plane to false, so
	/// the final call decides the input mode.
	/// </summary>
	public void IsolateColliders(List<Transform> colliderList, bool localInput)
	{
		EnableHandsColliders(false);
		EnableEyesColliders(false);
		EnableLipsColliders(false);
		EnablePolypColliders(false);
		EnableMouthCavityColliders(false);
		EnableFeetColliders(false);
		EnableBellyCollider(false);
		EnableBodyColliders(false);

		foreach (Transform x in colliderList)
		{
			x.collider.enabled = true;
		}

		EnableLocalInputPlane(localInput);
	}

	/// <summary>
	/// Unlike IsolateColliders, this also turns off the head and the feet searches; because the
	/// polyp and feet calls pass false, the gameplay object's collider ends enabled.
	/// </summary>
	public void DisableAllColliders()
	{
		head.collider.enabled = false;
		EnableFeetSearchs(false);
		EnableHandsColliders(false);
		EnableEyesColliders(false);
		EnableLipsColliders(false);
		EnablePolypColliders(false);
		EnableMouthCavityColliders(false);
		EnableFeetColliders(false);
		EnableBellyCollider(false);
		EnableBodyColliders(false);
	}

	public void DoLaugh()
	{
		// A positive laughTimer means the last laugh finished less than its countdown ago, so the
		// size escalates S, M, L, XL and then wraps to S. For example, four quick taps play S, M,
		// L, XL, and a fifth plays S again.
		if(laughTimer > 0)
		{
			if(laughLastPlayed == null ||laughLastPlayed == "XL")
			{
				StartCoroutine(PlayLaugh(laugh_S, 0));
				laughLastPlayed = "S";
			}
			else if(laughLastPlayed == "S")
			{
				StartCoroutine(PlayLaugh(laugh_M, 0));
				laughLastPlayed = "M";
			}
			else if(laughLastPlayed == "M")
			{
				StartCoroutine(PlayLaugh(laugh_L, 0));
				laughLastPlayed = "L";
			}
			else if(laughLastPlayed == "L")
			{
				StartCoroutine(PlayLaugh(laugh_XL, 0));
				laughLastPlayed = "XL";

				// Random.Range with int bounds excludes the upper bound and returns 0, 1 or 2, so
				// a fart follows an XL laugh one time in three.
				int chanceForFart = Random.Range(0,3);

				if(chanceForFart == 2)
				{
					StartCoroutine(Fart());
				}
			}
		}
		else
		{
			// When the timer has run out, the sequence restarts at S; the tutorial is notified
			// only on this path.
			StartCoroutine(PlayLaugh(laugh_S, 0));
			laughLastPlayed = "S";

            if (Statics.tutorialActive)
            {
                TutorialManager tutorialManager = GameObject.Find("__Gameplay").GetComponent<TutorialManager>();
                tutorialManager.DoneLaughTut();
            }
		}

		StartCoroutine(SetCamToDefault());
		// Resets the escalation window to 3 seconds; CountDownLaughTimer lowers it only while no
		// laugh animation is playing.
		laughTimer = 3;
	}

    public IEnumerator PlayLaugh(LaughingAnimation laughPlaying, float overridePitch)
    {
        Statics.playingLaughAnimation = true;

        // An overridePitch of 0 means keep the clip's own pitch. The override reaches only the
        // audio, because the animation speed below always uses laughPitch.
        float usedPitch = laughPlaying.laughPitch;

        if(overridePitch != 0)
        {
            usedPitch = overridePitch;
        }

        SoundManager.PlaySFX(belly.gameObject, laughPlaying.laughAudio, false, 1.2f, usedPitch);

        yield return StartCoroutine(PlayNeekoAnimation(laughPlaying.laughAnim, laughPlaying.laughPitch, "SmileBhv"));

        Statics.playingLaughAnimation = false;
        // The countdown starts only after the animation has ended; it stops as soon as another
        // laugh sets playingLaughAnimation again.
        StartCoroutine(CountDownLaughTimer());
	}

	/// <summary>
	/// Decrements laughTimer by the frame time, so the timer effectively pauses while a laugh plays
	/// and resumes from its remaining value afterwards.
	/// </summary>
	public IEnumerator CountDownLaughTimer()
	{
		while (!Statics.playingLaughAnimation && laughTimer > 0)
		{
			laughTimer -= Time.deltaTime;
			yield return null;
		}
	}

	public IEnumerator PlayFinishAnimation()
	{
		// Takes control and GUI input away until the end of the sequence, where both counters are
		// restored by one each.
		Statics.canControl--;
		Statics.GUI_Controllable--;
		StopXray();

		// The stretched state is read before BreakInput runs; if the mouth was stretched, the
		// sequence waits 0.5 s before continuing.
		bool mouthWasStretched = Statics.mouthStretched;
		inputController.BreakInput();

		if(mouthWasStretched)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if(Statics.headSearchMode || Statics.feetSearchMode)
		{
			yield return StartCoroutine(GoToDefaultSearch(false));
		}

		AudioSource musicWin = GameObject.Find("MusicManager").GetComponent<AudioSource>();
		// Music drops to a third of maximum during the win sounds and animation, then returns to
		// full at the end.
		musicWin.volume = UberManager.maxMusicVolume/3;

		SoundManager.PlaySFX(SoundManager.Load("You Win- Sample Artist"), 1.2f, 1f);
		SoundManager.PlaySFX(SoundManager.Load(Statics.monsterAudioDef+"_Yeah"), 0.85f, 1f);
		StartCoroutine(SetCamToDefault());

		guiControl.SwitchGuiViewToNone();

		if(!Statics.neekoDiscoDancing)
		{
			yield return StartCoroutine(PlayNeekoAnimation(finishAnimation, 1.2f, "SmileBhv"));
		}
		else
		{
			yield return new WaitForSeconds(2f);
		}

		musicWin.volume = UberManager.maxMusicVolume;

		Statics.canControl++;
		Statics.GUI_Controllable++;

	}


	/// <summary>
	/// Plays a clip on animation layer 6 in three phases: fade in, hold, and fade out. It sets
	/// playingFullAnimation and pauseBehaviours for the duration and publishes the blend as
	/// Statics.totalAnimationLerp.
	/// </summary>
	public IEnumerator PlayNeekoAnimation(AnimationClip clipToPlay, float animSpeed, string animBhv)
	{
		bool initiatedBlush = false;

		Statics.pauseBehaviours = true;

		Statics.playingFullAnimation = true;
		Statics.stopFullAnimation = false;

		monsterBehaviour.SetBehaviour(animBhv);

		monsterAnimation[clipToPlay.name].blendMode = AnimationBlendMode.Blend;
		monsterAnimation[clipToPlay.name].layer = 6;

		monsterAnimation[clipToPlay.name].speed = animSpeed;

		monsterAnimation[clipToPlay.name].weight = 0;
		monsterAnimation.Play(clipToPlay.name);

		// Fade in: weight is normalizedTime*10 and the lerp is normalizedTime*5, so the lerp
		// reaches 1 at normalizedTime 0.2. The loop also ends if the clip stops or a stop flag is
		// set, after which weight and lerp are forced to 1.
		while(Statics.totalAnimationLerp < 1 && monsterAnimation.IsPlaying(clipToPlay.name) && !Statics.stopWhiles && !Statics.stopFullAnimation)
		{
			monsterAnimation[clipToPlay.name].weight = monsterAnimation[clipToPlay.name].normalizedTime*10;
			Statics.totalAnimationLerp = (monsterAnimation[clipToPlay.name].normalizedTime/2)*10;
			yield return null;
		}

		monsterAnimation[clipToPlay.name].weight = 1;
		Statics.totalAnimationLerp = 1;

		while(monsterAnimation.IsPlaying(clipToPlay.name) && !Statics.stopWhiles && !Statics.stopFullAnimation)
		{
			// Hold and fade: 10 - t*10 stays at or above 1 until t = 0.9, then falls to 0 at t =
			// 1. For example, t = 0.95 gives a weight of 0.5.
			float unclampedLerp = 10-monsterAnimation[clipToPlay.name].normalizedTime*10;

			monsterAnimation[clipToPlay.name].weight = Mathf.Clamp(unclampedLerp, 0, 1);

			Statics.totalAnimationLerp = Mathf.Clamp(unclampedLerp, 0, 1);

			// During the pepper behaviour, starts a one-time pink tint without cooldown once
			// normalizedTime passes blushStartAt.
			if(animBhv == "ChewingPepperBhv" && !initiatedBlush && monsterAnimation[clipToPlay.name].normalizedTime > blushStartAt)
			{
				initiatedBlush = true;
				StartCoroutine(Colorize(blushSpeed, new Color(1f,0.5f,0.5f,1f), false, 0, 0));
			}

			yield return null;
		}

		// If the clip stopped before the weight reached 0, fades out the remainder at 2 per
		// second, so a lerp of 1 takes 0.5 s.
		while(Statics.totalAnimationLerp > 0 && !Statics.stopWhiles && !Statics.stopFullAnimation)
		{
			monsterAnimation[clipToPlay.name].weight -= Time.deltaTime*2;
			Statics.totalAnimationLerp -= Time.deltaTime*2;
			yield return null;
		}

		// On a forced stop, holds control for one frame while the belly sound, clip and pose are
		// reset. pauseBehaviours is left true in this case.
		if(Statics.stopFullAnimation)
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

		if(!Statics.stopFullAnimation)
		{
			Statics.pauseBehaviours = false;
		}
	}

	public IEnumerator Fart()
	{
		// Holds control while the XL laugh is still playing, then releases it before deciding
		// whether to fart.
		Statics.canControl--;
		while(Statics.playingLaughAnimation)
		{
			yield return null;
		}
		Statics.canControl++;

		// Skipped when a full animation was forced to stop. Otherwise it pauses behaviours, plays
		// the sound and wiggles, waits for BellyHop, shows FartBhv for 0.7 s, and ends with a
		// small laugh.
		if(!Statics.stopFullAnimation)
		{
			Statics.canControl--;

			Statics.pauseBehaviours = true;
			SoundManager.PlaySFX(SoundManager.Load("Fart 4"), 0.9f, 1.1f);
			StartCoroutine(WiggleDilation());
			WiggleEyes(3f,0.2f);

			yield return StartCoroutine(BellyHop());

			monsterBehaviour.SetBehaviour("FartBhv");
			yield return new WaitForSeconds(0.7f);

			StartCoroutine(PlayLaugh(laugh_S, 0));

			Statics.canControl++;
		}

	}

    //----------------------------------------------------------
    // RECOLORING MONSTER
    //----------------------------------------------------------

    public IEnumerator Colorize(float speed, Color toColor, bool withCooldown, float cooldownDelay, float cooldownSpeed)
    {
        // Clearing the cooldown flag makes any running ColorizeCooldown loop stop fading on its
        // next check; the one-frame yield comes before any color is written.
        Statics.colorCooldownInProgress = false;
        yield return null;

        // Does nothing while x-ray is active, and any tint in progress stops if x-ray turns on.
        if(!Statics.xRayTrue)
        {
            UberManager uberManager = GameObject.Find("__UberManager").GetComponent<UberManager>();
            float colorizeLerp = 0;

            if(!Statics.usingCustomSkin)
            {
                didColorizeCustom = false;
                colorizedMtl = uberManager.monsterMtl;
                colorizedEyelidMtl = uberManager.monsterEyelidsMtl;

                // Both body and eyelid lerp from the body material's starting color. colorizeLerp
                // reaches 1 after 1/speed seconds, so a speed of 2 takes 0.5 s; Color.Lerp clamps
                // the overshoot of the last frame.
                Color initialColor = colorizedMtl.color;

                while(!Statics.xRayTrue && colorizeLerp < 1)
                {
                    colorizeLerp += Time.deltaTime*speed;
                    colorizedMtl.color = Color.Lerp(initialColor, toColor, colorizeLerp);
                    colorizedEyelidMtl.color = Color.Lerp(initialColor, toColor, colorizeLerp);

                    yield return null;
                }
            }
            else
            {
                didColorizeCustom = true;

                colorizedMtl = uberManager.monsterCustomMtl;
                colorizedEyelidMtl = uberManager.monsterCustomEyelidsMtl;

                // A custom skin stores three channel colors; each is lerped from its own start
                // toward the same target color.
                Color initialColor_1 = colorizedMtl.GetColor("_ChanelRed");
                Color initialColor_2 = colorizedMtl.GetColor("_ChanelGreen");
                Color initialColor_3 = colorizedMtl.GetColor("_ChanelBlue");

                while(!Statics.xRayTrue && colorizeLerp < 1)
                {
                   colorizeLerp += Time.deltaTime*speed;

                   colorizedMtl.SetColor("_ChanelRed", Color.Lerp(initialColor_1, toColor, colorizeLerp));
                   colorizedEyelidMtl.SetColor("_ChanelRed", Color.Lerp(initialColor_1, toColor, colorizeLerp));

                   colorizedMtl.SetColor("_ChanelGreen", Color.Lerp(initialColor_2, toColor, colorizeLerp));
                   colorizedEyelidMtl.SetColor("_ChanelGreen", Color.Lerp(initialColor_2, toColor, colorizeLerp));

                   colorizedMtl.SetColor("_ChanelBlue", Color.Lerp(initialColor_3, toColor, colorizeLerp));
                   colorizedEyelidMtl.SetColor("_ChanelBlue", Color.Lerp(initialColor_3, toColor, colorizeLerp));

                    yield return null;
                }
            }

            // The cooldown is started even if x-ray cut the tint short; ColorizeCooldown checks
            // x-ray again itself.
            if(withCooldown)
            {
                StartCoroutine(ColorizeCooldown(cooldownDelay, cooldownSpeed));
            }
        }
    }

    /// <summary>
    /// Waits delay seconds, then fades the materials Colorize last used back to their base: white
    /// for the standard skin, or UberManager.currentColor_1 to currentColor_3 for a custom skin.
    /// The start colors are captured before the delay, and the fade runs from those values.
    /// </summary>
    public IEnumerator ColorizeCooldown(float delay, float speed)
    {
        if(!Statics.xRayTrue && !Statics.colorCooldownInProgress)
        {
            Statics.colorCooldownInProgress = true;
            float colorizeLerp = 1;

            if(!didColorizeCustom)
            {
                Color initialColor = colorizedMtl.color;

                yield return new WaitForSeconds(delay);

                // Skips the fade when the color already equals white; a fade takes 1/speed
                // seconds, so a speed of 0.5 takes 2 s.
                if(initialColor != Color.white && !Statics.xRayTrue)
                {
                    while(!Statics.xRayTrue && Statics.colorCooldownInProgress && colorizeLerp > 0)
                    {
                        colorizeLerp -= Time.deltaTime*speed;
                        colorizedMtl.color = Color.Lerp(Color.white, initialColor, colorizeLerp);
                        colorizedEyelidMtl.color = Color.Lerp(Color.white, initialColor, colorizeLerp);

                        yield return null;
                    }

                    if(!Statics.xRayTrue && Statics.colorCooldownInProgress)
                    {
                        colorizedMtl.color = Color.white;
                        colorizedEyelidMtl.color = Color.white;
                    }
                }
            }
            else
            {
                Color initialColor_1 = colorizedMtl.GetColor("_ChanelRed");
                Color initialColor_2 = colorizedMtl.GetColor("_ChanelGreen");
                Color initialColor_3 = colorizedMtl.GetColor("_ChanelBlue");

                yield return new WaitForSeconds(delay);

                // Only the red channel is compared with its base to decide whether a custom fade
                // is needed.
                if(initialColor_1 != UberManager.currentColor_1 && !Statics.xRayTrue)
                {
                    while(!Statics.xRayTrue && Statics.colorCooldownInProgress && colorizeLerp > 0)
                    {
                        colorizeLerp -= Time.deltaTime*speed;

                        colorizedMtl.SetColor("_ChanelRed", Color.Lerp(UberManager.currentColor_1, initialColor_1, colorizeLerp));
                        colorizedEyelidMtl.SetColor("_ChanelRed", Color.Lerp(UberManager.currentColor_1, initialColor_1, colorizeLerp));

                        colorizedMtl.SetColor("_ChanelGreen", Color.Lerp(UberManager.currentColor_2, initialColor_2, colorizeLerp));
                        colorizedEyelidMtl.SetColor("_ChanelGreen", Color.Lerp(UberManager.currentColor_2, initialColor_2, colorizeLerp));

                        colorizedMtl.SetColor("_ChanelBlue", Color.Lerp(UberManager.currentColor_3, initialColor_3, colorizeLerp));
                        colorizedEyelidMtl.SetColor("_ChanelBlue", Color.Lerp(UberManager.currentColor_3, initialColor_3, colorizeLerp));

                        yield return null;
                    }

                    if(!Statics.xRayTrue && Statics.colorCooldownInProgress)
                    {
                        colorizedMtl.SetColor("_ChanelRed", UberManager.currentColor_1);
                        colorizedEyelidMtl.SetColor("_ChanelRed", UberManager.currentColor_1);

                        colorizedMtl.SetColor("_ChanelGreen", UberManager.currentColor_2);
                        colorizedEyelidMtl.SetColor("_ChanelGreen", UberManager.currentColor_2);

                        colorizedMtl.SetColor("_ChanelBlue", UberManager.currentColor_3);
                        colorizedEyelidMtl.SetColor("_ChanelBlue", UberManager.currentColor_3);
                    }
                }
            }

            // Cleared on every path, including a skipped fade, so that a later cooldown can run.
            Statics.colorCooldownInProgress = false;
        }
    }
	//----------------------------------------------------------
	// ITEM SPAWNABLES
	//----------------------------------------------------------

	public IEnumerator UseItem(GameObject usedItemGo)
	{
		// Ignored once play has finished. It marks usingItem and lowers canControl and does not
		// restore either itself; the item's sprite position is converted with
		// GUI_Control.NguiToWorld.
		if(Statics.finishedPlay)
			yield break;

		Vector3 usedItemPos = GUI_Control.NguiToWorld(usedItemGo.transform.position, 1.6f);
		ConsumableItem usedItem = usedItemGo.GetComponent<GUI_ItemSprite>().usedItem;

		usingItem = true;
		Statics.canControl--;

		if(usedItem.name == "HotPepper")
		{
			// These flags are set before any waiting; the pepper flag suppresses the direct
			// behaviour change below and blocks rejecting a pepper.
			Statics.eatingPepper = true;
		}

		if(usedItem.name == "Rain")
		{
			Statics.raining = true;
		}

		if(usedItem.name == "Thunder")
		{
			StartCoroutine(ThunderGraphics(true, usedItem.animTrueWait));
		}

		if(usedItem.soundTrue != string.Empty && usedItem.soundTrue != null)
		{
			SoundManager.PlaySFX(SoundManager.Load(usedItem.soundTrue), 1f, 1f);
		}

		if(usedItem.particleTrue)
		{
			Instantiate(usedItem.particleTrue, usedItemPos, Quaternion.identity);
		}

		if(usedItem.monsterSoundTrue != string.Empty && usedItem.monsterSoundTrue != null)
		{
            StartCoroutine(PlaySfxDelayed(usedItem.monsterSoundDelay, Statics.monsterAudioDef + usedItem.monsterSoundTrue, 1f, 1f));
		}

		// The item waits animTrueWait before its animation; thunder graphics receive the same wait
		// value.
		if(usedItem.animTrueWait > 0)
		{
			yield return new WaitForSeconds(usedItem.animTrueWait);
		}

		// An animation sets bhvTrue through PlayNeekoAnimation. Without one, the behaviour is set
		// directly unless a pepper is being eaten.
		if(usedItem.animationTrue)
		{
			yield return StartCoroutine(PlayNeekoAnimation(usedItem.animationTrue, 1f, usedItem.bhvTrue));
		}
		else if(usedItem.bhvTrue != null && usedItem.bhvTrue != string.Empty && !Statics.eatingPepper)
		{
			monsterBehaviour.SetBehaviour(usedItem.bhvTrue);
		}

		// Starts the item's effect without waiting for it, passing the action delay and effect
		// duration.
		StartCoroutine(DoItemAction(usedItem.actionTrue, usedItemPos, usedItem.actionWait, usedItem.effectDuration, usedItem));
	}

	public IEnumerator RejectItem(GameObject rejectedItemGo)
	{
		// A rejection is ignored after play ends, for a pepper that is being eaten, or while
		// another item is in use. Otherwise it takes control, plays the reject sounds and optional
		// animation, and then starts the false action with an effect duration of 0.
		if(Statics.finishedPlay)
			yield break;

		Vector3 rejectedItemPos = GUI_Control.NguiToWorld(rejectedItemGo.transform.position, 1.6f);
        ConsumableItem rejectedItem = rejectedItemGo.GetComponent<GUI_ItemSprite>().usedItem;

		if(rejectedItem.name == "HotPepper" && Statics.eatingPepper)
			yield break;

		if(!usingItem)
		{
			usingItem = true;
			Statics.canControl--;

            if(rejectedItem.soundFalse != string.Empty && rejectedItem.soundFalse != null)
            {
                SoundManager.PlaySFX(SoundManager.Load(rejectedItem.soundFalse), 1f, 1f);
            }

            if(rejectedItem.monsterSoundFalse != string.Empty && rejectedItem.monsterSoundFalse != null)
            {
		        StartCoroutine(PlaySfxDelayed(rejectedItem.monsterRejectSoundDelay, Statics.monsterAudioDef + rejectedItem.monsterSoundFalse, 1f, 1f));
            }

            if(rejectedItem.animationFalse)
            {
				yield return StartCoroutine(PlayNeekoAnimation(rejectedItem.animationFalse, 1f, rejectedItem.bhvFalse));
            }

            StartCoroutine(DoItemAction(rejectedItem.actionFalse, rejectedItemPos, rejectedItem.actionWait, 0, rejectedItem));
        }
    }

    /// <summary>
    /// Waits audioDelay seconds, then loads the sound by name and plays it.
    /// </summary>
    public IEnumerator PlaySfxDelayed(float audioDelay, string soundToPlay, float volume, float pitch)
	{
		yield return new WaitForSeconds(audioDelay);
		SoundManager.PlaySFX(SoundManager.Load(soundToPlay), volume, pitch);
	}
}
