/*
 * Resets the monster rig and the shared flags in Statics, and moves the camera between the
 * default, head-search and foot-search views, turning collider sets and GUI views on or off to
 * match. The view coroutines lower Statics.canControl, wait for camTarget.MoveOnDemand, and then,
 * only if Statics.stopWhiles is still false, swap colliders and raise the counter again.
 * AnimateNode scrubs a node's animation clip from swipe input, NudgeAnimatedNode drives it
 * briefly, and ReleaseAnimatedNode plays it back to its start. LateUpdate blends the head and jaw
 * between their look targets and the animated pose, and copies morpher bone heights into
 * blend-shape weights. Most loops poll Statics.stopWhiles and end when it turns true.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;

public partial class MonsterController : MonoBehaviour
{
    /// <summary>
    /// Returns the monster to its startup state. It lowers the shared control counter by one and
    /// does not raise it again in this method.
    /// </summary>
    public virtual void Reset()
    {
        Statics.canControl -= 1;
        // Publishes this instance's eye target through Statics so other components can read it.
        Statics.eyeTgt = eyeTgt;
        GetVars();
        
        SetupMouth();
        SetupEyes();
        SetupJaw();
        SetupPolyps();
        SetupFeet();
        inputController.SetVars();
        monsterReady = false;
        // Clears every shared flag for animation, dragging, search modes, bug hunts and camera
        // rotation. The stop* flags are set true because loops such as the one in
        // RewindMouthBlendshapes end when theirs is true.
        Statics.pauseBehaviours = false;
        Statics.playingFullAnimation = false;
        Statics.totalAnimationLerp = 0;
        Statics.blinkAllowedDuringAnim = 0;
        Statics.finishedPlay = false;
        Statics.stopFullAnimation = false;
        Statics.neekoDiscoPaused = false;
        Statics.thunderTrue = false;
        Statics.neekoDiscoDancing = false;
        Statics.dragTriggered = false;
        Statics.dragging = false;
        Statics.stopEyeTgting = true;
        Statics.stopHeadOffsetTgting = true;
        Statics.stopJawTgting = true;
        Statics.eyesBrowsing = false;
        Statics.playingBehaviours = false;
        Statics.pokedEyes = 0;
        Statics.headIndependent = false;
        Statics.rotateCam = false;
        Statics.rotateCamOnDemand = false;
        Statics.rotateCamToDefault = false;
        Statics.headFollowEyes = true;
        Statics.stopHeadStraighteningUp = true;
        Statics.stopHeadTgting = true;
        Statics.stopBlendLerp = true;
        Statics.stopHeadSwingChange = true;
        Statics.stopDilatingPupils = true;
        Statics.animatingNode = false;
        Statics.clickedNode = false;
        Statics.tongueIn = false;
        Statics.stopAnimatingTongue = true;
        Statics.headSearchMode = false;
        Statics.feetSearchMode = false;
        Statics.bugHunt = 0;
        Statics.animNodeSearch = false;
        Statics.animNodeBeganSearch = false;
        Statics.bugJumping = false;
        Statics.retargetingHeadY = false;
        // This is assigned a second time after the earlier false, so Reset leaves it true.
        Statics.stopFullAnimation = true;
        Statics.eatingPepper = false;
        Statics.raining = false;
        Statics.colorCooldownInProgress = false;
        Statics.mouthOpening = false;

        // Stores the current head offset, swing influence and belly x position as this session's
        // initial values.
        initialHeadOffset = headOffsetAmt;
        initialHeadSwing = headSwingInfluence;
        initialBellyPos = belly.localPosition.x;
        ignoreEyeRelease = false;

        // Sets colliders for the default view, matching GoToDefaultSearch except for its belly and
        // foot-search toggles.
        head.collider.enabled = true;

        foreach (MeshCollider mc in headSwipers) mc.enabled = false;
        feetReturner.enabled = false;
        foreach (BoxCollider mc in feetTrunkReturners) mc.enabled = false;
        mouthCloser.enabled = false;
        mouthOpener.enabled = true;
        EnableHandsColliders(true);
        EnableEyesColliders(true);
        EnableLipsColliders(true);
        EnablePolypColliders(false);
        EnableMouthCavityColliders(false);
        EnableFeetColliders(false);
        EnableBodyColliders(true);

        ((HeadTarget) head_eye_tgt.GetComponent(typeof (HeadTarget))).SetVars();
        SetAnimations();
        // Stops whatever clip is playing before the startup-animation coroutine begins.
        monsterAnimation.Stop();
        StartCoroutine_Auto(SetStartupAnimations());

        // GoTo*Search, AnimateNode and RandomBehaviour all use this reference, so Reset has to run
        // before them.
        monsterBehaviour = (MonsterBehaviour) gameObject.GetComponent(typeof (MonsterBehaviour));

        // The idle behaviour loop waits 5 seconds before its first pick.
        if (playIdle) StartCoroutine_Auto(RandomBehaviour(5));
        StartCoroutine_Auto(EyeNoise());

        if (debuggingControl)
        {
            debugControlSphere.SetActive(true);
            // Starts the last-seen value one below the current counter, so the two begin unequal.
            canControlLastTime = Statics.canControl - 1;
        }
        else
        {
            debugControlSphere.SetActive(false);
        }

        if (debuggingBehaviourPlay)
        {
            debugBhvSphere.SetActive(true);
            // pauseBehaviours was set false above, so debugMat2 (running) is chosen here.
            // debugMat3 marks the paused state.
            pauseBehavioursLastTime = Statics.pauseBehaviours;
            if (!Statics.pauseBehaviours)
                debugBhvSphere.renderer.material = debugMat2;
            else debugBhvSphere.renderer.material = debugMat3;
        }
        else
        {
            debugBhvSphere.SetActive(false);
        }

        StopXray();
        Statics.xRayTrue = false;

        // Looks up the object named "__UberManager" on every Reset. If that object or its
        // UberManager is missing, this line throws. The main light then goes back to its default
        // intensity with a white colour.
        var uberManager = (UberManager) GameObject.Find("__UberManager").GetComponent(typeof (UberManager));
        mainLightIntensityWas = uberManager.mainLightDefaultIntensity;
        uberManager.mainLight.intensity = mainLightIntensityWas;
        uberManager.mainLight.color = Color.white;
    }

    /// <summary>
    /// Enters a foot close-up. GUI view and tutorial step depend on footInfo.side: "L" or "R" get
    /// their own view, and any other value gets no foot view. The control counter comes back up
    /// only inside the stopWhiles check.
    /// </summary>
    public virtual IEnumerator GoToFootSearch(FootInfo footInfo)
    {
        Statics.canControl -= 1;
        OpenPokedEyes();

        Statics.pauseBehaviours = true;
        monsterBehaviour.SetBehaviour("FootSearchBhv");
        guiControl.SwitchGuiViewToNone();
        // Waits until the camera move finishes before changing colliders, so input stays locked
        // during the transition.
        yield return StartCoroutine_Auto(camTarget.MoveOnDemand(footInfo.myCamStaticTarget, smoothCurve, false));

        if (footInfo.side == "L")
        {
            guiControl.SwitchGuiViewToFootL();
            if (Statics.tutorialActive)
                ((TutorialManager)
                    GameObject.Find("__Gameplay").GetComponent(typeof (TutorialManager))).DoneFootLTut();
        }
        else if (footInfo.side == "R")
        {
            guiControl.SwitchGuiViewToFootR();
            if (Statics.tutorialActive)
                ((TutorialManager)
                    GameObject.Find("__Gameplay").GetComponent(typeof (TutorialManager))).DoneFootRTut();
        }

        if (!Statics.stopWhiles)
        {
            // The foot view turns off the head collider and the swipers and turns on the foot
            // returners. GoToDefaultSearch reverses each of these.
            head.collider.enabled = false;
            foreach (MeshCollider mc in headSwipers) mc.enabled = false;
            feetReturner.enabled = true;
            foreach (BoxCollider mc in feetTrunkReturners) mc.enabled = true;
            Statics.canControl += 1;

            Statics.feetSearchMode = true;
            // Turns off the foot-search triggers, then isolates the colliders of the chosen foot.
            EnableFeetSearchs(false);
            IsolateColliders(footInfo.myColliders, true);
        }
        laughTimer = 0;
    }

    public virtual IEnumerator GoToHeadSearch()
    {
        // Before the armpit tutorial bug is hunted in the scripted tutorial, this returns at once
        // and leaves the counter, camera and behaviour unchanged.
        if (Statics.scriptedTutorialActive && !Statics.huntedArmpitTutBug) {
            laughTimer = 0;
            yield break;
        }

        Statics.canControl -= 1;
        // Turns off the rotation colliders while in the head view. GoToDefaultSearch turns them
        // back on.
        foreach (GameObject go in rotationColliders)
            go.collider.enabled = false;
        OpenPokedEyes();

        Statics.pauseBehaviours = true;
        monsterBehaviour.SetBehaviour("HeadSearchBhv");
        guiControl.SwitchGuiViewToNone();
        // Camera target index 1 is the head view, and index 0 is the default view used elsewhere.
        yield return StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[1], smoothCurve, false));

        if (!Statics.stopWhiles)
        {
            // Polyp dynamics are switched off in the head view and switched back on by both
            // default-view methods.
            dynamicPolyp.enabled = false;
            head.collider.enabled = false;
            foreach (MeshCollider mc in headSwipers) mc.enabled = true;
            Statics.canControl += 1;

            Statics.headSearchMode = true;
            IsolateColliders(polyps, true);

            guiControl.SwitchGuiViewToHead();
        }

        // This sits outside the stopWhiles check, so the tutorial step is marked done even if the
        // transition was interrupted.
        if (Statics.tutorialActive)
            ((TutorialManager)
                GameObject.Find("__Gameplay").GetComponent(typeof (TutorialManager))).DoneHeadTut();

        laughTimer = 0;
    }

    /// <summary>
    /// Eases the polyp gravity vector from its current value to toForce over roughly 1/speed
    /// seconds, shaped by smoothCurve. For example, speed 2 takes about 0.5 s. With speed 0 the
    /// loop only ends when stopWhiles is set.
    /// </summary>
    public virtual IEnumerator ChangePolypForces(Vector3 toForce, float speed)
    {
        Vector3 initialForce = dynamicPolyp.m_Gravity;

        float lerp = 0;
        while (lerp <= 1 && !Statics.stopWhiles)
        {
            lerp += Time.deltaTime*speed;
            float curveLerp = smoothCurve.Evaluate(lerp);
            dynamicPolyp.m_Gravity = Vector3.Slerp(initialForce, toForce, curveLerp);
            yield return null;
        }
    }

    /// <summary>
    /// Goes back to the default view. Behaviours are unpaused and the rotation colliders come back
    /// before the camera move, so idle behaviours can start during the transition.
    /// </summary>
    public virtual IEnumerator GoToDefaultSearch(bool checkIfShouldLookAtCam)
    {
        Statics.canControl -= 1;
        foreach (GameObject go in rotationColliders)
            go.collider.enabled = true;
        Statics.pauseBehaviours = false;
        guiControl.SwitchGuiViewToNone();
        monsterBehaviour.SetBehaviour("DefaultBhv");

        // Waits for the camera to arrive at staticCamTargets[0] before restoring colliders and the
        // main GUI.
        yield return StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, false));
        if (!Statics.stopWhiles)
        {
            dynamicPolyp.enabled = true;
            head.collider.enabled = true;
            foreach (MeshCollider mc in headSwipers) mc.enabled = false;
            feetReturner.enabled = false;
            foreach (BoxCollider mc in feetTrunkReturners) mc.enabled = false;
            Statics.canControl += 1;

            Statics.headSearchMode = false;
            Statics.feetSearchMode = false;
            EnableHandsColliders(true);
            EnableEyesColliders(true);
            EnableLipsColliders(true);
            EnablePolypColliders(false);
            EnableMouthCavityColliders(false);
            EnableFeetColliders(false);
            EnableBodyColliders(true);
            EnableBellyCollider(true);
            EnableFeetSearchs(true);

            guiControl.SwitchGuiViewToMain();

            // The caller decides whether the camera should check afterwards if it needs to look at
            // the player.
            if (checkIfShouldLookAtCam)
                ((CameraControl) Camera.main.gameObject.GetComponent(typeof (CameraControl))).CheckIfShouldLookAtCam();
        }
    }

    /// <summary>
    /// Applies the same collider and GUI reset as GoToDefaultSearch, but without waiting. The
    /// camera move starts and the colliders switch in the same frame. Behaviour, pause state and
    /// rotation colliders are left unchanged.
    /// </summary>
    public virtual void GoToItemDefaultUseView(bool checkIfShouldLookAtCam)
    {
        // When stopWhiles is false, the decrement here and the increment below happen in the same
        // frame.
        Statics.canControl -= 1;
        guiControl.SwitchGuiViewToNone();
        StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, false));
        if (!Statics.stopWhiles)
        {
            dynamicPolyp.enabled = true;
            head.collider.enabled = true;
            foreach (MeshCollider mc in headSwipers) mc.enabled = false;
            feetReturner.enabled = false;
            foreach (BoxCollider mc in feetTrunkReturners) mc.enabled = false;
            Statics.canControl += 1;

            Statics.headSearchMode = false;
            Statics.feetSearchMode = false;
            EnableHandsColliders(true);
            EnableEyesColliders(true);
            EnableLipsColliders(true);
            EnablePolypColliders(false);
            EnableMouthCavityColliders(false);
            EnableFeetColliders(false);
            EnableBodyColliders(true);
            EnableBellyCollider(true);
            EnableFeetSearchs(true);

            guiControl.SwitchGuiViewToMain();

            if (checkIfShouldLookAtCam)
                ((CameraControl) Camera.main.gameObject.GetComponent(typeof (CameraControl))).CheckIfShouldLookAtCam();
        }
    }

    /// <summary>
    /// Moves the camera only when it is not already at the default position. This is the only call
    /// here that passes true as the third argument.
    /// </summary>
    public virtual IEnumerator SetCamToDefault()
    {
        if (!Statics.camAtDefaultPos)
            yield return StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, true));
    }

    /// <summary>
    /// Drives a node as if it were swiped, with the swipe strength shrinking linearly from 0.055 to
    /// 0.005 over nudgeTime. Grabbing the node (animatingNode turning true) ends either loop early.
    /// Otherwise the node is released after a 0.2 s grace period.
    /// </summary>
    public virtual IEnumerator NudgeAnimatedNode(AnimatedNode aNode, float nudgeTime)
    {
        Statics.canControl -= 1;
        float timer = nudgeTime;
        while (!Statics.animatingNode && timer > 0)
        {
            timer -= Time.deltaTime;
            // Worked example: halfway through, the value is 0.005 + 0.05*0.5 = 0.03. AnimateNode
            // turns that into 3*deltaTime of normalized time, about 0.05 per frame at 60 fps. With
            // nudgeTime 0 this loop is skipped, so no division runs.
            AnimateNode(aNode, (0.005f + 0.05f*(timer/nudgeTime)));
            yield return null;
        }
        timer = 0.2f;
        while (!Statics.animatingNode && timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }
        Statics.canControl += 1;
        if (!Statics.animatingNode)
            StartCoroutine_Auto(ReleaseAnimatedNode(aNode));
    }

    /// <summary>
    /// Scrubs the node's clip by a swipe amount. Positive values play forward, and negative values
    /// play backward.
    /// </summary>
    public virtual void AnimateNode(AnimatedNode aNode, float screenSwipeY)
    {
        // The first call of a scrub session stops the dance, pauses behaviours and records the
        // node's raising targets. aNodeTargetsChanged is set when the eye target differs from the
        // previous one.
        if (!Statics.animNodeBeganSearch)
        {
            openDanceTimer = 0;
            StartCoroutine_Auto(((MonsterDance) this.gameObject.GetComponent(typeof (MonsterDance))).StopDance());
            Statics.pauseBehaviours = true;
            Statics.animNodeBeganSearch = true;
            Statics.aNodeTargetsChanged = false;
            if (aNode.myTargetEye)
            {
                if (Statics.raisingTarget_Eye != aNode.myTargetEye)
                    Statics.aNodeTargetsChanged = true;
                Statics.raisingTarget_Eye = aNode.myTargetEye;
                Statics.raisingTarget_Head = aNode.myTargetHead;
            }
        }

        if (!monsterAnimation.IsPlaying(aNode.myAnimation.name))
            monsterAnimation.Play(aNode.myAnimation.name);

        // The step is deltaTime*screenSwipeY*100, clamped to [0,1]. For example, a swipe of 0.01
        // at deltaTime 0.02 adds 0.02.
        monsterAnimation[aNode.myAnimation.name].normalizedTime =
            monsterAnimation[aNode.myAnimation.name].normalizedTime + Time.deltaTime*screenSwipeY*100;
        monsterAnimation[aNode.myAnimation.name].normalizedTime =
            Mathf.Clamp(monsterAnimation[aNode.myAnimation.name].normalizedTime, 0, 1);

        // Fires once each time the clip rises past animNodeBeginSearch: it plays the "_Eee" sound
        // with pitch 0.9–1.1, switches behaviour or re-aims the eyes, and activates the node's
        // hiding places. Dropping back to the threshold or below clears the flag, so the next rise
        // fires again.
        if (!Statics.animNodeSearch && monsterAnimation[aNode.myAnimation.name].normalizedTime > animNodeBeginSearch)
        {
            float random = UnityEngine.Random.Range(0.9f, 1.1f);
            SoundManager.PlaySFX(SoundManager.Load(Statics.monsterAudioDef + "_Eee"), 1,
                random);
            // A node with an empty behaviourName changes no behaviour. If the behaviour is already
            // active, only the eyes are re-aimed.
            if (aNode.behaviourName != string.Empty)
            {
                if (monsterBehaviour.currentBehaviour != aNode.behaviourName)
                    monsterBehaviour.SetBehaviour(aNode.behaviourName);
                else if (monsterBehaviour.currentBehaviour == aNode.behaviourName)
                    SetEyesTo(Statics.raisingTarget_Eye);

                // Both checks can pass for the arm search. In that case the second switch wins and
                // leaves no GUI view.
                if (Statics.tutorialActive && aNode.behaviourName == "ArmSearchBhv")
                    guiControl.SwitchGuiViewToMain();
                if (!Statics.foundArmpitTutBug && Statics.scriptedTutorialActive && aNode.behaviourName == "ArmSearchBhv")
                    guiControl.SwitchGuiViewToNone();
            }

            hideAndSeek.activeAnimPlaces = aNode.myHidingPlaces;
            Statics.animNodeSearch = true;

            // In the tutorial, the node's actionName picks which step to mark done. Other names
            // mark none.
            if (Statics.tutorialActive)
                if (aNode.actionName == "ArmL")
                    ((TutorialManager) GameObject.Find("__Gameplay").GetComponent(typeof (TutorialManager))).DoneArmLTut
                        ();
                else if (aNode.actionName == "ArmR")
                    ((TutorialManager) GameObject.Find("__Gameplay").GetComponent(typeof (TutorialManager))).DoneArmRTut
                        ();
                else if (aNode.actionName == "Tongue")
                    ((TutorialManager) GameObject.Find("__Gameplay").GetComponent(typeof (TutorialManager))).
                        DoneTongueTut();

            // Reaching the search point on either arm re-enables the belly collider.
            if (aNode.actionName == "ArmL" || aNode.actionName == "ArmR")
                EnableBellyCollider(true);
        }
        else if (Statics.animNodeSearch && monsterAnimation[aNode.myAnimation.name].normalizedTime <= animNodeBeginSearch)
            Statics.animNodeSearch = false;
    }

    /// <summary>
    /// A null or destroyed node does nothing. Otherwise the clip plays back to rest: speed is 5 if
    /// released past the midpoint, and 2.5 if not or if stopWhiles is set.
    /// </summary>
    public virtual IEnumerator ReleaseAnimatedNode(AnimatedNode aNode)
    {
        if (aNode)
        {
            Statics.canControl -= 1;
            if (!Statics.waitingForOpenDance) StartCoroutine_Auto(WaitForOpenDance());
            float randomPitchT = UnityEngine.Random.Range(0.8f, 1.2f);
            // The integer Random.Range excludes its maximum, so this picks one of the sounds
            // "Tup_01" to "Tup_09".
            int randomTap = UnityEngine.Random.Range(1, 10);

            float animationTimeWas = monsterAnimation[aNode.myAnimation.name].normalizedTime;
            float speed = 5;
            string backAnimation = null;
            if (animationTimeWas > 0.5f && !Statics.stopWhiles) speed = 5;
            else speed = 2.5f;
            float animTime = animationTimeWas;
            backAnimation = aNode.myAnimation.name;
            // Past 0.9, when a backwards clip exists, that clip plays forward from 1 minus the
            // release point. Negating speed makes the subtraction count up. For example, a release
            // at 0.95 starts at 0.05 and reaches 1 after about 0.19 s at speed -5.
            if (animationTimeWas > 0.9f && aNode.myBackwardsAnimation != null)
            {
                backAnimation = aNode.myBackwardsAnimation.name;
                speed = -speed;
                animTime = 1f - (animationTimeWas);
                monsterAnimation.Stop(aNode.myAnimation.name);
                monsterAnimation.Play(backAnimation);
                while (animTime < 1 && !Statics.stopWhiles)
                {
                    animTime -= Time.deltaTime*speed;
                    animTime = Mathf.Clamp(animTime, 0, 1);
                    monsterAnimation[backAnimation].normalizedTime = animTime;

                    if (Statics.animNodeSearch && animTime <= animNodeBeginSearch)
                        Statics.animNodeSearch = false;

                    yield return null;
                }

                SoundManager.PlaySFX(SoundManager.Load("Tup_0" + randomTap.ToString()),
                    0.75f, randomPitchT);
            }
            else
            {
                // Without a backwards clip, the same clip counts down to 0. For example, a release
                // at 0.4 at speed 2.5 takes 0.16 s.
                while (animTime > 0 && !Statics.stopWhiles)
                {
                    animTime -= Time.deltaTime*speed;
                    animTime = Mathf.Clamp(animTime, 0, 1);
                    monsterAnimation[backAnimation].normalizedTime = animTime;

                    if (Statics.animNodeSearch && animTime <= animNodeBeginSearch)
                        Statics.animNodeSearch = false;

                    yield return null;
                }
                SoundManager.PlaySFX(SoundManager.Load("Tup_0" + randomTap.ToString()),
                    0.75f, randomPitchT);
                // Releases past the midpoint add a small bounce: the clip rises just above 0.1 at
                // 2 per second, then falls to 0 at 3 per second. A second, quieter tap with new
                // random pitch follows at volume 0.38.
                if (animationTimeWas > 0.5f && !Statics.stopWhiles)
                {
                    while (animTime <= 0.1f && !Statics.stopWhiles)
                    {
                        animTime += Time.deltaTime*2;
                        monsterAnimation[backAnimation].normalizedTime = animTime;
                        yield return null;
                    }
                    while (animTime > 0 && !Statics.stopWhiles)
                    {
                        animTime -= Time.deltaTime*3;
                        animTime = Mathf.Clamp(animTime, 0, 1);
                        monsterAnimation[backAnimation].normalizedTime = animTime;
                        yield return null;
                    }
                }

				randomPitchT = UnityEngine.Random.Range(0.8f, 1.2f);
				randomTap = UnityEngine.Random.Range(1, 10);
				SoundManager.PlaySFX(SoundManager.Load("Tup_0" + randomTap.ToString()), 0.38f, randomPitchT);
            }

            // Stops whichever clip played the return: the node's own clip or its backwards clip.
            monsterAnimation.Stop(backAnimation);

            // Behaviours resume only when the mouth is closed and no bug hunt is active.
            if (Statics.mouthClosed && Statics.bugHunt == 0) Statics.pauseBehaviours = false;
            // Clearing animNodeBeganSearch makes the next AnimateNode call start a fresh session.
            Statics.animatingNode = false;
            Statics.animNodeBeganSearch = false;
            Statics.canControl += 1;

            if (aNode.behaviourName != string.Empty && !Statics.foundArmpitTutBug && Statics.scriptedTutorialActive && aNode.behaviourName == "ArmSearchBhv")
                guiControl.SwitchGuiViewToScriptedTutorial_Arm();
        }
    }
	
    /// <summary>
    /// Runs until stopWhiles is set. Each cycle waits a random 0.2–1.1 s, holding the countdown at
    /// 1 while eye noise is paused. It then picks a new random eye offset between the min and max
    /// on x and y, with z fixed at 0. The initial 2 is overwritten before it is used.
    /// </summary>
    public virtual IEnumerator EyeNoise()
    {
        float timer = 2;

        while (!Statics.stopWhiles)
        {
            timer = UnityEngine.Random.Range(0.2f, 1.1f);
            while (timer >= 0)
            {
                if (!Statics.pauseEyeNoise) timer -= Time.deltaTime;
                else timer = 1;
                yield return null;
            }

            Statics.eyeNoiseRot = new Vector3(UnityEngine.Random.Range(eyeNoiseRotMin.x, eyeNoiseRotMax.x),
                UnityEngine.Random.Range(eyeNoiseRotMin.y, eyeNoiseRotMax.y), 0);

            yield return null;
        }
    }

    /// <summary>
    /// Waits initialDelay seconds and restarts the wait whenever the camera is rotating. It then
    /// picks a random idle behaviour every 5–16 s until playingBehaviours goes false.
    /// </summary>
    public virtual IEnumerator RandomBehaviour(float initialDelay)
    {
        Statics.playingBehaviours = true;
        Statics.pauseBehaviours = false;

        float timer = initialDelay;
        while (timer > 0 && Statics.playingBehaviours && !Statics.stopWhiles)
        {
            while (Statics.rotateCam && Statics.playingBehaviours && !Statics.stopWhiles)
            {
                timer = initialDelay;
                yield return null;
            }

            timer -= Time.deltaTime;
            yield return null;
        }

        // The count is read once and expects a non-empty list. The loop below does not start while
        // behaviours are paused or the mouth is open.
        int bhvsCount = monsterBehaviour.idleBehaviours.Count;

        while ((Statics.pauseBehaviours || !Statics.mouthClosed) && !Statics.stopWhiles) yield return null;

        while (Statics.playingBehaviours && !Statics.stopWhiles)
        {
            // Picks uniformly, so the same behaviour can come up twice in a row.
            int randomBhvrNo = UnityEngine.Random.Range(0, bhvsCount);
            string randomBhvr = monsterBehaviour.idleBehaviours[randomBhvrNo].name.ToString();
            // A pick made while paused or with the mouth open is skipped, not queued.
            if (!Statics.pauseBehaviours && Statics.mouthClosed) monsterBehaviour.SetBehaviour(randomBhvr);

            float randomWait = UnityEngine.Random.Range(5f, 16f);
            timer = randomWait;
            while (timer > 0 && Statics.playingBehaviours && !Statics.stopWhiles)
            {
                while (Statics.rotateCam && Statics.playingBehaviours && !Statics.stopWhiles)
                {
                    timer = randomWait;
                    yield return null;
                }

                // The countdown holds at 1 while paused or with the mouth open, and restarts fully
                // during camera rotation.
                if (!Statics.pauseBehaviours && Statics.mouthClosed) timer -= Time.deltaTime;
                else timer = 1;
                yield return null;
            }

            yield return null;
        }
    }

    public virtual void LateUpdate()
    {
        // totalAnimationLerp 0 aims the head fully at headTgt, and 1 keeps the animated rotation.
        // For example, 0.25 gives 75% look-at.
        Quaternion newRot = Quaternion.LookRotation(headTgt.position - head.position, headUp);
        head.rotation = Quaternion.Slerp(newRot, head.rotation, Statics.totalAnimationLerp);

        // During a full animation, the head and jaw x are shifted by headLocalOffset unless the
        // head already sits at the fixed base position plus that offset.
        if (Statics.playingFullAnimation && head.localPosition !=
            new Vector3(-3.77643f, 0f, 0f) + Statics.headLocalOffset)
        {
            head.localPosition = head.localPosition + Statics.headLocalOffset;
            jaw.localPosition = jaw.localPosition = new Vector3(jaw.localPosition.x + Statics.headLocalOffset.x,
                jaw.localPosition.y, jaw.localPosition.z);
        }

        // When a follow target is set, the jaw driver copies its pose each frame before the blend
        // below.
        if (jawTgtFollow != null)
        {
            jawDriver.position = jawTgtFollow.position;
            jawDriver.rotation = jawTgtFollow.rotation;
        }

        // The jaw uses the same weighting as the head: 0 follows jawDriver fully, and 1 keeps the
        // animated jaw.
        jaw.position = Vector3.Slerp(jawDriver.position, jaw.position, Statics.totalAnimationLerp);
        jaw.rotation = Quaternion.Slerp(jawDriver.rotation, jaw.rotation, Statics.totalAnimationLerp); 

        if (monsterSkinRenderer)
        {
            // A morpher bone's local y times 100 becomes the weight: y 0.35 gives 35. Blend shape
            // 0 is driven by morpher_U and shape 1 by morpher_Puke. Near zero, a positive weight
            // is snapped back to 0.
            if (Mathf.Abs(morpher_U.localPosition.y) > 0.001f)
                monsterSkinRenderer.SetBlendShapeWeight(0, morpher_U.localPosition.y*100f);
            else if (monsterSkinRenderer.GetBlendShapeWeight(0) > 0)
                monsterSkinRenderer.SetBlendShapeWeight(0, 0);

            if (Mathf.Abs(morpher_Puke.localPosition.y) > 0.001f)
                monsterSkinRenderer.SetBlendShapeWeight(1, morpher_Puke.localPosition.y*100f);
            else if (monsterSkinRenderer.GetBlendShapeWeight(1) > 0)
                monsterSkinRenderer.SetBlendShapeWeight(1, 0);
        }
    }

    /// <summary>
    /// Dilates the pupils and picks a reaction. In the default view with the camera within 11 units
    /// on x, the bug-hunt behaviour depends on whether the mouth is closed. Farther out, the
    /// camera-rotate behaviour is used and the eyes track the bug. In head search or with the eye
    /// stretched, the eyes track the bug only within 5 units.
    /// </summary>
    public virtual void BugHuntStarted()
    {
        StartCoroutine_Auto(DilatePupil(0.5f, 5));

        if (!Statics.feetSearchMode && !Statics.headSearchMode && !Statics.eyeStretched)
        {
            Statics.pauseBehaviours = true;
            if (Mathf.Abs(Camera.main.transform.position.x) < 11)
            {
                if (Statics.mouthClosed && !Statics.mouthOpening)
                {
                    // A closed mouth while eating a pepper or disco dancing keeps the current
                    // behaviour but still pauses behaviours.
                    if (!Statics.eatingPepper && !Statics.neekoDiscoDancing)
                        monsterBehaviour.SetBehaviour("BugHuntBhv");

                    // Outside the scripted tutorial, the GUI tutorial is forced back to default
                    // even when no behaviour was set.
                    if (!Statics.scriptedTutorialActive)
                        guiControl.ForcePreviousTutToDefault();
                }
                else monsterBehaviour.SetBehaviour("BugHuntMopenBhv");
            }
            else
            {
                monsterBehaviour.SetBehaviour("CamRotateBhv");
                StartCoroutine_Auto(ChangeEyeTarget(Statics.currentFlyingBug, 0.2f, 2));
            }
        }
        else if (Statics.eyeStretched || Statics.headSearchMode)
        {
            if (Mathf.Abs(Camera.main.transform.position.x) < 5)
                StartCoroutine_Auto(ChangeEyeTarget(Statics.currentFlyingBug, 0.2f, 2));
        }
    }

    /// <summary>
    /// Moves the eye target to the first remaining flying bug. With none left, it faces front and
    /// resets the current bug to the front target.
    /// </summary>
    public virtual void BugCaught()
    {
        if (hideAndSeek.bugsFlying.Count == 0)
        {
            Statics.currentFlyingBug = staticTargetFront;
            SetEyesToFront();
        }
        else
        {
            Statics.currentFlyingBug = hideAndSeek.bugsFlying[0].transform;
            StartCoroutine_Auto(ChangeEyeTarget(Statics.currentFlyingBug, 0.2f, 2));
        }
    }

    /// <summary>
    /// Acts only once no bugs are flying. Pupils shrink back, and the reaction depends on the view,
    /// the mouth state and whether the last bug was caught.
    /// </summary>
    public virtual void BugHuntEnded(bool bugCaught, bool gameFinished)
    {
        if (hideAndSeek.bugsFlying.Count == 0)
        {
            StartCoroutine_Auto(DilatePupil(0, 5));
            if (!Statics.feetSearchMode && !Statics.headSearchMode && !Statics.eyeStretched)
            {
                Statics.currentFlyingBug = staticTargetFront;
                if (Statics.mouthClosed)
                {
                    if (bugCaught && !Statics.pauseBehaviours && !gameFinished && !Statics.neekoDiscoDancing)
                    {
                        monsterBehaviour.SetBehaviour("SmileBhv");
                        // The integer range excludes its maximum, so the chance of a laugh is 1 in
                        // randomBugHuntLaugh. With 3 that is one in three, and with 1 or less it
                        // always laughs. The pitch varies by -0.1 to +0.15.
                        int random = UnityEngine.Random.Range(0, randomBugHuntLaugh);
                        if (random == 0)
                        {
                            float rndVar = UnityEngine.Random.Range(-0.1f, 0.15f);
                            StartCoroutine_Auto(PlayLaugh(laugh_S, laugh_S.laughPitch + rndVar));
                        }
                    }
                    else if (!bugCaught && !Statics.pauseBehaviours && !gameFinished) SetEyesToFront();
                    else if (Statics.neekoDiscoDancing) SetEyesToFront();
                }
                else monsterBehaviour.SetBehaviour("MouthSearchBhv");
            }
            else if (Statics.headSearchMode) SetEyesTo(playerEyesTarget);
        }
    }


    /// <summary>
    /// Closes the mouth only if it is open, then eases the jaw toward its normal head target at
    /// rate 2.
    /// </summary>
    public virtual void SetMouthToNormal()
    {
        if (!Statics.mouthClosed)
            StartCoroutine_Auto(CloseMouth());
        StartCoroutine_Auto(ChangeJawTarget(jawHeadNormal, 2));
    }

    /// <summary>
    /// Like SetMouthToNormal, but the jaw heads for the closed target.
    /// </summary>
    public virtual void SetMouthToClosed()
    {
        if (!Statics.mouthClosed)
            StartCoroutine_Auto(CloseMouth());
        StartCoroutine_Auto(ChangeJawTarget(jawHeadClosed, 2));
    }

    /// <summary>
    /// Opens the mouth only if it is closed, then hands the jaw to the animated target at the
    /// faster rate of 5.
    /// </summary>
    public virtual void SetMouthToOpen()
    {
        if (Statics.mouthClosed)
            StartCoroutine_Auto(OpenMouth());
        StartCoroutine_Auto(ChangeJawTarget(jawAnim, 5));
    }

    public virtual void SetEyesToFront()
    {
        OpenPokedEyes();
        StopEyeBrowse();
        StartCoroutine_Auto(ChangeEyeTarget(staticTargetFront, 0.2f, 2));
    }

    /// <summary>
    /// Same as SetEyesToFront but without OpenPokedEyes, so poked eyes stay as they are.
    /// </summary>
    public virtual void SetEyesToPoked()
    {
        StopEyeBrowse();
        StartCoroutine_Auto(ChangeEyeTarget(staticTargetFront, 0.2f, 2));
    }

    /// <summary>
    /// Ignored while already browsing. DoEyeBrowse is started by name, because Unity can only stop
    /// a coroutine by name if it was started by name.
    /// </summary>
    public virtual void SetEyesToBrowse(float initialDelay)
    {
        if (!Statics.eyesBrowsing)
        {
            OpenPokedEyes();
            StartCoroutine_Auto(ChangeEyeTarget(staticTargetFront, 0.2f, 2f));
            StartCoroutine("DoEyeBrowse", initialDelay);
            Statics.browseAways = 0;
        }
    }

    public virtual void SetEyesTo(Transform toTarget)
    {
        OpenPokedEyes();
        StopEyeBrowse();
        StartCoroutine_Auto(ChangeEyeTarget(toTarget, 0.2f, 2));
    }

    /// <summary>
    /// Setting the stop flag and yielding one frame lets any earlier copy of this loop exit before
    /// this one clears the flag and runs. Over about one second each morpher height is lerped
    /// toward 0 by a growing factor. For example, y 0.4 at factor 0.5 becomes 0.2, and at factor 1
    /// or more it reaches 0.
    /// </summary>
    public virtual IEnumerator RewindMouthBlendshapes()
    {
        Statics.stopBlendLerp = true;
        yield return null;
        Statics.stopBlendLerp = false;
        if (monsterSkinRenderer)
        {
            float blendLerp = 0;
            while (blendLerp < 1f && !Statics.stopBlendLerp)
            {
                blendLerp += Time.deltaTime;
                if (Mathf.Abs(morpher_U.localPosition.y) > 0.001f)
                {
                    morpher_U.localPosition = morpher_U.localPosition = new Vector3(morpher_U.localPosition.x,
                        Mathf.Lerp(morpher_U.localPosition.y, 0, blendLerp), morpher_U.localPosition.z);
                    // Writes the weight directly so the fade shows in the same frame, with the
                    // same ×100 mapping as LateUpdate.
                    monsterSkinRenderer.SetBlendShapeWeight(0, morpher_U.localPosition.y*100f);
                }
                else if (monsterSkinRenderer.GetBlendShapeWeight(0) > 0)
                    monsterSkinRenderer.SetBlendShapeWeight(0, 0);

                if (Mathf.Abs(morpher_Puke.localPosition.y) > 0.001f)
                {
                    morpher_Puke.localPosition = morpher_Puke.localPosition = new Vector3(morpher_Puke.localPosition.x,
                        Mathf.Lerp(morpher_Puke.localPosition.y, 0, blendLerp), morpher_Puke.localPosition.z);
                    monsterSkinRenderer.SetBlendShapeWeight(1, morpher_Puke.localPosition.y*100f);
                }
                else if (monsterSkinRenderer.GetBlendShapeWeight(1) > 0)
                    monsterSkinRenderer.SetBlendShapeWeight(1, 0);
                yield return null;
            }
        }
    }
}
