/*
 * Coroutine state machines for MonsterController: each MoveNext advances one step, keeps its
 * progress in _state, and treats state 1 as finished. The freeze routine puts a frozen overlay on
 * the camera, slows and freezes every flying bug, dims the main light and tints it blue, fades
 * back over freezeDuration, then thaws each bug with a cracking sound. The disco routine sets up a
 * disco ball, a background material and confetti once, then keeps fading the main light between
 * colors while Statics.neekoDiscoDancing is true. Each BugsOut routine gathers hiding places, ends
 * at once if none qualify, and otherwise waits waitFor seconds before starting
 * hideAndSeek.AllBugsOut on the owner. Statics.freeze, Statics.neekoDiscoDancing and
 * Statics.pauseBehaviours tie these routines to the rest of the game.
 */
#pragma warning disable 108, 109
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public partial class MonsterController : MonoBehaviour
{
    internal sealed partial class FreezeBugsGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal sealed partial class FreezeBugsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Each call runs one frame of the freeze. A state other than 1, 2 or 3 means a fresh
            /// start, 2 means the fade-in phase and 3 means the fade-back phase. Returning the
            /// value of YieldDefault makes Unity resume this on the next frame.
            /// </summary>
            public override bool MoveNext()
            {
                // State 1 is set only just before a final return false, so any later call reports
                // that the routine is finished.
                if (_state == 1)
                    return false;
                if (_state != 2 && _state != 3)
                {
                    // The timer restarts at zero on every fresh run, and both fade phases measure
                    // against it.
                    freezeDurationCurrent = 0;
                    // If a freeze is already running, this run ends without creating an overlay or
                    // touching any bug. The running freeze keeps its own timing and remains the
                    // only one that clears the flag.
                    if (Statics.freeze)
                    {
                        YieldDefault(1);
                        return false;
                    }
                    // The flag is raised before any setup and is cleared only in the cleanup
                    // below, so a second freeze started during this one returns at the check
                    // above.
                    Statics.freeze = true;
                    // The overlay is placed at the camera's position and then parented to the
                    // camera, so it follows every later camera move.
                    frozenScreen = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(freezeScreenPfab, UnityEngine.Camera.main.transform.position, UnityEngine.Quaternion.identity);
                    frozenScreen.transform.parent = UnityEngine.Camera.main.transform;
                    // Half a turn about Y, set in local space, so the turn is relative to the
                    // camera and not the world.
                    frozenScreen.transform.localEulerAngles = new UnityEngine.Vector3(0, -180, 0);
                    frozenScript = (FrozenScreen) frozenScreen.GetComponent(typeof(FrozenScreen));
                    // Texture and tint are set on the loaded material each run, so whatever
                    // texture and tint an earlier freeze left on it are replaced.
                    frozenMtl = UnityEngine.Resources.Load("FrozenScreen") as UnityEngine.Material;
                    frozenTxtr = null;
                    // Only the exact string "HD" picks the HD texture. Any other value, null
                    // included, falls through to the SD one.
                    if (GUI_Control.resDef == "HD")
                        frozenTxtr = UnityEngine.Resources.Load("menu_frozen_screen_HD") as UnityEngine.Texture2D;
                    else
                        frozenTxtr = UnityEngine.Resources.Load("menu_frozen_screen_SD") as UnityEngine.Texture2D;
                    frozenMtl.mainTexture = frozenTxtr;
                    // The base tint is read once, so each frame below changes only the alpha and
                    // keeps the loaded RGB.
                    tintColor = frozenMtl.GetColor("_TintColor");
                    // FrozenScreen gets the material and the starting tint before the first frame,
                    // so it shows from this frame on.
                    frozenScript.SetMaterialTo(frozenMtl, tintColor);
                    frozenScript.SetTransforms();
                    flyingBug = null;
                    bugAnimation = null;
                    bugFlyingSpeedWas = default(float);
                    // One speed, taken from the monster settings, serves both as the base for
                    // slowing and as the value restored at thaw. A state that ran at another speed
                    // before the freeze ends up at this speed.
                    bugFlyingSpeedWas = UberManager.monster.bugFlyingSpeedAndroid;
                    // Walks every object in bugsFlying at the moment the freeze starts. Bugs added
                    // later are not slowed here.
                    bugEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self.hideAndSeek.bugsFlying);
                    while (bugEnumerator.MoveNext())
                    {
                        object bug = bugEnumerator.Current;
                        // Items that aren't already GameObjects are converted through the Boo
                        // runtime before the cast, so the list may hold loosely typed entries.
                        if (!(bug is UnityEngine.GameObject))
                            bug = Boo.Lang.Runtime.RuntimeServices.Coerce(bug, typeof(UnityEngine.GameObject));
                        flyingBug = (UnityEngine.GameObject) bug;
                        // The Animation sits on the bug's grandparent, two transform levels up,
                        // not on the bug object itself.
                        bugAnimation = flyingBug.transform.parent.parent.GetComponent<UnityEngine.Animation>();
                        UnityScript.Lang.UnityRuntimeServices.Update(bugEnumerator, flyingBug);
                        // Enumerating an Animation yields its AnimationStates, so every clip on
                        // that grandparent is slowed, not only the one playing.
                        stateEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bugAnimation);
                        while (stateEnumerator.MoveNext())
                        {
                            object animState = stateEnumerator.Current;
                            if (!(animState is UnityEngine.AnimationState))
                                animState = Boo.Lang.Runtime.RuntimeServices.Coerce(animState, typeof(UnityEngine.AnimationState));
                            state = (UnityEngine.AnimationState) animState;
                            // The speed is the saved speed scaled by the slowdown factor. For
                            // example, a saved speed of 1.2 with a factor of 0.25 gives 0.3 for
                            // every state.
                            state.speed = bugFlyingSpeedWas * Statics.freezeSlowdownFactor;
                            UnityScript.Lang.UnityRuntimeServices.Update(stateEnumerator, state);
                        }
                        ((Bug) flyingBug.GetComponent(typeof(Bug))).Freeze(true);
                        // Each bug's Bug component was switched to frozen just above, after its
                        // animation was slowed.
                        UnityScript.Lang.UnityRuntimeServices.Update(bugEnumerator, flyingBug);
                    }
                    // lerp is reset here before the first fade frame adds to it.
                    lerp = default(float);
                    // UberManager is looked up by its scene object name on each run and kept for
                    // the light changes in both phases and the cleanup.
                    uberManager = (UberManager) UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
                }
                // First half of the freeze: freezeDurationCurrent runs from 0 to freezeDuration/2, so
                // lerp ramps 0 to 1; e.g. freezeDuration = 4 gives lerp = 0.5 after 1 s. The tint
                // alpha is lerp/2, so it peaks at 0.5, not full opacity.
                if (_state != 3 && !(freezeDurationCurrent >= freezeDuration / 2f) && null != self.gameObject)
                {
                    // Time is added before lerp is computed, so the first frame already shows a
                    // small tint rather than none.
                    freezeDurationCurrent += UnityEngine.Time.deltaTime;
                    lerp = freezeDurationCurrent / (freezeDuration / 2f);
                    // On the last fade-in frame lerp can pass 1. For example, with freezeDuration
                    // 4, going from 1.98 s to 2.01 s gives lerp 1.005 and alpha 0.5025.
                    frozenMtl.SetColor("_TintColor", new UnityEngine.Color(tintColor.r, tintColor.g, tintColor.b, lerp / 2));
                    // Light changes are skipped while the disco routine runs, so its colors stay
                    // in charge. The overlay tint still fades either way.
                    if (!Statics.neekoDiscoDancing)
                    {
                        // Mathf.Lerp clamps t to 0..1, so a lerp just over 1 still gives 0.35.
                        // With a saved intensity of 1.0 and lerp 0.5, the intensity is 0.675.
                        uberManager.mainLight.intensity = UnityEngine.Mathf.Lerp(self.mainLightIntensityWas, 0.35f, lerp);
                        // At full strength the light is a pale blue with the green channel
                        // slightly above red. Color.Lerp also clamps t.
                        uberManager.mainLight.color = UnityEngine.Color.Lerp(UnityEngine.Color.white, new UnityEngine.Color(0.41f, 0.43f, 1, 1), lerp);
                    }
                    // State 2 tells the next call to skip setup and retest the fade-in condition.
                    return YieldDefault(2);
                }
                // This is reached straight from the first phase in the same frame that
                // freezeDurationCurrent crosses freezeDuration/2, so the fade-back starts without an
                // extra idle frame.
                if (!(freezeDurationCurrent >= freezeDuration) && null != self.gameObject)
                {
                    // Both phases advance the same timer, so the two halves together last
                    // freezeDuration seconds.
                    freezeDurationCurrent += UnityEngine.Time.deltaTime;
                    // Second half mirrors the first: lerp falls from 1 back to 0 as
                    // freezeDurationCurrent goes from freezeDuration/2 to freezeDuration; with
                    // freezeDuration = 4 and freezeDurationCurrent = 3, lerp = 1 - (3 - 2)/2 = 0.5.
                    lerp = 1f - (freezeDurationCurrent - freezeDuration / 2f) / (freezeDuration / 2f);
                    // On the final frame lerp can dip below 0. For example, 4.02 s with
                    // freezeDuration 4 gives lerp -0.01 and alpha -0.005, one frame before the
                    // overlay is destroyed.
                    frozenMtl.SetColor("_TintColor", new UnityEngine.Color(tintColor.r, tintColor.g, tintColor.b, lerp / 2));
                    if (!Statics.neekoDiscoDancing)
                    {
                        // Because the light lerps clamp t, a lerp slightly below 0 gives back
                        // exactly the saved intensity and white.
                        uberManager.mainLight.intensity = UnityEngine.Mathf.Lerp(self.mainLightIntensityWas, 0.35f, lerp);
                        uberManager.mainLight.color = UnityEngine.Color.Lerp(UnityEngine.Color.white, new UnityEngine.Color(0.41f, 0.43f, 1, 1), lerp);
                    }
                    // State 3 bars the fade-in branch from running again, and the next call goes
                    // straight to the fade-back test.
                    return YieldDefault(3);
                }
                // Cleanup runs once the timer reaches freezeDuration, or at once if the owner's
                // GameObject is gone during either phase.
                if (!Statics.neekoDiscoDancing)
                {
                    // The light returns to the saved intensity and to plain white, not to whatever
                    // color it had before the freeze.
                    uberManager.mainLight.intensity = self.mainLightIntensityWas;
                    uberManager.mainLight.color = UnityEngine.Color.white;
                }
                // Destroying the overlay also removes its FrozenScreen script, since that script
                // was taken from the overlay's own components.
                UnityEngine.Object.Destroy(frozenScreen);
                // The flag is cleared before the owner check below, so a destroyed owner still
                // lets later freezes start.
                Statics.freeze = false;
                // With the owner's GameObject gone, the routine stops here, without the thaw loop
                // or the crack sounds.
                if (null == self.gameObject)
                    return false;
                // bugsFlying is read again here, so the thaw covers the list as it is now. A bug
                // added during the freeze is still set to the saved speed and unfrozen.
                thawedBugEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self.hideAndSeek.bugsFlying);
                while (thawedBugEnumerator.MoveNext())
                {
                    object bug = thawedBugEnumerator.Current;
                    if (!(bug is UnityEngine.GameObject))
                        bug = Boo.Lang.Runtime.RuntimeServices.Coerce(bug, typeof(UnityEngine.GameObject));
                    flyingBug = (UnityEngine.GameObject) bug;
                    // The same grandparent lookup as in the freeze loop, so thawing reaches the
                    // same Animation that was slowed.
                    bugAnimation = flyingBug.transform.parent.parent.GetComponent<UnityEngine.Animation>();
                    UnityScript.Lang.UnityRuntimeServices.Update(thawedBugEnumerator, flyingBug);
                    thawedStateEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bugAnimation);
                    while (thawedStateEnumerator.MoveNext())
                    {
                        object animState = thawedStateEnumerator.Current;
                        if (!(animState is UnityEngine.AnimationState))
                            animState = Boo.Lang.Runtime.RuntimeServices.Coerce(animState, typeof(UnityEngine.AnimationState));
                        thawedState = (UnityEngine.AnimationState) animState;
                        // Every state gets the single saved speed back, not a per-state value.
                        thawedState.speed = bugFlyingSpeedWas;
                        UnityScript.Lang.UnityRuntimeServices.Update(thawedStateEnumerator, thawedState);
                    }
                    // Random.Range on floats includes both ends, so each bug's crack plays at a
                    // pitch from 0.85 to 1.15. Cracks from several bugs in one frame then differ
                    // slightly.
                    randomPitch = UnityEngine.Random.Range(0.85f, 1.15f);
                    SoundManager.PlaySFX(SoundManager.Load("Ice Cracking 05"), 1f, randomPitch);
                    ((Bug) flyingBug.GetComponent(typeof(Bug))).Freeze(false);
                    UnityScript.Lang.UnityRuntimeServices.Update(thawedBugEnumerator, flyingBug);
                }
                // The routine finishes after one pass of the thaw loop, with no further waiting.
                YieldDefault(1);
                return false;
            }
        }
    }
    /// <summary>
    /// Keeps the disco ball prefab and the owner. Each GetEnumerator call builds a new enumerator,
    /// so every run starts again from setup.
    /// </summary>
    [System.Serializable]
    internal sealed class DiscoGraphicsGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal UnityEngine.GameObject discoBallPfab;
        internal MonsterController self_;
        public DiscoGraphicsGenerator(UnityEngine.GameObject discoBallPfab, MonsterController self_) : base()
        {
            this.discoBallPfab = discoBallPfab;
            this.self_ = self_;
        }
        /// <summary>
        /// A fresh enumerator per call means two runs share no fade progress or color step.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DiscoGraphicsEnumerator(discoBallPfab, self_);
        }
        [System.Serializable]
        internal sealed class DiscoGraphicsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Holds the disco ball instance created at setup. This routine does not reference it
            /// after creating it.
            /// </summary>
            internal UnityEngine.GameObject discoBall;
            internal UberManager uberManager;
            internal UnityEngine.Material thunderMaterial;
            /// <summary>
            /// The color list belongs to the DiscoLightColors component on the light's GameObject.
            /// Index 0 is the color that every odd step returns to.
            /// </summary>
            internal System.Collections.Generic.List<UnityEngine.Color> discoColors;
            /// <summary>
            /// Counts fades starting from 1. Its parity picks between color 0 and a random other
            /// color.
            /// </summary>
            internal int colorStep;
            /// <summary>
            /// Progress of the current fade in seconds. It is reset to 0 before each new color.
            /// </summary>
            internal float fadeTime = 0;
            internal int colorIndex = 0;
            internal UnityEngine.GameObject discoBallPfab;
            internal MonsterController self_;
            public DiscoGraphicsEnumerator(UnityEngine.GameObject discoBallPfab, MonsterController self_) : base()
            {
                this.discoBallPfab = discoBallPfab;
                this.self_ = self_;
            }
            /// <summary>
            /// A state other than 1, 2 or 3 runs setup. State 3 means a fade has just ended and a
            /// new one must be chosen, and state 2 means a fade is still in progress.
            /// </summary>
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state != 2)
                {
                    // Setup runs only on the very first call, because every later call arrives
                    // with state 2 or 3.
                    if (_state != 3)
                    {
                        // The disco ball is placed at the camera's position but, unlike the freeze
                        // overlay, it is not parented to the camera.
                        discoBall = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(discoBallPfab, UnityEngine.Camera.main.transform.position, UnityEngine.Quaternion.identity);
                        uberManager = (UberManager) UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
                        thunderMaterial = (UnityEngine.Material) UnityEngine.Resources.Load("BackgroundThunder");
                        // The thunder material takes the current background texture, so the
                        // background keeps its image while its material changes.
                        thunderMaterial.mainTexture = uberManager.bkgndMtl.mainTexture;
                        // sharedMaterial swaps the material asset on the background quad itself
                        // rather than giving it a new instance.
                        UnityEngine.GameObject.Find("Quad_Background").renderer.sharedMaterial = thunderMaterial;
                        // A fixed intensity of 0.5 replaces whatever intensity the light had
                        // before.
                        uberManager.mainLight.intensity = 0.5f;
                        // Confetti starts once through the owner's guiControl, at setup only.
                        self_.guiControl.StartInGameConfetti();
                        discoColors = ((DiscoLightColors) uberManager.mainLight.gameObject.GetComponent(typeof(DiscoLightColors))).discoColors;
                        colorStep = 1;
                    }
                    // This is checked before every new fade, so clearing neekoDiscoDancing ends
                    // the routine once the current fade has finished, not in the middle of it.
                    if (!Statics.neekoDiscoDancing)
                    {
                        YieldDefault(1);
                        return false;
                    }
                    fadeTime = 0;
                    colorIndex = default(int);
                    // Odd steps use color 0 and even steps pick at random. Integer Random.Range
                    // excludes its upper bound, so with 5 colors the even steps choose from 1 to
                    // 4, giving a pattern such as 0, 3, 0, 1, 0.
                    if (colorStep % 2 == 0)
                        colorIndex = UnityEngine.Random.Range(1, discoColors.Count);
                    else
                        colorIndex = 0;
                }
                // A fade lasts until at least one second has gone by, so its length depends on
                // frame timing, not on a fixed frame count.
                if (fadeTime < 1f)
                {
                    fadeTime += UnityEngine.Time.deltaTime;
                    // Each frame blends from the light's current color, not from the color the
                    // fade started on. A curve value of 0.2 moves it a fifth of the remaining way,
                    // and a value of 1 lands it exactly on the target.
                    uberManager.mainLight.color = UnityEngine.Color.Lerp(uberManager.mainLight.color, discoColors[colorIndex], Statics.sharpCurve.Evaluate(fadeTime));
                    return YieldDefault(2);
                }
                // The step count goes up only after a fade completes, which flips the parity for
                // the next color choice.
                colorStep++;
                // State 3 makes the next call skip setup and go straight to the disco check and
                // the choice of a new color.
                return YieldDefault(3);
            }
        }
    }
    /// <summary>
    /// Holds the delay and the owner for releasing the bugs at the polyp places. Each GetEnumerator
    /// call starts a new run.
    /// </summary>
    [System.Serializable]
    internal sealed class PolypBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// The wait in seconds before the release. It is used only when at least one place is
        /// found.
        /// </summary>
        internal float waitFor;
        internal MonsterController self_;
        public PolypBugsOutGenerator(float waitFor, MonsterController self_) : base()
        {
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new PolypBugsOutEnumerator(waitFor, self_);
        }
        [System.Serializable]
        internal sealed class PolypBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// A list built fresh on each run. It is the list handed to AllBugsOut, not
            /// hideAndSeek's own list.
            /// </summary>
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            internal float waitFor;
            internal MonsterController self_;
            public PolypBugsOutEnumerator(float waitFor, MonsterController self_) : base()
            {
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            /// <summary>
            /// The first call gathers places and yields the wait. The call after the wait (state 2)
            /// starts the release, and state 1 means done.
            /// </summary>
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    // The release runs as its own coroutine on the owner, and this routine
                    // finishes right after starting it. Every routine here passes "Mouth" as the
                    // second argument, whatever set of places it gathered.
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // Every entry in usedPolypPlaces is taken, with no check that a bug is still
                // there.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self_.hideAndSeek.usedPolypPlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    places.Add(place);
                    UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                }

                // With no places, the routine ends without yielding a wait, so AllBugsOut is not
                // started.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                // Unity resumes this after waitFor seconds; a waitFor of 1.5 means the release
                // starts about 1.5 s after this call.
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    /// <summary>
    /// Like the polyp routine, but it draws on a caller-supplied list of eye places and keeps only
    /// those still holding a bug.
    /// </summary>
    [System.Serializable]
    internal sealed class EyesBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// The caller's list is only read. The filtered places go into a separate list.
        /// </summary>
        internal System.Collections.Generic.List<UnityEngine.GameObject> eyesHidingPlaces;
        internal float waitFor;
        internal MonsterController self_;
        public EyesBugsOutGenerator(System.Collections.Generic.List<UnityEngine.GameObject> eyesHidingPlaces, float waitFor, MonsterController self_) : base()
        {
            this.eyesHidingPlaces = eyesHidingPlaces;
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new EyesBugsOutEnumerator(eyesHidingPlaces, waitFor, self_);
        }
        [System.Serializable]
        internal sealed class EyesBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            internal System.Collections.Generic.List<UnityEngine.GameObject> eyesHidingPlaces;
            internal float waitFor;
            internal MonsterController self_;
            public EyesBugsOutEnumerator(System.Collections.Generic.List<UnityEngine.GameObject> eyesHidingPlaces, float waitFor, MonsterController self_) : base()
            {
                this.eyesHidingPlaces = eyesHidingPlaces;
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            /// <summary>
            /// The same two-step flow: gather and wait on the first call, then release once resumed
            /// in state 2.
            /// </summary>
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // Walks the given list of eye hiding places, not one of hideAndSeek's used-place
                // lists.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(eyesHidingPlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    // A place counts only if it has a HidingPlace component and that component's
                    // myBug is set. Places without one are skipped quietly.
                    if (null != ((HidingPlace) place.GetComponent(typeof(HidingPlace))) && ((HidingPlace) place.GetComponent(typeof(HidingPlace))).myBug != null)
                    {
                        places.Add(place);
                        UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                    }
                }

                // If every place was empty or had no HidingPlace, nothing is waited for or
                // released.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                // The filter ran before the wait, so a bug that leaves its place during waitFor is
                // still in the released list.
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    /// <summary>
    /// The same filtered flow as the eye routine, applied to a caller-supplied list of animation
    /// hiding places.
    /// </summary>
    [System.Serializable]
    internal sealed class AnimBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Only read here. Its size bounds how many places can be released.
        /// </summary>
        internal System.Collections.Generic.List<UnityEngine.GameObject> animHidingPlaces;
        internal float waitFor;
        internal MonsterController self_;
        public AnimBugsOutGenerator(System.Collections.Generic.List<UnityEngine.GameObject> animHidingPlaces, float waitFor, MonsterController self_) : base()
        {
            this.animHidingPlaces = animHidingPlaces;
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new AnimBugsOutEnumerator(animHidingPlaces, waitFor, self_);
        }
        [System.Serializable]
        internal sealed class AnimBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            internal System.Collections.Generic.List<UnityEngine.GameObject> animHidingPlaces;
            internal float waitFor;
            internal MonsterController self_;
            public AnimBugsOutEnumerator(System.Collections.Generic.List<UnityEngine.GameObject> animHidingPlaces, float waitFor, MonsterController self_) : base()
            {
                this.animHidingPlaces = animHidingPlaces;
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // Walks the given animation places, in their list order.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(animHidingPlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    // The same two-part test as for eyes: a HidingPlace component must exist and
                    // must hold a bug.
                    if (null != ((HidingPlace) place.GetComponent(typeof(HidingPlace))) && ((HidingPlace) place.GetComponent(typeof(HidingPlace))).myBug != null)
                    {
                        places.Add(place);
                        UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                    }
                }

                // With no place holding a bug, the routine ends on its first call.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    /// <summary>
    /// The same filtered flow, applied to a caller-supplied list of foot hiding places.
    /// </summary>
    [System.Serializable]
    internal sealed class FootBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Only read here. The places that pass the bug check are collected into a separate list.
        /// </summary>
        internal System.Collections.Generic.List<UnityEngine.GameObject> footHidingPlaces;
        internal float waitFor;
        internal MonsterController self_;
        public FootBugsOutGenerator(System.Collections.Generic.List<UnityEngine.GameObject> footHidingPlaces, float waitFor, MonsterController self_) : base()
        {
            this.footHidingPlaces = footHidingPlaces;
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new FootBugsOutEnumerator(footHidingPlaces, waitFor, self_);
        }
        [System.Serializable]
        internal sealed class FootBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            internal System.Collections.Generic.List<UnityEngine.GameObject> footHidingPlaces;
            internal float waitFor;
            internal MonsterController self_;
            public FootBugsOutEnumerator(System.Collections.Generic.List<UnityEngine.GameObject> footHidingPlaces, float waitFor, MonsterController self_) : base()
            {
                this.footHidingPlaces = footHidingPlaces;
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // Walks the given foot places in list order.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(footHidingPlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    // A HidingPlace with myBug set is required. Otherwise the place is left out.
                    if (null != ((HidingPlace) place.GetComponent(typeof(HidingPlace))) && ((HidingPlace) place.GetComponent(typeof(HidingPlace))).myBug != null)
                    {
                        places.Add(place);
                        UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                    }
                }

                // An empty result ends the routine without any wait.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    /// <summary>
    /// Releases bugs from every place in hideAndSeek.usedFootPlaces after the delay, with no
    /// per-place bug check.
    /// </summary>
    [System.Serializable]
    internal sealed class UsedFootBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal float waitFor;
        internal MonsterController self_;
        public UsedFootBugsOutGenerator(float waitFor, MonsterController self_) : base()
        {
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new UsedFootBugsOutEnumerator(waitFor, self_);
        }
        [System.Serializable]
        internal sealed class UsedFootBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            internal float waitFor;
            internal MonsterController self_;
            public UsedFootBugsOutEnumerator(float waitFor, MonsterController self_) : base()
            {
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // The whole used-foot list is taken, and its order is kept in the list passed to
                // AllBugsOut.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self_.hideAndSeek.usedFootPlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    places.Add(place);
                    UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                }

                // Only an empty used-foot list ends the routine early.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    /// <summary>
    /// Releases bugs from every place in hideAndSeek.usedAnimPlaces after the delay, unfiltered
    /// like the polyp routine.
    /// </summary>
    [System.Serializable]
    internal sealed class UsedAnimBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal float waitFor;
        internal MonsterController self_;
        public UsedAnimBugsOutGenerator(float waitFor, MonsterController self_) : base()
        {
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new UsedAnimBugsOutEnumerator(waitFor, self_);
        }
        [System.Serializable]
        internal sealed class UsedAnimBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            internal float waitFor;
            internal MonsterController self_;
            public UsedAnimBugsOutEnumerator(float waitFor, MonsterController self_) : base()
            {
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // Every used animation place is collected as it stands.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self_.hideAndSeek.usedAnimPlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    places.Add(place);
                    UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                }

                // With no used animation places, there is no wait and no release.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    /// <summary>
    /// Releases bugs from every place in hideAndSeek.usedEyePlaces after the delay, without
    /// checking myBug.
    /// </summary>
    [System.Serializable]
    internal sealed class UsedEyeBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal float waitFor;
        internal MonsterController self_;
        public UsedEyeBugsOutGenerator(float waitFor, MonsterController self_) : base()
        {
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new UsedEyeBugsOutEnumerator(waitFor, self_);
        }
        [System.Serializable]
        internal sealed class UsedEyeBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            internal float waitFor;
            internal MonsterController self_;
            public UsedEyeBugsOutEnumerator(float waitFor, MonsterController self_) : base()
            {
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // Every used eye place is taken whole.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self_.hideAndSeek.usedEyePlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    places.Add(place);
                    UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                }

                // An empty used-eye list ends this routine on its first call.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    /// <summary>
    /// Gathers the used mouth places that still hold a bug, plus the tongue if it holds one, then
    /// switches the monster to a mouth search before the delayed release.
    /// </summary>
    [System.Serializable]
    internal sealed class MouthBugsOutGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal float waitFor;
        internal MonsterController self_;
        public MouthBugsOutGenerator(float waitFor, MonsterController self_) : base()
        {
            this.waitFor = waitFor;
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new MouthBugsOutEnumerator(waitFor, self_);
        }
        [System.Serializable]
        internal sealed class MouthBugsOutEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<UnityEngine.GameObject> places;
            internal UnityEngine.GameObject place;
            internal System.Collections.IEnumerator placeEnumerator;
            /// <summary>
            /// The tongue object found by name on each run. It may be missing from the scene.
            /// </summary>
            internal UnityEngine.GameObject tongue;
            internal float waitFor;
            internal MonsterController self_;
            public MouthBugsOutEnumerator(float waitFor, MonsterController self_) : base()
            {
                this.waitFor = waitFor;
                this.self_ = self_;
            }
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (_state == 2)
                {
                    self_.StartCoroutine_Auto(self_.hideAndSeek.AllBugsOut(places, "Mouth"));
                    YieldDefault(1);
                    return false;
                }
                places = new System.Collections.Generic.List<UnityEngine.GameObject>();
                // Starts from hideAndSeek.usedMouthPlaces, then filters them by bug below.
                placeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(self_.hideAndSeek.usedMouthPlaces);
                while (placeEnumerator.MoveNext())
                {
                    object current = placeEnumerator.Current;
                    if (!(current is UnityEngine.GameObject))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.GameObject));
                    place = (UnityEngine.GameObject) current;
                    // A mouth place is kept only when its HidingPlace holds a bug.
                    if (((HidingPlace) place.GetComponent(typeof(HidingPlace))).myBug != null)
                    {
                        places.Add(place);
                        UnityScript.Lang.UnityRuntimeServices.Update(placeEnumerator, place);
                    }
                }

                // The tongue is looked up by its scene name. It is added only if it exists, has a
                // HidingPlace and that place holds a bug.
                tongue = UnityEngine.GameObject.Find("HidingPlace_Tongue");
                if (null != tongue && null != ((HidingPlace) tongue.GetComponent(typeof(HidingPlace))) && ((HidingPlace) tongue.GetComponent(typeof(HidingPlace))).myBug != null)
                    places.Add(tongue);
                // Behaviours are paused and the mouth search starts before the wait, so the
                // monster is already searching during waitFor.
                if (places.Count > 0)
                {
                    Statics.pauseBehaviours = true;
                    // While the disco dance runs, behaviours are still paused, but the behaviour
                    // is not switched to the mouth search.
                    if (!Statics.neekoDiscoDancing)
                        self_.monsterBehaviour.SetBehaviour("MouthSearchBhv");
                }

                // If neither a mouth place nor the tongue holds a bug, nothing is paused or
                // switched, and the routine ends.
                if (places.Count <= 0)
                {
                    YieldDefault(1);
                    return false;
                }
                return Yield(2, new UnityEngine.WaitForSeconds(waitFor));
            }
        }
    }
    [System.Serializable]
    internal sealed partial class XrayInteriorGenerator : Boo.Lang.GenericGenerator<object>
    {
        /// <summary>
        /// The x-ray duration in seconds, kept for enumerators this generator creates.
        /// </summary>
        internal float xRayDuration;
        /// <summary>
        /// Stored under the name self, though the constructor parameter is self_.
        /// </summary>
        internal MonsterController self;
        /// <summary>
        /// The duration and owner are only stored here; GetEnumerator is in the class's other part.
        /// </summary>
        public XrayInteriorGenerator(float xRayDuration, MonsterController self_) : base()
        {
            this.xRayDuration = xRayDuration;
            this.self = self_;
        }
    }
}
