/*
 * Runs the monster's reactions to items as hand-written coroutines, each a Boo generator whose
 * GetEnumerator hands Unity a fresh enumerator; each enumerator's MoveNext switches on _state,
 * with state 1 meaning finished and other numbers marking where to resume after a yielded wait.
 * Using or rejecting an item plays sounds, particles and animations, then starts the item's
 * action. The action releases bugs from the mouth, polyps, feet, animated nodes and eyes, or
 * starts effects such as X-ray, thunder, freeze and the disco dance. The coroutines coordinate
 * through shared Statics flags and the monster's usingItem. A sequence decrements canControl when
 * it takes over and increments it when it ends, and flags such as eatingPepper, raining, xRayTrue
 * and stopFullAnimation change what later steps do.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class MonsterController : MonoBehaviour
{

    internal sealed partial class FartGenerator : Boo.Lang.GenericGenerator<YieldInstruction>
    {
        /// <summary>
        /// The monster whose behaviour, sounds and coroutines the fart sequence drives; it is
        /// handed on to each enumerator created.
        /// </summary>
        internal MonsterController self;

        public FartGenerator(MonsterController self_) => self = self_;

        /// <summary>
        /// Each call makes a new enumerator starting at state 0, so one generator can run the
        /// sequence more than once.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator() => new FartEnumerator(self);

        internal sealed partial class FartEnumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
        {
            internal MonsterController self;

            public FartEnumerator(MonsterController self_) => self = self_;

            /// <summary>
            /// State 0 runs the default branch, state 2 polls each frame until the laugh animation
            /// ends, state 3 resumes after BellyHop finishes, state 4 resumes after a 0.7 second
            /// wait, and state 1 is the finished state.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 3:
                        // Reached only once the BellyHop coroutine yielded in the setup step has
                        // completed.
                        self.monsterBehaviour.SetBehaviour("FartBhv");
                        return Yield(4, new WaitForSeconds(0.7f));
                    case 4:
                        self.StartCoroutine_Auto(self.PlayLaugh(self.laugh_S, 0));
                        // Balances the decrement made on entry, so canControl is back at its
                        // starting value when the sequence completes.
                        Statics.canControl++;
                        // Marks the enumerator as finished; the false return ends the coroutine,
                        // and any further MoveNext call lands in case 1.
                        YieldDefault(1);
                        return false;
                    case 2:
                        break;
                    default:
                        // Taken on the first MoveNext only; control stays held from here until the
                        // matching increment in state 4 or the early exit below.
                        Statics.canControl--;
                        break;
                }

                // While a laugh animation plays, this yields null and re-enters through case 2
                // next frame, repeating the check without decrementing again.
                if (Statics.playingLaughAnimation)
                {
                    return YieldDefault(2);
                }
                // The decrement is undone before stopFullAnimation is tested, so leaving early
                // returns canControl to its starting value; if the sequence goes on, control is
                // taken again on the next line.
                Statics.canControl++;
                if (Statics.stopFullAnimation)
                {
                    YieldDefault(1);
                    return false;
                }
                Statics.canControl--;
                Statics.pauseBehaviours = true;
                SoundManager.PlaySFX(SoundManager.Load("Fart 4"), 0.9f, 1.1f);
                self.StartCoroutine_Auto(self.WiggleDilation());
                self.WiggleEyes(3f, 0.2f);
                // Waits for BellyHop to finish before the behaviour switch; the dilation and eye
                // wiggles run alongside without being waited on.
                return Yield(3, self.StartCoroutine_Auto(self.BellyHop()));
            }
        }
    }

    [System.Serializable]
    internal sealed class ColorizeGenerator : Boo.Lang.GenericGenerator<object>
    {
        /// <summary>
        /// Blend rate per second. Each frame adds deltaTime times this to the blend factor, so a
        /// speed of 2 reaches the target colour in about half a second, and a speed of 0 never
        /// does.
        /// </summary>
        internal float speed;

        internal Color toColor;

        /// <summary>
        /// When true, Finish starts the cooldown coroutine with cooldownDelay and cooldownSpeed
        /// after the blend ends.
        /// </summary>
        internal bool withCooldown;

        internal float cooldownDelay;

        internal float cooldownSpeed;

        internal MonsterController self;

        public ColorizeGenerator(float speed, UnityEngine.Color toColor, bool withCooldown, float cooldownDelay, float cooldownSpeed, MonsterController self_)
        {
            this.speed = speed;
            this.toColor = toColor;
            this.withCooldown = withCooldown;
            this.cooldownDelay = cooldownDelay;
            this.cooldownSpeed = cooldownSpeed;
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            // The arguments are copied into the new enumerator, so each run keeps its own blend
            // state.
            return new ColorizeEnumerator(speed, toColor, withCooldown, cooldownDelay, cooldownSpeed, self);
        }

        [System.Serializable]
        internal sealed class ColorizeEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal UberManager uberManager;

            /// <summary>
            /// Blend factor, reset to 0 in state 2 and raised every frame by the blend methods
            /// until it reaches at least 1.
            /// </summary>
            internal float lerp;

            /// <summary>
            /// Body colour captured before a default-material blend; both the body and eyelid
            /// blends start from it.
            /// </summary>
            internal Color startColor;

            /// <summary>
            /// With a custom skin, the three shader channels are captured separately and each
            /// blends toward the same toColor.
            /// </summary>
            internal Color startRed;

            internal Color startGreen;

            internal Color startBlue;

            internal float speed;

            internal Color toColor;

            internal bool withCooldown;

            internal float cooldownDelay;

            internal float cooldownSpeed;

            internal MonsterController self;

            public ColorizeEnumerator(float speed, UnityEngine.Color toColor, bool withCooldown, float cooldownDelay, float cooldownSpeed, MonsterController self_)
            {
                this.speed = speed;
                this.toColor = toColor;
                this.withCooldown = withCooldown;
                this.cooldownDelay = cooldownDelay;
                this.cooldownSpeed = cooldownSpeed;
                self = self_;
            }

            /// <summary>
            /// State 0 clears the cooldown flag and waits one frame, state 2 picks the material set
            /// and starts the blend, states 3 and 4 continue the default and custom blends, and
            /// state 1 is finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // If X-ray is active when the blend would start, nothing is changed and no
                        // cooldown is started.
                        if (Statics.xRayTrue)
                        {
                            YieldDefault(1);
                            return false;
                        }
                        // Looked up by object name on every run; the materials come from this
                        // manager rather than from the monster.
                        uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
                        lerp = 0;
                        if (Statics.usingCustomSkin)
                        {
                            // Records which material set and property names were changed on the
                            // monster, so later code can tell a custom-skin colourize from a
                            // default one.
                            self.didColorizeCustom = true;
                            self.colorizedMtl = uberManager.monsterCustomMtl;
                            self.colorizedEyelidMtl = uberManager.monsterCustomEyelidsMtl;
                            startRed = self.colorizedMtl.GetColor("_ChanelRed");
                            startGreen = self.colorizedMtl.GetColor("_ChanelGreen");
                            startBlue = self.colorizedMtl.GetColor("_ChanelBlue");
                            return ColorizeCustom();
                        }
                        self.didColorizeCustom = false;
                        self.colorizedMtl = uberManager.monsterMtl;
                        self.colorizedEyelidMtl = uberManager.monsterEyelidsMtl;
                        // Only the body material's colour is read; the eyelid material is blended
                        // from this same start colour.
                        startColor = self.colorizedMtl.color;
                        return ColorizeDefault();
                    case 3:
                        return ColorizeDefault();
                    case 4:
                        return ColorizeCustom();
                    default:
                        Statics.colorCooldownInProgress = false;
                        return YieldDefault(2);
                }
            }

            private bool ColorizeDefault()
            {
                // Tested before lerp is raised, so the last frame applied has lerp at or past 1;
                // Color.Lerp clamps its factor, so that frame is exactly toColor. Example: speed 3
                // at 60 frames per second adds 0.05 a frame and finishes after 20 frames.
                if (!Statics.xRayTrue && lerp < 1f)
                {
                    lerp = lerp + UnityEngine.Time.deltaTime * speed;
                    self.colorizedMtl.color = UnityEngine.Color.Lerp(startColor, toColor, lerp);
                    self.colorizedEyelidMtl.color = UnityEngine.Color.Lerp(startColor, toColor, lerp);
                    // Yields null so the blend advances once per frame and resumes here through
                    // state 3.
                    return YieldDefault(3);
                }
                return Finish();
            }

            private bool ColorizeCustom()
            {
                // Same loop as the default blend but on the three channel properties; if X-ray
                // switches on mid-blend, the colours stay where they are and Finish runs.
                if (!Statics.xRayTrue && lerp < 1f)
                {
                    lerp = lerp + UnityEngine.Time.deltaTime * speed;
                    self.colorizedMtl.SetColor("_ChanelRed", UnityEngine.Color.Lerp(startRed, toColor, lerp));
                    self.colorizedEyelidMtl.SetColor("_ChanelRed", UnityEngine.Color.Lerp(startRed, toColor, lerp));
                    self.colorizedMtl.SetColor("_ChanelGreen", UnityEngine.Color.Lerp(startGreen, toColor, lerp));
                    self.colorizedEyelidMtl.SetColor("_ChanelGreen", UnityEngine.Color.Lerp(startGreen, toColor, lerp));
                    self.colorizedMtl.SetColor("_ChanelBlue", UnityEngine.Color.Lerp(startBlue, toColor, lerp));
                    self.colorizedEyelidMtl.SetColor("_ChanelBlue", UnityEngine.Color.Lerp(startBlue, toColor, lerp));
                    // Resumes in ColorizeCustom through state 4.
                    return YieldDefault(4);
                }
                return Finish();
            }

            /// <summary>
            /// Reached after either blend, whether it completed or was cut short by X-ray; in both
            /// cases the cooldown starts if it was requested.
            /// </summary>
            private bool Finish()
            {
                if (withCooldown)
                {
                    self.StartCoroutine_Auto(self.ColorizeCooldown(cooldownDelay, cooldownSpeed));
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class UseItemGenerator : Boo.Lang.GenericGenerator<YieldInstruction>
    {
        /// <summary>
        /// GUI sprite of the item being used; its position and its GUI_ItemSprite component supply
        /// the world position and the item data.
        /// </summary>
        internal GameObject usedItemGo;

        internal MonsterController self;

        public UseItemGenerator(UnityEngine.GameObject usedItemGo, MonsterController self_)
        {
            this.usedItemGo = usedItemGo;
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            return new UseItemEnumerator(usedItemGo, self);
        }

        [System.Serializable]
        internal sealed class UseItemEnumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
        {
            internal Vector3 itemPosition;

            internal ConsumableItem item;

            internal GameObject usedItemGo;

            internal MonsterController self;

            public UseItemEnumerator(UnityEngine.GameObject usedItemGo, MonsterController self_)
            {
                this.usedItemGo = usedItemGo;
                self = self_;
            }

            /// <summary>
            /// State 0 sets up the use, state 2 resumes after the animTrueWait delay, state 3
            /// resumes after the true animation finishes, and state 1 is finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return PlayTrueAnimation();
                    case 3:
                        return Finish();
                    default:
                        // After play has finished, the coroutine ends without touching usingItem
                        // or canControl.
                        if (Statics.finishedPlay)
                        {
                            return false;
                        }
                        // Maps the sprite's GUI position into world space; particles appear there,
                        // and it is later passed to the item action as its target point.
                        itemPosition = GUI_Control.NguiToWorld(usedItemGo.transform.position, 1.6f);
                        item = ((GUI_ItemSprite)usedItemGo.GetComponent(typeof(GUI_ItemSprite))).usedItem;
                        // usingItem and this canControl decrement stay in force after this
                        // coroutine ends; ItemActionEnumerator.Finish is where the shown code
                        // clears them.
                        self.usingItem = true;
                        Statics.canControl--;
                        // These name checks are independent. eatingPepper, set here, suppresses
                        // the true behaviour below and makes a later rejection of the pepper end
                        // at once.
                        if (item.name == "HotPepper")
                        {
                            Statics.eatingPepper = true;
                        }
                        if (item.name == "Rain")
                        {
                            Statics.raining = true;
                        }
                        if (item.name == "Thunder")
                        {
                            // Thunder graphics start straight away and are given the same
                            // animTrueWait that delays the animation below.
                            self.StartCoroutine_Auto(self.ThunderGraphics(true, item.animTrueWait));
                        }
                        // An empty or null sound name skips playback.
                        if (item.soundTrue != string.Empty && item.soundTrue != null)
                        {
                            SoundManager.PlaySFX(SoundManager.Load(item.soundTrue), 1, 1);
                        }
                        if (item.particleTrue != null)
                        {
                            UnityEngine.Object.Instantiate(item.particleTrue, itemPosition, Quaternion.identity);
                        }
                        if (item.monsterSoundTrue != string.Empty && item.monsterSoundTrue != null)
                        {
                            // The monster's voice is loaded from monsterAudioDef plus the item's
                            // sound name and played after monsterSoundDelay by a separate
                            // coroutine, so it does not hold up this sequence.
                            self.StartCoroutine_Auto(self.PlaySfxDelayed(item.monsterSoundDelay, Statics.monsterAudioDef + item.monsterSoundTrue, 1, 1));
                        }
                        // A zero or negative wait skips the delay and goes straight to the
                        // animation step within the same MoveNext call.
                        if (item.animTrueWait > 0)
                        {
                            return Yield(2, new WaitForSeconds(item.animTrueWait));
                        }
                        return PlayTrueAnimation();
                }
            }

            /// <summary>
            /// With an animation, the behaviour name goes to PlayNeekoAnimation and the enumerator
            /// waits for it. Without one, the behaviour is set directly unless a pepper is being
            /// eaten, and the action starts in this same frame.
            /// </summary>
            private bool PlayTrueAnimation()
            {
                if (item.animationTrue != null)
                {
                    return Yield(3, self.StartCoroutine_Auto(self.PlayNeekoAnimation(item.animationTrue, 1, item.bhvTrue)));
                }
                if (item.bhvTrue != null && item.bhvTrue != string.Empty && !Statics.eatingPepper)
                {
                    self.monsterBehaviour.SetBehaviour(item.bhvTrue);
                }
                return Finish();
            }

            private bool Finish()
            {
                // Starts the item's true action as its own coroutine; this enumerator ends
                // immediately rather than waiting for it.
                self.StartCoroutine_Auto(self.DoItemAction(item.actionTrue, itemPosition, item.actionWait, item.effectDuration, item));
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class RejectItemGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal GameObject rejectedItemGo;

        internal MonsterController self;

        public RejectItemGenerator(UnityEngine.GameObject rejectedItemGo, MonsterController self_)
        {
            this.rejectedItemGo = rejectedItemGo;
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new RejectItemEnumerator(rejectedItemGo, self);
        }

        [System.Serializable]
        internal sealed class RejectItemEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Vector3 itemPosition;

            internal ConsumableItem item;

            internal GameObject rejectedItemGo;

            internal MonsterController self;

            public RejectItemEnumerator(UnityEngine.GameObject rejectedItemGo, MonsterController self_)
            {
                this.rejectedItemGo = rejectedItemGo;
                self = self_;
            }

            /// <summary>
            /// State 0 checks and sets up the rejection, state 2 resumes after the refusal
            /// animation, and state 1 is finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return Finish();
                    default:
                        if (Statics.finishedPlay)
                        {
                            return false;
                        }
                        itemPosition = GUI_Control.NguiToWorld(rejectedItemGo.transform.position, 1.6f);
                        item = ((GUI_ItemSprite)rejectedItemGo.GetComponent(typeof(GUI_ItemSprite))).usedItem;
                        // Rejecting a pepper while one is being eaten does nothing at all.
                        if (item.name == "HotPepper" && Statics.eatingPepper)
                        {
                            return false;
                        }
                        // A rejection while usingItem is true is dropped without taking control.
                        // This test comes after the pepper test above.
                        if (self.usingItem)
                        {
                            YieldDefault(1);
                            return false;
                        }
                        // Holds control the same way an item use does; the flag and the decrement
                        // are released when the rejection's action finishes.
                        self.usingItem = true;
                        Statics.canControl--;
                        if (item.soundFalse != string.Empty && item.soundFalse != null)
                        {
                            SoundManager.PlaySFX(SoundManager.Load(item.soundFalse), 1, 1);
                        }
                        if (item.monsterSoundFalse != string.Empty && item.monsterSoundFalse != null)
                        {
                            self.StartCoroutine_Auto(self.PlaySfxDelayed(item.monsterRejectSoundDelay, Statics.monsterAudioDef + item.monsterSoundFalse, 1, 1));
                        }
                        if (item.animationFalse != null)
                        {
                            // The false behaviour is applied only through PlayNeekoAnimation;
                            // without a refusal animation, no behaviour is set.
                            return Yield(2, self.StartCoroutine_Auto(self.PlayNeekoAnimation(item.animationFalse, 1, item.bhvFalse)));
                        }
                        return Finish();
                }
            }

            private bool Finish()
            {
                // Runs the rejection action with an effect duration of 0.
                self.StartCoroutine_Auto(self.DoItemAction(item.actionFalse, itemPosition, item.actionWait, 0, item));
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class ItemActionGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        /// <summary>
        /// Selects the branch in StartAction; a name matching no branch just finishes.
        /// </summary>
        internal string actionName;

        internal Vector3 itemPosition;

        /// <summary>
        /// Delay handed to the bugs-out coroutines for mouth, polyps, feet, eyes, animated nodes
        /// and rain.
        /// </summary>
        internal float waitFor;

        internal float effectDuration;

        internal ConsumableItem thisItem;

        internal MonsterController self;

        public ItemActionGenerator(string actionName, UnityEngine.Vector3 itemPosition, float waitFor, float effectDuration, ConsumableItem thisItem, MonsterController self_)
        {
            this.actionName = actionName;
            this.itemPosition = itemPosition;
            this.waitFor = waitFor;
            this.effectDuration = effectDuration;
            this.thisItem = thisItem;
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new ItemActionEnumerator(actionName, itemPosition, waitFor, effectDuration, thisItem, self);
        }

        [System.Serializable]
        internal sealed class ItemActionEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal System.Collections.Generic.List<GameObject> itemObjects;

            internal string action;

            internal System.Collections.Generic.List<GameObject> hitObjects;

            internal GameObject hitObject;

            internal string layerName;

            /// <summary>
            /// Cursor over the raycast hits, kept in a field so the walk resumes at the next hit
            /// after a yielded wait.
            /// </summary>
            internal System.Collections.IEnumerator hitEnumerator;

            internal string actionName;

            internal Vector3 itemPosition;

            internal float waitFor;

            internal float effectDuration;

            internal ConsumableItem thisItem;

            internal MonsterController self;

            public ItemActionEnumerator(string actionName, UnityEngine.Vector3 itemPosition, float waitFor, float effectDuration, ConsumableItem thisItem, MonsterController self_)
            {
                this.actionName = actionName;
                this.itemPosition = itemPosition;
                this.waitFor = waitFor;
                this.effectDuration = effectDuration;
                this.thisItem = thisItem;
                self = self_;
            }

            /// <summary>
            /// States 2 to 7 continue the pepper and thunder chains, 8 and 9 resume the hit loop,
            /// 10 follows rain, state 0 starts the action, and state 1 is finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // After the pepper's mouth release completes, the blush cools down after 2
                        // seconds at half blushSpeed and the pepper flag is cleared.
                        self.StartCoroutine_Auto(self.ColorizeCooldown(2, self.blushSpeed / 2f));
                        Statics.eatingPepper = false;
                        return Finish();
                    case 3:
                        // Thunder releases the areas in turn, waiting for each coroutine before
                        // starting the next: mouth, polyps, feet, animated nodes, eyes.
                        return Yield(4, self.StartCoroutine_Auto(self.BugsOutPolyps(0.2f)));
                    case 4:
                        return Yield(5, self.StartCoroutine_Auto(self.BugsOutFeet(0.2f)));
                    case 5:
                        return Yield(6, self.StartCoroutine_Auto(self.BugsOutAnims(0.2f)));
                    case 6:
                        return Yield(7, self.StartCoroutine_Auto(self.BugsOutEyes(0.2f)));
                    case 7:
                        return Finish();
                    case 8:
                    case 9:
                        return ContinueHits();
                    case 10:
                        return Finish();
                    default:
                        return StartAction();
                }
            }

            /// <summary>
            /// Every branch reaches Finish once its awaited coroutines complete. That releases
            /// usingItem and gives back the control taken by the item use or rejection.
            /// </summary>
            private bool StartAction()
            {
                itemObjects = new System.Collections.Generic.List<GameObject>();
                action = actionName;
                if (action == "AtePepper")
                {
                    return Yield(2, self.StartCoroutine_Auto(self.BugsOutMouth(waitFor)));
                }
                if (action == "Xray")
                {
                    // X-ray runs for effectDuration on its own; the action finishes at once, so
                    // control returns while X-ray is still active.
                    self.StartCoroutine_Auto(self.Xray(effectDuration));
                    return Finish();
                }
                if (action == "Thunder")
                {
                    self.StartCoroutine_Auto(self.ThunderGraphics(false, 0));
                    return Yield(3, self.StartCoroutine_Auto(self.BugsOutMouth(0.5f)));
                }
                if (action == "ExplodeFirecracker")
                {
                    // Head bob, blink and belly hop start in parallel without being waited on;
                    // only mouth and head hits below hold up the action.
                    self.StartCoroutine_Auto(self.HeadBob(0.5f, false));
                    self.Blink(2);
                    self.StartCoroutine_Auto(self.BellyHop());
                    hitObjects = new System.Collections.Generic.List<GameObject>();
                    // Objects found by a raycast from the item position; with none, the explosion
                    // ends after the body reactions.
                    hitObjects = self.GetRaycastHitGo(itemPosition);
                    if (hitObjects.Count <= 0)
                    {
                        return Finish();
                    }
                    // UnityScript's enumerator lets the hit list be walked across several MoveNext
                    // calls.
                    hitEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(hitObjects);
                    return ContinueHits();
                }
                if (action == "RainFell")
                {
                    // Rain waits for the polyp release, then finishes through state 10.
                    return Yield(10, self.StartCoroutine_Auto(self.BugsOutPolyps(waitFor)));
                }
                if (action == "FreezeBugs")
                {
                    // Freeze and disco both receive the item's objectTrue and are left running;
                    // the action finishes in the same frame.
                    self.StartCoroutine_Auto(self.FreezeBugs(effectDuration, thisItem.objectTrue));
                }
                else if (action == "NeekoDiscoDance")
                {
                    self.StartCoroutine_Auto(self.NeekoDiscoDance());
                    self.StartCoroutine_Auto(self.DiscoGraphics(thisItem.objectTrue));
                }
                return Finish();
            }

            /// <summary>
            /// A mouth hit (unless a pepper is being eaten) or a head hit (unless it is raining)
            /// waits for that release, then resumes with the next hit through state 8 or 9; foot,
            /// eye and animated-node hits start their releases without waiting. Example: hits
            /// Mouth, Eyes, Head wait for the mouth release, start the eye release, wait for the
            /// polyp release, then finish.
            /// </summary>
            private bool ContinueHits()
            {
                while (hitEnumerator.MoveNext())
                {
                    object current = hitEnumerator.Current;
                    // Elements that are not already GameObjects are coerced through the Boo
                    // runtime.
                    if (!(current is GameObject))
                    {
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(GameObject));
                    }
                    hitObject = (GameObject)current;
                    layerName = null;
                    layerName = LayerMask.LayerToName(hitObject.layer);
                    UnityScript.Lang.UnityRuntimeServices.Update(hitEnumerator, hitObject);
                    // A mouth hit while eating a pepper, or a head hit while raining, matches none
                    // of the layer tests below and is skipped.
                    if ((layerName == "MouthCloser" || layerName == "Mouth") && !Statics.eatingPepper)
                    {
                        return Yield(8, self.StartCoroutine_Auto(self.BugsOutMouth(waitFor)));
                    }
                    if (layerName == "Head" && !Statics.raining)
                    {
                        return Yield(9, self.StartCoroutine_Auto(self.BugsOutPolyps(waitFor)));
                    }
                    if (layerName == "FootSearch")
                    {
                        // Foot hits without a FootInfo component are skipped.
                        if ((FootInfo)hitObject.GetComponent(typeof(FootInfo)) != null)
                        {
                            self.StartCoroutine_Auto(self.BugsOutFeet(((FootInfo)hitObject.GetComponent(typeof(FootInfo))).myHidingPlaces, waitFor));
                            UnityScript.Lang.UnityRuntimeServices.Update(hitEnumerator, hitObject);
                        }
                    }
                    else if (layerName == "Eyes")
                    {
                        self.StartCoroutine_Auto(self.BugsOutEyes(((Eye)hitObject.GetComponent(typeof(Eye))).myHidingPlaces, waitFor));
                        UnityScript.Lang.UnityRuntimeServices.Update(hitEnumerator, hitObject);
                    }
                    else if (layerName == "AnimNode" && hitObject.tag != "Tongue")
                    {
                        // Tongue-tagged animated nodes were excluded by the test above.
                        self.StartCoroutine_Auto(self.BugsOutAnim(((AnimatedNode)hitObject.GetComponent(typeof(AnimatedNode))).myHidingPlaces, waitFor));
                        UnityScript.Lang.UnityRuntimeServices.Update(hitEnumerator, hitObject);
                    }
                }
                return Finish();
            }

            /// <summary>
            /// The only place in this file where usingItem is cleared and the canControl decrement
            /// taken by the item use or rejection is returned.
            /// </summary>
            private bool Finish()
            {
                self.usingItem = false;
                Statics.canControl++;
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class NeekoDiscoDanceGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal MonsterController self;

        public NeekoDiscoDanceGenerator(MonsterController self_)
        {
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new NeekoDiscoDanceEnumerator(self);
        }

        [System.Serializable]
        internal sealed class NeekoDiscoDanceEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Taken from discoDanceAnimation in state 2 and used to address the clip's
            /// AnimationState each frame.
            /// </summary>
            internal string animationName;

            internal float timeScale;

            internal string behaviourName;

            internal GameObject musicManager;

            internal AudioSource musicSource;

            /// <summary>
            /// One flag per bug area, reset when the dance starts, so each release fires only once
            /// per dance.
            /// </summary>
            internal bool mouthBugsOut;

            internal bool polypBugsOut;

            internal bool feetBugsOut;

            internal bool animBugsOut;

            internal bool eyeBugsOut;

            /// <summary>
            /// Used only when loadedMonster is 6, to lower the monster late in the dance.
            /// </summary>
            internal float newY;

            internal Vector3 newPosition;

            internal MonsterController self;

            public NeekoDiscoDanceEnumerator(MonsterController self_)
            {
                self = self_;
            }

            /// <summary>
            /// State 0 locks the monster and waits a frame, state 2 prepares the clip and music
            /// then waits 0.3 seconds, state 3 starts the dance, 4 blends it in, 5 plays it, 6 and
            /// 7 restore blinking, and state 1 is finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        animationName = self.discoDanceAnimation.name;
                        timeScale = 1;
                        behaviourName = "SmileBhv";
                        self.monsterAnimation.Stop();
                        self.monsterBehaviour.SetBehaviour(behaviourName);
                        // Blend mode on layer 6 with weight 0, so BlendIn fades the dance in.
                        self.monsterAnimation[animationName].blendMode = AnimationBlendMode.Blend;
                        self.monsterAnimation[animationName].layer = 6;
                        self.monsterAnimation[animationName].speed = 1;
                        self.monsterAnimation[animationName].weight = 0;
                        musicManager = GameObject.Find("MusicManager");
                        musicSource = (AudioSource)musicManager.GetComponent(typeof(AudioSource));
                        // The clip is switched to the disco music only when the musicOn stat reads
                        // 0; otherwise the current music is left alone.
                        if (UberManager.stats[(int)Stat.musicOn] == 0)
                        {
                            musicSource.clip = ((MusicPlayer)musicManager.GetComponent(typeof(MusicPlayer))).discoMusic;
                            musicSource.loop = false;
                            musicSource.volume = 1f;
                            musicSource.Play();
                        }
                        return Yield(3, new WaitForSeconds(0.3f));
                    case 3:
                        // Undoes the decrement made in state 0; playingFullAnimation is cleared
                        // again in state 6, while pauseBehaviours stays as set here.
                        Statics.canControl++;
                        Statics.pauseBehaviours = true;
                        Statics.playingFullAnimation = true;
                        self.monsterAnimation.Play(animationName);
                        mouthBugsOut = false;
                        polypBugsOut = false;
                        feetBugsOut = false;
                        animBugsOut = false;
                        eyeBugsOut = false;
                        return BlendIn();
                    case 4:
                        return BlendIn();
                    case 5:
                        return PlayDance();
                    case 6:
                        Statics.playingFullAnimation = false;
                        return RestoreBlink();
                    case 7:
                        return RestoreBlink();
                    default:
                        // Raises stopFullAnimation first; the fart sequence checks this flag and
                        // ends early when it is set. Colliders are disabled, and control is held
                        // until state 3.
                        Statics.neekoDiscoDancing = true;
                        self.DisableAllColliders();
                        Statics.canControl--;
                        Statics.stopFullAnimation = true;
                        return YieldDefault(2);
                }
            }

            /// <summary>
            /// Weight is normalizedTime times 10 and totalAnimationLerp is normalizedTime times 5.
            /// At 0.1 the weight is 1 and the total 0.5; at 0.2 the total reaches 1 and the loop
            /// ends, after which both are pinned to 1. The loop also stops if the clip is no longer
            /// playing or stopWhiles is set.
            /// </summary>
            private bool BlendIn()
            {
                if (Statics.totalAnimationLerp < 1f && self.monsterAnimation.IsPlaying(animationName) && !Statics.stopWhiles)
                {
                    self.monsterAnimation[animationName].weight = self.monsterAnimation[animationName].normalizedTime * 10f;
                    Statics.totalAnimationLerp = self.monsterAnimation[animationName].normalizedTime / 2 * 10f;
                    return YieldDefault(4);
                }
                self.monsterAnimation[animationName].weight = 1;
                Statics.totalAnimationLerp = 1f;
                return PlayDance();
            }

            private bool PlayDance()
            {
                // Runs until 95% of the clip or until stopWhiles. Release thresholds in time order
                // are polyps past 0.2, mouth past 0.33, animated nodes past 0.5, eyes past 0.9 and
                // feet past 0.93, each with no delay.
                if (self.monsterAnimation[animationName].normalizedTime < 0.95f && !Statics.stopWhiles)
                {
                    if (!mouthBugsOut && self.monsterAnimation[animationName].normalizedTime > 0.33f)
                    {
                        self.StartCoroutine_Auto(self.BugsOutMouth(0));
                        mouthBugsOut = true;
                    }
                    if (!polypBugsOut && self.monsterAnimation[animationName].normalizedTime > 0.2f)
                    {
                        self.StartCoroutine_Auto(self.BugsOutPolyps(0));
                        polypBugsOut = true;
                    }
                    if (!feetBugsOut && self.monsterAnimation[animationName].normalizedTime > 0.93f)
                    {
                        self.StartCoroutine_Auto(self.BugsOutFeet(0));
                        feetBugsOut = true;
                    }
                    if (!animBugsOut && self.monsterAnimation[animationName].normalizedTime > 0.5f)
                    {
                        self.StartCoroutine_Auto(self.BugsOutAnims(0));
                        animBugsOut = true;
                    }
                    if (!eyeBugsOut && self.monsterAnimation[animationName].normalizedTime > 0.9f)
                    {
                        self.StartCoroutine_Auto(self.BugsOutEyes(0));
                        eyeBugsOut = true;
                    }
                    // Past 0.8 of the clip, monster 6 moves its height toward 0.3 by at most 0.02
                    // per frame; starting from 0.5, it arrives after 10 frames and stays there.
                    if (UberManager.loadedMonster == 6 && self.monsterAnimation[animationName].normalizedTime > 0.8f)
                    {
                        newY = Mathf.MoveTowards(self.monster.transform.position.y, 0.3f, 0.02f);
                        newPosition = self.monster.transform.position;
                        newPosition.y = newY;
                        self.monster.transform.position = newPosition;
                    }
                    return YieldDefault(5);
                }
                // The final frame is sampled both before and after Stop, so the model is left
                // posed at the clip's end once it stops.
                self.monsterAnimation.gameObject.SampleAnimation(self.discoDanceAnimation, self.discoDanceAnimation.length);
                self.monsterAnimation.Stop();
                self.monsterAnimation.gameObject.SampleAnimation(self.discoDanceAnimation, self.discoDanceAnimation.length);
                return YieldDefault(6);
            }

            private bool RestoreBlink()
            {
                // blinkAllowedDuringAnim rises by 2 per second, clamped to 1, so from 0 blinking
                // is fully allowed after half a second; stopWhiles skips straight to the end.
                if (Statics.blinkAllowedDuringAnim < 1f && !Statics.stopWhiles)
                {
                    Statics.blinkAllowedDuringAnim = Statics.blinkAllowedDuringAnim + Time.deltaTime * 2f;
                    Statics.blinkAllowedDuringAnim = Mathf.Clamp(Statics.blinkAllowedDuringAnim, 0, 1);
                    return YieldDefault(7);
                }
                // neekoDiscoDancing, stopFullAnimation, pauseBehaviours and the disabled colliders
                // are left as they are when this enumerator ends.
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed partial class FreezeBugsGenerator : Boo.Lang.GenericGenerator<object>
    {
        /// <summary>
        /// Length of the freeze, copied into each enumerator created.
        /// </summary>
        internal float freezeDuration;

        /// <summary>
        /// Prefab for the frozen-screen object, copied into each enumerator created.
        /// </summary>
        internal GameObject freezeScreenPfab;

        internal MonsterController self;

        public FreezeBugsGenerator(float freezeDuration, UnityEngine.GameObject freezeScreenPfab, MonsterController self_)
        {
            this.freezeDuration = freezeDuration;
            this.freezeScreenPfab = freezeScreenPfab;
            self = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new FreezeBugsEnumerator(freezeDuration, freezeScreenPfab, self);
        }

        [System.Serializable]
        internal sealed partial class FreezeBugsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// This field and those after it, up to randomPitch, hold per-run values carried
            /// between MoveNext calls; the constructor leaves them at their defaults.
            /// </summary>
            internal float freezeDurationCurrent;

            internal GameObject frozenScreen;

            internal FrozenScreen frozenScript;

            internal Material frozenMtl;

            internal Texture2D frozenTxtr;

            internal Color tintColor;

            internal GameObject flyingBug;

            internal Animation bugAnimation;

            internal float bugFlyingSpeedWas;

            internal AnimationState state;

            internal System.Collections.IEnumerator stateEnumerator;

            internal System.Collections.IEnumerator bugEnumerator;

            internal float lerp;

            internal UberManager uberManager;

            internal AnimationState thawedState;

            internal System.Collections.IEnumerator thawedStateEnumerator;

            internal float randomPitch;

            internal System.Collections.IEnumerator thawedBugEnumerator;

            internal float freezeDuration;

            internal GameObject freezeScreenPfab;

            internal MonsterController self;

            /// <summary>
            /// Copies only the three arguments, so each enumerator starts its run from fresh
            /// working state.
            /// </summary>
            public FreezeBugsEnumerator(float freezeDuration, UnityEngine.GameObject freezeScreenPfab, MonsterController self_)
            {
                this.freezeDuration = freezeDuration;
                this.freezeScreenPfab = freezeScreenPfab;
                self = self_;
            }
        }
    }
}
