/*
 * These are the controller's coroutine bodies. Each is wrapped in a generator object that holds
 * its arguments and a reference back to the MonsterController, and enumerating it runs the
 * sequence frame by frame under a Unity coroutine. The sequences coordinate through shared Statics
 * flags. canControl is lowered at the start of a sequence that blocks input and raised again at
 * its end, stopWhiles cuts short most loops, and flags such as animatingNode, pauseBehaviours,
 * eyesBrowsing and playingBehaviours let one sequence hold or end another. Some chain directly: a
 * nudge starts a release, a slap waits on a head bob, and the default-search and camera-return
 * sequences wait on a camera move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MonsterController : MonoBehaviour {
    internal sealed partial class DefaultSearchGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        /// <summary>
        /// The flag and controller given to the constructor are copied into every enumerator this
        /// generator creates.
        /// </summary>
        internal bool checkIfShouldLookAtCam;
        internal MonsterController self;
        public DefaultSearchGenerator(bool checkIfShouldLookAtCam, MonsterController self_) { this.checkIfShouldLookAtCam = checkIfShouldLookAtCam; self = self_; }
        /// <summary>
        /// A fresh enumerator is built on each call, so every enumeration starts the sequence again
        /// from state 0.
        /// </summary>
        public override IEnumerator<UnityEngine.Coroutine> GetEnumerator() => new DefaultSearchEnumerator(checkIfShouldLookAtCam, self);
        internal sealed partial class DefaultSearchEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator {
            internal int rotationColliderIndex, rotationColliderCount, headSwiperIndex, headSwiperCount, feetTrunkReturnerIndex, feetTrunkReturnerCount;
            internal GameObject[] rotationColliders;
            internal MeshCollider[] headSwipers;
            internal BoxCollider[] feetTrunkReturners;
            internal bool checkIfShouldLookAtCam;
            internal MonsterController self;
            public DefaultSearchEnumerator(bool checkIfShouldLookAtCam, MonsterController self_) { this.checkIfShouldLookAtCam = checkIfShouldLookAtCam; self = self_; }
            /// <summary>
            /// This is a two-step state machine. State 0 does the setup and yields the camera move,
            /// state 2 finishes once the move is done, and any other state just returns false.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    // Input is blocked here and raised again only in the second step, and only
                    // when stopWhiles is clear there.
                    Statics.canControl--;
                    rotationColliderIndex = 0;
                    rotationColliders = self.rotationColliders;
                    rotationColliderCount = rotationColliders.Length;
                    // The rotation colliders are switched on in the first step, before the camera
                    // starts moving.
                    for (; rotationColliderIndex < rotationColliderCount; rotationColliderIndex++) rotationColliders[rotationColliderIndex].collider.enabled = true;
                    Statics.pauseBehaviours = false;
                    self.guiControl.SwitchGuiViewToNone();
                    self.monsterBehaviour.SetBehaviour("DefaultBhv");
                    // Yielding the Coroutine makes Unity wait until the camera reaches
                    // staticCamTargets[0]. The 2 selects the case that runs when the enumerator
                    // resumes.
                    return Yield(2, self.StartCoroutine_Auto(self.camTarget.MoveOnDemand(self.staticCamTargets[0], self.smoothCurve, false)));
                case 2:
                    // If stopWhiles was set during the camera move, the whole restore is skipped,
                    // including the canControl increment and the GUI switch.
                    if (!Statics.stopWhiles) {
                        self.dynamicPolyp.enabled = true;
                        self.head.collider.enabled = true;
                        headSwiperIndex = 0;
                        headSwipers = self.headSwipers;
                        headSwiperCount = headSwipers.Length;
                        // The head and feet search helpers are turned off: the head swipers, the
                        // feet returner and every trunk returner.
                        for (; headSwiperIndex < headSwiperCount; headSwiperIndex++) headSwipers[headSwiperIndex].enabled = false;
                        self.feetReturner.enabled = false;
                        feetTrunkReturnerIndex = 0;
                        feetTrunkReturners = self.feetTrunkReturners;
                        feetTrunkReturnerCount = feetTrunkReturners.Length;
                        for (; feetTrunkReturnerIndex < feetTrunkReturnerCount; feetTrunkReturnerIndex++) feetTrunkReturners[feetTrunkReturnerIndex].enabled = false;
                        Statics.canControl++;
                        Statics.headSearchMode = false;
                        Statics.feetSearchMode = false;
                        // This sets the default collider layout: hands, eyes, lips, body, belly
                        // and feet searches on; polyp, mouth cavity and feet colliders off.
                        self.EnableHandsColliders(true);
                        self.EnableEyesColliders(true);
                        self.EnableLipsColliders(true);
                        self.EnablePolypColliders(false);
                        self.EnableMouthCavityColliders(false);
                        self.EnableFeetColliders(false);
                        self.EnableBodyColliders(true);
                        self.EnableBellyCollider(true);
                        self.EnableFeetSearchs(true);
                        self.guiControl.SwitchGuiViewToMain();
                        // The camera look check runs only when the caller asked for it, and only
                        // after the main GUI is back.
                        if (checkIfShouldLookAtCam) ((CameraControl)UnityEngine.Camera.main.gameObject.GetComponent(typeof(CameraControl))).CheckIfShouldLookAtCam();
                    }
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }
    [System.Serializable]
    internal sealed class CamToDefaultGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal MonsterController self;
        public CamToDefaultGenerator(MonsterController self_) => this.self = self_;
        public override IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            // It yields nothing when the camera is already at its default position. Otherwise it
            // waits for the move, passing true as the third argument where the default search
            // passes false.
            if (!Statics.camAtDefaultPos) {
                yield return self.StartCoroutine_Auto(self.camTarget.MoveOnDemand(self.staticCamTargets[0], self.smoothCurve, true));
            }
        }
    }
    [System.Serializable]
    internal sealed class NudgeNodeGenerator : Boo.Lang.GenericGenerator<object> {
        /// <summary>
        /// The node, the nudge length in seconds and the controller are kept for the enumeration.
        /// </summary>
        internal AnimatedNode aNode;
        internal float nudgeTime;
        internal MonsterController self;
        public NudgeNodeGenerator(AnimatedNode aNode, float nudgeTime, MonsterController self_) {
            this.aNode = aNode;
            this.nudgeTime = nudgeTime;
            this.self = self_;
        }
        public override IEnumerator<object> GetEnumerator() {
            // Input stays blocked for the nudge and the short wait after it, and is raised before
            // any release starts.
            Statics.canControl--;
            float timer = nudgeTime;
            // The loop ends early as soon as some node animation begins. With a nudgeTime of zero
            // or less it never runs, so the division below cannot use a zero nudgeTime.
            while (!Statics.animatingNode && timer > 0) {
                timer -= UnityEngine.Time.deltaTime;
                // The strength falls linearly from 0.055 to 0.005 as the timer runs down; with
                // nudgeTime 1 and 0.5 seconds left it is 0.005 + 0.05 × 0.5 = 0.03.
                self.AnimateNode(aNode, 0.005f + 0.05f*(timer/nudgeTime));
                yield return null;
            }
            // A further 0.2 seconds gives another node animation a chance to start before this
            // node is let go.
            timer = 0.2f;
            while (!Statics.animatingNode && timer > 0) {
                timer -= UnityEngine.Time.deltaTime;
                yield return null;
            }
            Statics.canControl++;
            // The release starts only if no node animation began meanwhile.
            if (!Statics.animatingNode) self.StartCoroutine_Auto(self.ReleaseAnimatedNode(aNode));
        }
    }
    [System.Serializable]
    internal sealed class ReleaseNodeGenerator : Boo.Lang.GenericGenerator<object> {
        internal AnimatedNode aNode;
        internal MonsterController self;
        public ReleaseNodeGenerator(AnimatedNode aNode, MonsterController self_) {
            this.aNode = aNode;
            this.self = self_;
        }
        public override IEnumerator<object> GetEnumerator() {
            // A null node ends the enumeration before canControl is touched, so the counter stays
            // balanced.
            if (aNode == null) yield break;
            Statics.canControl--;
            // The wait for the open dance is started only when one is not already running.
            if (!Statics.waitingForOpenDance) self.StartCoroutine_Auto(self.WaitForOpenDance());
            float pitch = UnityEngine.Random.Range(0.8f, 1.2f);
            // The integer Range excludes its upper bound, so soundIndex is 1 to 9 and the clip
            // name becomes "Tup_01" through "Tup_09".
            int soundIndex = UnityEngine.Random.Range(1, 10);
            float startTime = self.monsterAnimation[aNode.myAnimation.name].normalizedTime;
            float speed;
            // A node pulled past halfway springs back twice as fast: 5 instead of 2.5 normalized
            // units per second.
            if (startTime > 0.5f && !Statics.stopWhiles) speed = 5f; else speed = 2.5f;
            float animTime = startTime;
            string animName = aNode.myAnimation.name;
            // A node almost fully pulled plays its backwards clip forward instead, when one is
            // set. Without a backwards clip it takes the else branch even above 0.9.
            if (startTime > 0.9f && aNode.myBackwardsAnimation != null) {
                animName = aNode.myBackwardsAnimation.name;
                speed = -speed;
                // For example, a startTime of 0.95 starts the backwards clip at 0.05. Because
                // speed is negated, the subtraction below raises the time toward 1.
                animTime = 1f - startTime;
                self.monsterAnimation.Stop(aNode.myAnimation.name);
                self.monsterAnimation.Play(animName);
                // The clamp pins animTime at exactly 1, which ends the loop.
                while (animTime < 1 && !Statics.stopWhiles) {
                    animTime -= UnityEngine.Time.deltaTime*speed;
                    animTime = UnityEngine.Mathf.Clamp(animTime, 0f, 1f);
                    self.monsterAnimation[animName].normalizedTime = animTime;
                    // The node search flag is cleared once the time is at or below
                    // animNodeBeginSearch.
                    if (Statics.animNodeSearch && animTime <= self.animNodeBeginSearch) Statics.animNodeSearch = false;
                    yield return null;
                }
                SoundManager.PlaySFX(SoundManager.Load("Tup_0" + soundIndex), 0.75f, pitch);
            }
            else {
                // The clip's normalized time is run down to 0, clamped so it never goes negative.
                // From 0.7 at speed 5 this takes about 0.14 seconds.
                while (animTime > 0 && !Statics.stopWhiles) {
                    animTime -= UnityEngine.Time.deltaTime*speed;
                    animTime = UnityEngine.Mathf.Clamp(animTime, 0f, 1f);
                    self.monsterAnimation[animName].normalizedTime = animTime;
                    if (Statics.animNodeSearch && animTime <= self.animNodeBeginSearch) Statics.animNodeSearch = false;
                    yield return null;
                }
                SoundManager.PlaySFX(SoundManager.Load("Tup_0" + soundIndex), 0.75f, pitch);
                // Nodes released from past halfway bounce: up to just over 0.1 at 2 per second,
                // back to 0 at 3 per second, then a second sound at half the volume with a new
                // pitch and clip.
                if (startTime > 0.5f && !Statics.stopWhiles) {
                    while (animTime <= 0.1f && !Statics.stopWhiles) {
                        animTime += UnityEngine.Time.deltaTime*2;
                        self.monsterAnimation[animName].normalizedTime = animTime;
                        yield return null;
                    }
                    while (animTime > 0 && !Statics.stopWhiles) {
                        animTime -= UnityEngine.Time.deltaTime*3;
                        animTime = UnityEngine.Mathf.Clamp(animTime, 0f, 1f);
                        self.monsterAnimation[animName].normalizedTime = animTime;
                        yield return null;
                    }
                    pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                    soundIndex = UnityEngine.Random.Range(1, 10);
                    SoundManager.PlaySFX(SoundManager.Load("Tup_0" + soundIndex), 0.38f, pitch);
                }
            }
            // The flags are reset only after the clip stops. Behaviours resume only if the mouth
            // is closed and no bug hunt is active.
            self.monsterAnimation.Stop(animName);
            if (Statics.mouthClosed && Statics.bugHunt == 0) Statics.pauseBehaviours = false;
            Statics.animatingNode = false;
            Statics.animNodeBeganSearch = false;
            Statics.canControl++;
            // When the scripted tutorial is active and the armpit bug is not yet found, releasing
            // a node tied to "ArmSearchBhv" moves the GUI to the arm tutorial step.
            if (aNode.behaviourName != string.Empty && !Statics.foundArmpitTutBug && Statics.scriptedTutorialActive && aNode.behaviourName == "ArmSearchBhv") self.guiControl.SwitchGuiViewToScriptedTutorial_Arm();
        }
    }
    [System.Serializable]
    internal sealed class IdleBehavioursGenerator : Boo.Lang.GenericGenerator<object> {
        internal float initialDelay;
        internal MonsterController self;
        public IdleBehavioursGenerator(float initialDelay, MonsterController self_) {
            this.initialDelay = initialDelay;
            this.self = self_;
        }
        public override IEnumerator<object> GetEnumerator() {
            // Setting playingBehaviours lets another sequence end this loop by clearing it.
            Statics.playingBehaviours = true;
            Statics.pauseBehaviours = false;
            float timer = initialDelay;
            while (timer > 0 && Statics.playingBehaviours && !Statics.stopWhiles) {
                // While the camera rotates, the initial delay starts over in full, so idle play
                // begins only after initialDelay seconds without rotation.
                while (Statics.rotateCam && Statics.playingBehaviours && !Statics.stopWhiles) {
                    timer = initialDelay;
                    yield return null;
                }
                timer -= UnityEngine.Time.deltaTime;
                yield return null;
            }
            // The count is read once, so idle behaviours added to or removed from the list later
            // are not seen by this loop.
            int behaviourCount = self.monsterBehaviour.idleBehaviours.Count;
            // The first behaviour waits until behaviours are unpaused and the mouth is closed.
            while ((Statics.pauseBehaviours || !Statics.mouthClosed) && !Statics.stopWhiles) {
                yield return null;
            }
            while (Statics.playingBehaviours && !Statics.stopWhiles) {
                // The integer Range excludes its upper bound, so the index is 0 to behaviourCount
                // minus 1.
                int index = UnityEngine.Random.Range(0, behaviourCount);
                string behaviourName = self.monsterBehaviour.idleBehaviours[index].name.ToString();
                if (!Statics.pauseBehaviours && Statics.mouthClosed) self.monsterBehaviour.SetBehaviour(behaviourName);
                // Each behaviour is held for a random 5 to 16 seconds.
                float duration = UnityEngine.Random.Range(5f, 16f);
                timer = duration;
                while (timer > 0 && Statics.playingBehaviours && !Statics.stopWhiles) {
                    while (Statics.rotateCam && Statics.playingBehaviours && !Statics.stopWhiles) {
                        timer = duration;
                        yield return null;
                    }
                    // While paused or with the mouth open, the countdown is held at 1 second, so
                    // at least one second of free time passes before the next pick. Camera
                    // rotation instead restarts the full duration.
                    if (!Statics.pauseBehaviours && Statics.mouthClosed) timer -= UnityEngine.Time.deltaTime; else timer = 1f;
                    yield return null;
                }
                yield return null;
            }
        }
    }
    [System.Serializable]
    internal sealed class EyeBrowsingGenerator : Boo.Lang.GenericGenerator<object> {
        internal float delay;
        internal MonsterController self;
        public EyeBrowsingGenerator(float delay, MonsterController self_) {
            this.delay = delay;
            this.self = self_;
        }
        public override IEnumerator<object> GetEnumerator() {
            // Clearing eyesBrowsing from elsewhere ends this loop, and resetting browseAways here
            // makes each run start from the front.
            Statics.eyesBrowsing = true;
            Statics.browseAways = 0;
            float extraWait = 0;
            float timer = delay;
            while (timer > 0 && Statics.eyesBrowsing && !Statics.stopWhiles) {
                timer -= UnityEngine.Time.deltaTime;
                yield return null;
            }
            while (Statics.eyesBrowsing && !Statics.stopWhiles) {
                if (Statics.browseAways < 2) {
                    int targetIndex = UnityEngine.Random.Range(0, Statics.browseEyeTgts.Count);
                    // Picking index 0 does not count as looking away, so the return to the front
                    // comes after two non-zero picks.
                    if (targetIndex != 0) Statics.browseAways++;
                    self.monsterBehaviour.SetFace(Statics.browsingFace, false);
                    self.StartCoroutine_Auto(self.ChangeEyeTarget(Statics.browseEyeTgts[targetIndex], 0.2f, 2f));
                    // When the head is not independent, it reuses the eye index. browseHeadTgts
                    // then needs at least as many entries as browseEyeTgts.
                    if (Statics.headIndependent) targetIndex = UnityEngine.Random.Range(0, Statics.browseHeadTgts.Count);
                    self.StartCoroutine_Auto(self.ChangeHeadOffsetTgt(Statics.browseHeadTgts[targetIndex], 0.2f));
                    extraWait = 0;
                }
                else {
                    self.monsterBehaviour.SetFace(Statics.currentFace, true);
                    self.StartCoroutine_Auto(self.ChangeEyeTarget(self.staticTargetFront, 0.2f, 2f));
                    Statics.browseAways = 0;
                    if (Statics.headIndependent) {
                        int headIndex = UnityEngine.Random.Range(0, Statics.browseHeadTgts.Count);
                        self.StartCoroutine_Auto(self.ChangeHeadOffsetTgt(Statics.browseHeadTgts[headIndex], 0.2f));
                    }
                    else self.StartCoroutine_Auto(self.ChangeHeadOffsetTgt(self.staticTargetFront, 0.2f));
                    // After returning to the front, the next glance waits 2 extra seconds, so a
                    // cycle lasts 2.4 to 4 seconds instead of 0.4 to 2.
                    extraWait = 2;
                }
                float wait = UnityEngine.Random.Range(0.4f, 2f);
                timer = wait + extraWait;
                while (timer > 0 && Statics.eyesBrowsing && !Statics.stopWhiles) {
                    timer -= UnityEngine.Time.deltaTime;
                    yield return null;
                }
                yield return null;
            }
        }
    }
    [System.Serializable]
    internal sealed class StartupGenerator : Boo.Lang.GenericGenerator<object> {
        internal MonsterController self;
        public StartupGenerator(MonsterController self_) => this.self = self_;
        public override IEnumerator<object> GetEnumerator() {
            // The startup clips play one after another, each waited on until the Animation
            // component reports nothing playing.
            UnityEngine.AnimationClip[] clips = self.startupAnimations;
            for (int i = 0; i < clips.Length; i++) {
                // A speed of 200000 makes each clip reach its end almost at once, so the pose
                // settles within about a frame.
                self.monsterAnimation[clips[i].name].speed = 200000f;
                self.monsterAnimation.Play(clips[i].name);
                while (self.monsterAnimation.isPlaying && !Statics.stopWhiles) {
                    yield return null;
                }
            }
            // Only eyes whose GameObject is active get their eyelids reset. The speed of 200 makes
            // the reset near-instant.
            foreach (Eye eye in self.eyeScripts) {
                if (eye.gameObject.activeSelf) {
                    self.StartCoroutine_Auto(eye.SetEyelidState("Default", 200f));
                }
            }
            // MonsterReady is called only after the eyelid reset reports it has finished, unless
            // stopWhiles ends the wait first.
            while (!Statics.eyeStateFinished && !Statics.stopWhiles) {
                yield return null;
            }
            Statics.headTgtOffset = 0;
            self.MonsterReady();
        }
    }
    [System.Serializable]
    internal sealed class ToeStretchGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal UnityEngine.GameObject toeObj;
        internal MonsterController self;
        public ToeStretchGenerator(UnityEngine.GameObject toeObj, MonsterController self_) {
            this.toeObj = toeObj;
            this.self = self_;
        }
        public override IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            // nodeStretched keeps the toe object after the nudge ends; only toeStretched is
            // cleared.
            Statics.toeStretched = true;
            Statics.nodeStretched = toeObj;
            // The generator waits for the toe's Node to finish a nudge of 6 in the downward
            // direction, using the toe spring speed and curve.
            yield return self.StartCoroutine_Auto(((Node)toeObj.GetComponent(typeof(Node))).Nudge(6f, self.toeSpringSpeed, self.toeSpringCurve, -UnityEngine.Vector3.up));
            Statics.toeStretched = false;
        }
    }
    [System.Serializable]
    internal sealed class SlapGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal float dragDistance;
        internal MonsterController self;
        public SlapGenerator(float dragDistance, MonsterController self_) {
            this.dragDistance = dragDistance;
            this.self = self_;
        }
        public override IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            // Every eye closes, including inactive ones, but the eyelids are restored later only
            // on active eyes.
            self.monsterAudio.PlaySlap();
            foreach (Eye eye in self.eyeScripts) {
                self.StartCoroutine_Auto(eye.CloseEye(self.blinkingSpeed));
            }
            self.WiggleEyes(2f, 0.7f);
            // The slap waits for the full head bob, which also turns the gaze to the front at its
            // midpoint.
            yield return self.StartCoroutine_Auto(self.HeadBob(dragDistance, true));
            if (!Statics.stopWhiles) {
                // Unless stopped, the mouth release sequence is marked finished and the eyelids go
                // back to Default at blinking speed.
                Statics.mouthReleaseSequenceInProgress = false;
                foreach (Eye eye in self.eyeScripts) {
                    if (eye.gameObject.activeSelf) {
                        self.StartCoroutine_Auto(eye.SetEyelidState("Default", self.blinkingSpeed));
                    }
                }
            }
        }
    }
    [System.Serializable]
    internal sealed class HeadBobGenerator : Boo.Lang.GenericGenerator<object> {
        internal float dragDistance;
        internal bool straightenSight;
        internal MonsterController self;
        public HeadBobGenerator(float dragDistance, bool straightenSight, MonsterController self_) {
            this.dragDistance = dragDistance;
            this.straightenSight = straightenSight;
            this.self = self_;
        }
        public override IEnumerator<object> GetEnumerator() {
            // Progress runs from 0 to 1 at headBobSpeed per second, split at 0.5 so the gaze can
            // be straightened between the halves.
            float progress = 0;
            UnityEngine.Vector3 bellyPos;
            while (progress < 0.5f && !Statics.stopWhiles) {
                progress += UnityEngine.Time.deltaTime*self.headBobSpeed;
                progress = UnityEngine.Mathf.Clamp(progress, 0f, 1f);
                // Head offset and swing scale by 1 + curve(progress) × dragDistance ×
                // headBobintensity. With a curve value of 0.5, a drag of 2 and an intensity of 1,
                // they double.
                self.headOffsetAmt = self.initialHeadOffset*(1f + self.headBobCurve.Evaluate(progress)*dragDistance*self.headBobintensity);
                self.headSwingInfluence = self.initialHeadSwing*(1f + self.headBobCurve.Evaluate(progress)*dragDistance*self.headBobintensity);
                bellyPos = self.belly.localPosition;
                // The belly's local x moves by a seventh of the head's change; in the example
                // above it is 1 + 1/7, about 1.14 times its initial value.
                bellyPos.x = self.initialBellyPos*(1f + self.headBobCurve.Evaluate(progress)*dragDistance*self.headBobintensity/7);
                self.belly.localPosition = bellyPos;
                yield return null;
            }
            // Only the slap path asks for this, and the eye turn is started without waiting, so
            // the second half runs alongside it.
            if (straightenSight) self.StartCoroutine_Auto(self.ChangeEyeTarget(self.staticTargetFront, 0.05f, 2f));
            while (progress < 1 && !Statics.stopWhiles) {
                progress += UnityEngine.Time.deltaTime*self.headBobSpeed;
                progress = UnityEngine.Mathf.Clamp(progress, 0f, 1f);
                self.headOffsetAmt = self.initialHeadOffset*(1f + self.headBobCurve.Evaluate(progress)*dragDistance*self.headBobintensity);
                self.headSwingInfluence = self.initialHeadSwing*(1f + self.headBobCurve.Evaluate(progress)*dragDistance*self.headBobintensity);
                bellyPos = self.belly.localPosition;
                bellyPos.x = self.initialBellyPos*(1f + self.headBobCurve.Evaluate(progress)*dragDistance*self.headBobintensity/7);
                self.belly.localPosition = bellyPos;
                yield return null;
            }
            // The values are set back to their stored initial values after the loop, so whatever
            // the curve ends on at progress 1, or a stopWhiles break, leaves no offset behind.
            self.headOffsetAmt = self.initialHeadOffset;
            self.headSwingInfluence = self.initialHeadSwing;
            bellyPos = self.belly.localPosition;
            bellyPos.x = self.initialBellyPos;
            self.belly.localPosition = bellyPos;
            if (Statics.bugHunt > 0 && Statics.currentFlyingBug != null) self.StartCoroutine_Auto(self.ChangeEyeTarget(Statics.currentFlyingBug, 0.05f, 2f));
        }
    }
}
