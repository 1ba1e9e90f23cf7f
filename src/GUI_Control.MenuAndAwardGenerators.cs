/*
 * Coroutine state machines that drive GUI_Control's menu changes and the end-of-round results
 * screen. Each generator only captures a GUI_Control and hands out a new enumerator whose MoveNext
 * switches on _state: state 0 runs the opening code, numbered states resume after a yielded
 * Coroutine, wait or frame, and state 1 means finished. At the end of a round, LoadGameplayReady
 * runs AnimateAwardedBugs, which starts a MoveAwardedBug per bug, and that hands a bug to
 * RejectAwardedBug when storage is full. The routines coordinate through static flags in Statics:
 * canControl and GUI_Controllable are lowered and raised in pairs, and stopAwardBugsAnim and
 * stopWhiles are checked every frame so that leaving the results screen cuts the award animation
 * short.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class GUI_Control : MonoBehaviour
{
	internal sealed partial class OpenGemShopGenerator : GenericGenerator<Coroutine>
	{
		/// <summary>
		/// The GUI_Control whose coroutines and containers this generator drives; it is passed to
		/// each enumerator the generator creates.
		/// </summary>
		internal GUI_Control control;

		public OpenGemShopGenerator(GUI_Control self_) => control = self_;

		/// <summary>
		/// Returns a new enumerator on every call, so each run starts in state 0 and runs share no
		/// state.
		/// </summary>
		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new OpenGemShopEnumerator(control);
		}

		[Serializable]
		internal sealed class OpenGemShopEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal GUI_Control control;

			public OpenGemShopEnumerator(GUI_Control self_)
			{
				control = self_;
			}

			/// <summary>
			/// State 0 starts SwitchContainers to the gem store and yields its Coroutine, moving to
			/// state 2. When resumed after the switch, state 2 sets state 1 and returns false to
			/// end the run.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					YieldDefault(1);
					return false;
				default:
					return Yield(2, control.StartCoroutine_Auto(control.SwitchContainers((int)Containers.GemStore, (int)SwitchContainersType.Change)));
				}
			}
		}
	}

	/// <summary>
	/// Follows the same two-step flow as the gem shop generator, but switches to the item store
	/// container.
	/// </summary>
	[Serializable]
	internal sealed class OpenItemShopGenerator : GenericGenerator<Coroutine>
	{
		internal GUI_Control control;

		public OpenItemShopGenerator(GUI_Control self_)
		{
			control = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new OpenItemShopEnumerator(control);
		}

		[Serializable]
		internal sealed class OpenItemShopEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal GUI_Control control;

			public OpenItemShopEnumerator(GUI_Control self_)
			{
				control = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					YieldDefault(1);
					return false;
				default:
					return Yield(2, control.StartCoroutine_Auto(control.SwitchContainers((int)Containers.ItemStore, (int)SwitchContainersType.Change)));
				}
			}
		}
	}

	[Serializable]
	internal sealed class OpenStorageGenerator : GenericGenerator<Coroutine>
	{
		internal GUI_Control control;

		public OpenStorageGenerator(GUI_Control self_)
		{
			control = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new OpenStorageEnumerator(control);
		}

		[Serializable]
		internal sealed class OpenStorageEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal UberManager uberManager;

			internal bool comboPossible;

			/// <summary>
			/// Fixed Y values that are written into the local positions of the bug list's top and
			/// bottom limit markers each time storage opens: 259 for the top and -310.21 for the
			/// bottom.
			/// </summary>
			internal int topLimitY;

			internal Vector3 bugsLimitTopPos;

			internal float bottomLimitY;

			internal Vector3 bugsLimitBottomPos;

			internal GUI_Control control;

			public OpenStorageEnumerator(GUI_Control self_)
			{
				control = self_;
			}

			/// <summary>
			/// State 0 resets the bug count and the main light. It ends at once while the scripted
			/// tutorial stat is still 0. Otherwise it either goes straight to ShowStorage or, when
			/// coming from Finished, sets stopAwardBugsAnim and waits one frame in state 2. That
			/// one-frame pause gives the award coroutines, which poll the flag every frame, a
			/// chance to stop before state 3 reloads the scene.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return YieldDefault(3);
				case 3:
					// canControl is raised only on the path that comes from the Finished
					// container. It pairs with the decrement LoadGameplayReady makes when a round
					// ends.
					Statics.canControl++;
					if (Statics.scriptedTutorialActive)
					{
						control.storageTutHand.SetActive(false);
						Statics.scriptedTutorialActive = false;
					}
					// With testingUI set, the scene is not reloaded and storage opens at once.
					if (control.testingUI)
					{
						return ShowStorage();
					}
					GameObject.Find("_Lights").transform.parent = null;
					// The flag is cleared here, and WaitForLevel then polls it every frame until
					// it is set again elsewhere.
					control.level1WasLoaded = false;
					Application.LoadLevel(1);
					return WaitForLevel();
				case 4:
					return WaitForLevel();
				case 5:
					// State 5 runs after the storage container switch. It resets the scroll view,
					// pins the limit markers to the fixed Y values and records the bug holder's
					// starting Y.
					Statics.stopFullAnimation = true;
					Statics.atBugsMenu = true;
					control.bugScrollView.GetComponent<UIScrollView>().ResetPosition();
					topLimitY = 259;
					bugsLimitTopPos = control.bugsLimitTop.transform.localPosition;
					bugsLimitTopPos.y = topLimitY;
					control.bugsLimitTop.transform.localPosition = bugsLimitTopPos;
					bottomLimitY = -310.21f;
					bugsLimitBottomPos = control.bugsLimitBottom.transform.localPosition;
					bugsLimitBottomPos.y = bottomLimitY;
					control.bugsLimitBottom.transform.localPosition = bugsLimitBottomPos;
					control.bugsHolderOriginalPos = control.guiBugsHolder.position.y;
					// The bool cast is Unity's object truth test, so a missing main camera is
					// skipped rather than dereferenced.
					if ((bool)Camera.main)
					{
						Camera.main.enabled = false;
					}
					((InputController)control.gameObject.GetComponent(typeof(InputController))).scrollCollider.enabled = false;
					((InputController)control.gameObject.GetComponent(typeof(InputController))).scrollCollider.enabled = true;
					// Waits for SetGuiBugs to finish, because the tutorial and combination checks
					// in state 6 read control.guiBugs.
					return Yield(6, control.StartCoroutine_Auto(control.SetGuiBugs()));
				case 6:
					// Stats are stored as floats, so the tutorial shows only while this entry is
					// exactly 0.
					if (UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0f)
					{
						control.storageBugTut.SetActive(true);
						Statics.bugTutActive = true;
					}
					// CheckCombinations runs only when at least one GUI bug exists; an empty
					// storage never shows the no-combo notice.
					if (control.guiBugs.Count > 0)
					{
						comboPossible = control.CheckCombinations();
						if (!comboPossible)
						{
							control.ShowNoCombo();
						}
					}
					YieldDefault(1);
					return false;
				default:
					control.justCleared = false;
					UberManager.numberOfBugsCollected = 0;
					uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
					uberManager.mainLight.intensity = uberManager.mainLightDefaultIntensity;
					uberManager.mainLight.color = Color.white;
					// Until the scripted tutorial has been seen, storage does not open. Each
					// storage label that is active is sent CheckBackLater, and MoveNext returns
					// false without changing state.
					if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0f)
					{
						if (control.storageLblAtFinished.gameObject.activeInHierarchy)
						{
							control.storageLblAtFinished.gameObject.SendMessage("CheckBackLater");
						}
						if (control.storageLblAtMainMenu.gameObject.activeInHierarchy)
						{
							control.storageLblAtMainMenu.gameObject.SendMessage("CheckBackLater");
						}
						if (control.storageLblAtInGame.gameObject.activeInHierarchy)
						{
							control.storageLblAtInGame.gameObject.SendMessage("CheckBackLater");
						}
						return false;
					}
					Screen.sleepTimeout = SleepTimeout.NeverSleep;
					control.storageBugTut.SetActive(false);
					control.noComboLbl.SetActive(false);
					// From any container other than Finished, the switch happens at once. From
					// Finished, the award animation is told to stop, and the rest of the work
					// waits one frame in state 2.
					if (control.currentContainerIndex != (int)Containers.Finished)
					{
						return ShowStorage();
					}
					Statics.stopAwardBugsAnim = true;
					return YieldDefault(2);
				}
			}

			/// <summary>
			/// Polls once per frame (state 4) until level1WasLoaded is true, then opens storage.
			/// </summary>
			private bool WaitForLevel()
			{
				if (!control.level1WasLoaded)
				{
					return YieldDefault(4);
				}
				return ShowStorage();
			}

			/// <summary>
			/// Sets the background to its storage look, then yields the container switch and
			/// resumes in state 5.
			/// </summary>
			private bool ShowStorage()
			{
				((GUI_Background)control.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToStorageBackground();
				return Yield(5, control.StartCoroutine_Auto(control.SwitchContainers((int)Containers.Storage, (int)SwitchContainersType.Change)));
			}
		}
	}

	[Serializable]
	internal sealed class OpenMainMenuGenerator : GenericGenerator<Coroutine>
	{
		internal GUI_Control control;

		public OpenMainMenuGenerator(GUI_Control self_)
		{
			control = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new OpenMainMenuEnumerator(control);
		}

		[Serializable]
		internal sealed class OpenMainMenuEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal GameObject monsterController;

			internal GameObject gameplay;

			internal GUI_Control control;

			public OpenMainMenuEnumerator(GUI_Control self_)
			{
				control = self_;
			}

			/// <summary>
			/// State 0 stops the full animation and any x-ray view, then lowers GUI_Controllable
			/// for one frame; state 2 raises it again before it tears down the round and reloads
			/// level 1. State 3 runs after the main menu container is shown and handles sound, the
			/// quality toggle, the rating prompt and ads.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Statics.GUI_Controllable++;
					Time.timeScale = 1f;
					control.ForceFinishKamcord();
					// Leaving the results screen sets stopAwardBugsAnim, so the award coroutines,
					// which check it every frame, stop and clean up.
					if (control.currentContainerIndex == (int)Containers.Finished)
					{
						Statics.stopAwardBugsAnim = true;
					}
					GameObject.Find("_Lights").transform.parent = null;
					control.noCoinsSprt.SetActive(false);
					control.noCoinsDimmer.SetActive(false);
					control.SwitchGuiViewToNone();
					gameplay = GameObject.Find("__Gameplay");
					// Tutorial icons are reset only when a __Gameplay object exists in the scene.
					if ((bool)gameplay)
					{
						((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).ResetTutorialIcons();
					}
					if (Statics.scriptedTutorialActive)
					{
						control.storageTutHand.SetActive(false);
						Statics.scriptedTutorialActive = false;
					}
					// Stats are saved before level 1 is reloaded.
					UberManager.SaveStats();
					Statics.canControl++;
					control.DeleteHiddenGuiBugs();
					// testingUI skips only the scene reload; the rest of the reset still runs.
					if (!control.testingUI)
					{
						Application.LoadLevel(1);
					}
					UberManager.loadedMonster = 1;
					control.UpdateStorageLabels();
					return Yield(3, control.StartCoroutine_Auto(control.SwitchContainers((int)Containers.MainMenu, (int)SwitchContainersType.Change)));
				case 3:
					if (typeof(SoundManager) != null)
					{
						SoundManager.UnPause();
					}
					control.StopNeekoDiscoDancingConsequences();
					// The quality switch is hidden only while GUI_Control.quality is the literal
					// "Undefined".
					if (GUI_Control.quality == "Undefined")
					{
						control.qualitySwitch.gameObject.SetActive(false);
					}
					else
					{
						control.qualitySwitch.gameObject.SetActive(true);
					}
					// The rating prompt needs four things: a round just cleared, a rounded
					// totalClearedTimes of at least 2, no rating yet for this version, and the
					// build's rate flag. For example, 1.6 rounds to 2 and passes, while 1.4 rounds
					// to 1 and does not.
					if (control.justCleared && Mathf.Round(UberManager.stats[(int)Stat.totalClearedTimes]) > 1f)
					{
						if (!UniRate.Instance.ratedThisVersion && UberManager.buildInfo.rate)
						{
							UniRate.Instance.PromptIfNetworkAvailable();
						}
					}
					// justCleared is reset whether or not the prompt ran, so the same clear never
					// prompts twice.
					control.justCleared = false;
					if ((bool)GameObject.Find("AdManager"))
					{
						GameObject.Find("AdManager").SendMessage("CheckAvailability");
					}
					control.TryInterstitial();
					YieldDefault(1);
					return false;
				default:
					Statics.stopFullAnimation = true;
					if (Statics.xRayTrue)
					{
						monsterController = GameObject.Find("__MonsterController");
						if ((bool)monsterController)
						{
							((MonsterController)monsterController.GetComponent(typeof(MonsterController))).StopXray();
						}
					}
					Statics.GUI_Controllable--;
					return YieldDefault(2);
				}
			}
		}
	}

	[Serializable]
	internal sealed class LoadGameplayReadyGenerator : GenericGenerator<YieldInstruction>
	{
		internal GUI_Control control;

		public LoadGameplayReadyGenerator(GUI_Control self_)
		{
			control = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new LoadGameplayReadyEnumerator(control);
		}

		[Serializable]
		internal sealed class LoadGameplayReadyEnumerator : GenericGeneratorEnumerator<YieldInstruction>, IEnumerator
		{
			/// <summary>
			/// Count of UberManager.caughtInPlaythrough, read once at the start; it sets the
			/// counter's target and is passed to AwardStarsBugs.
			/// </summary>
			internal int caughtCount;

			/// <summary>
			/// True only when the scripted tutorial stat is exactly 1. It decides whether the
			/// best-score panel is shown and checked.
			/// </summary>
			internal bool oldBugFound;

			internal GUI_Star star;

			internal int starsAwarded;

			internal GameObject button;

			internal Transform item;

			internal IEnumerator itemEnumerator;

			internal UIWidget caughtBugsWidget;

			internal GameObject gameplay;

			/// <summary>
			/// Running float value of the caught-bugs counter, raised by 10 per second of real
			/// time.
			/// </summary>
			internal float solidTime;

			/// <summary>
			/// Last whole number shown on the counter, used to detect when a new number is reached.
			/// </summary>
			internal int nextSecond;

			/// <summary>
			/// Pitch of the counter's tick sound; it starts at 0.9 and rises by 0.025 for each
			/// number shown.
			/// </summary>
			internal float soundPitch;

			internal int caughtBugsNow;

			internal int starIndex;

			internal Transform item2;

			internal IEnumerator itemEnumerator2;

			/// <summary>
			/// Real-time countdown, set to 1 second, before the awarded bugs start to animate.
			/// </summary>
			internal float waitTime;

			internal int finishedStarIndex;

			internal GUI_Star[] stars;

			internal int starsLength;

			internal int buttonIndex;

			internal GameObject[] buttons;

			internal int buttonsLength;

			/// <summary>
			/// Scratch values that dim the first finish button's children and the storage icon to
			/// 0.4 alpha in ShowResults; the fields ending in 2 restore them to 1.
			/// </summary>
			internal float alpha;

			internal Color newColor;

			internal float storageAlpha;

			internal Color storageColor;

			internal float alpha2;

			internal Color newColor2;

			internal float storageAlpha2;

			internal Color storageColor2;

			internal GUI_Control control;

			public LoadGameplayReadyEnumerator(GUI_Control self_)
			{
				control = self_;
			}

			/// <summary>
			/// State 0 ends player control, snapshots the caught count and plays the monster's
			/// finish animation. After that the states chain in order: 2/3 set up results, 4/5 run
			/// the counter, 6 pauses after the time count, 7/8 award stars, 9/10 wait for the
			/// finish menu, 11 counts down, and 12 resumes after the bug award and leads to Finish.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Statics.stopAwardBugsAnim = false;
					// An active or paused Kamcord recording is force-finished and given 0.5 s
					// (state 3) before the results appear.
					if (Kamcord.IsEnabled() && (Kamcord.IsRecording() || Kamcord.IsPaused()))
					{
						control.ForceFinishKamcord();
						return Yield(3, new WaitForSeconds(0.5f));
					}
					return ShowResults();
				case 3:
					return ShowResults();
				case 4:
					gameplay = GameObject.Find("__Gameplay");
					if ((bool)gameplay)
					{
						((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).ResetTutorialIcons();
					}
					control.StopNeekoDiscoDancingConsequences();
					control.DeleteHiddenGuiBugs();
					control.tutorialLbl.SetActive(false);
					control.caughtBugsLabel.text = "0";
					// caughtBugsWidget was fetched in ShowResults, which always runs before state
					// 4.
					caughtBugsWidget.color = Color.red;
					// With no caught bugs, the counter animation is skipped and time counting
					// starts directly.
					if (caughtCount <= 0)
					{
						return CountTime();
					}
					solidTime = 0f;
					nextSecond = 0;
					soundPitch = 0.9f;
					return CountCaughtBugs();
				case 5:
					return CountCaughtBugs();
				case 6:
					if (oldBugFound)
					{
						control.bestScore.CheckBestScore();
					}
					return Yield(7, new WaitForSeconds(0.6f));
				case 7:
					starIndex = 0;
					return AwardStars();
				case 8:
					// Resuming after a star's 0.3 s wait moves on to the next star.
					starIndex++;
					return AwardStars();
				case 9:
					// Raising GUI_Controllable here pairs with the decrement at the start of the
					// routine.
					Statics.GUI_Controllable++;
					return WaitForFinishMenu();
				case 10:
					return WaitForFinishMenu();
				case 11:
					return WaitBeforeAwarding();
				case 12:
					if (Statics.scriptedTutorialActive)
					{
						control.storageTutHand.SetActive(true);
					}
					return Finish();
				default:
					Statics.canControl--;
					Statics.GUI_Controllable--;
					Statics.finishedPlay = true;
					caughtCount = UberManager.caughtInPlaythrough.Count;
					control.gameSecondsTimerActive = false;
					oldBugFound = false;
					if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 1f)
					{
						oldBugFound = true;
					}
					return Yield(2, control.StartCoroutine_Auto(((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).PlayFinishAnimation()));
				}
			}

			/// <summary>
			/// Clears the bugs and award lists left from the last results screen and points bug
			/// look-at at the GUI target. It then computes stars through AwardStarsBugs, shows the
			/// finish buttons dimmed, and yields the switch to the Finished container (state 4).
			/// </summary>
			private bool ShowResults()
			{
				((GUI_Star)control.caughtBugsSpawner.GetComponent(typeof(GUI_Star))).DeleteMyBugs();
				finishedStarIndex = 0;
				stars = control.finishedStars;
				starsLength = stars.Length;
				for (; finishedStarIndex < starsLength; finishedStarIndex++)
				{
					stars[finishedStarIndex].DeleteMyBugs();
				}
				// These lists are emptied before AwardStarsBugs runs. AnimateAwardedBugs and
				// MoveAwardedBug later index them with the same awardedIndex.
				UberManager.awardedBugsGos.Clear();
				UberManager.awardedSpecies.Clear();
				UberManager.bugsLookAt = control.guiBugsLookAt;
				((GUI_Star)control.caughtBugsSpawner.GetComponent(typeof(GUI_Star))).SetCaughtBugsGraphics();
				starsAwarded = control.AwardStarsBugs(caughtCount, oldBugFound);
				control.storageTutHand.SetActive(false);
				buttonIndex = 0;
				buttons = control.finishButtons;
				buttonsLength = buttons.Length;
				for (; buttonIndex < buttonsLength; buttonIndex++)
				{
					buttons[buttonIndex].SetActive(true);
				}
				control.finishedScoreParent.SetActive(true);
				if (!oldBugFound)
				{
					control.bestScore.gameObject.SetActive(false);
				}
				else
				{
					control.bestScore.gameObject.SetActive(true);
				}
				// Only the children of the first finish button are dimmed. WaitForFinishMenu walks
				// the same children to set them back to full alpha.
				itemEnumerator = UnityRuntimeServices.GetEnumerator(control.finishButtons[0].transform);
				while (itemEnumerator.MoveNext())
				{
					object current = itemEnumerator.Current;
					// A child that is not already a Transform is coerced through the Boo runtime
					// before the cast.
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					item = (Transform)current;
					alpha = 0.4f;
					newColor = ((UIWidget)item.gameObject.GetComponent(typeof(UIWidget))).color;
					newColor.a = alpha;
					((UIWidget)item.gameObject.GetComponent(typeof(UIWidget))).color = newColor;
					UnityRuntimeServices.Update(itemEnumerator, item);
				}
				storageAlpha = 0.4f;
				storageColor = ((UIWidget)control.storageAtFinished.gameObject.GetComponent(typeof(UIWidget))).color;
				storageColor.a = storageAlpha;
				((UIWidget)control.storageAtFinished.gameObject.GetComponent(typeof(UIWidget))).color = storageColor;
				control.caughtBugsLabel.text = "0";
				caughtBugsWidget = (UIWidget)control.caughtBugsLabel.gameObject.GetComponent(typeof(UIWidget));
				caughtBugsWidget.color = Color.red;
				return Yield(4, control.StartCoroutine_Auto(control.SwitchContainers((int)Containers.Finished, (int)SwitchContainersType.Change)));
			}

			/// <summary>
			/// Runs once per frame (state 5) until solidTime reaches caughtCount. For example, with
			/// caughtCount 12 at 60 fps, each frame adds about 0.167, so the label changes about
			/// every 6 frames and finishes in about 1.2 s.
			/// </summary>
			private bool CountCaughtBugs()
			{
				if (solidTime < caughtCount)
				{
					solidTime += RealTime.deltaTime * 10f;
					caughtBugsNow = Mathf.FloorToInt(solidTime);
					// The tick sound and label update happen only when the whole-number value
					// changes, so a frame that adds less than one shows nothing new.
					if (caughtBugsNow != nextSecond)
					{
						nextSecond = (int)solidTime;
						SoundManager.PlaySFX(SoundManager.Load("cancel_41_bugselect"), 1f, soundPitch);
						soundPitch += 0.025f;
						control.caughtBugsLabel.text = caughtBugsNow.ToString();
					}
					// The counter's colour follows these bands: below 5 is red, from 5 until
					// solidTime reaches 10 is yellow, and 10 or more is green. For example, 7
					// shows yellow and 10 shows green.
					if (caughtBugsNow < 5)
					{
						caughtBugsWidget.color = Color.red;
					}
					else if (caughtBugsNow >= 5 && !(solidTime >= 10f))
					{
						caughtBugsWidget.color = Color.yellow;
					}
					else
					{
						caughtBugsWidget.color = Color.green;
					}
					return YieldDefault(5);
				}
				return CountTime();
			}

			/// <summary>
			/// Hands the time display to timeCounter and resumes in state 6 when it finishes.
			/// </summary>
			private bool CountTime()
			{
				return Yield(6, control.StartCoroutine_Auto(control.timeCounter.CountTime()));
			}

			/// <summary>
			/// Awards one star per call and waits 0.3 s (state 8) before the next. Once
			/// stopAwardBugsAnim is set, the remaining stars are skipped silently. The closing
			/// sound depends on starsAwarded: 0 or 1 plays Fail, 2 or 3 plays Good luck instant,
			/// and 4 or more plays Victory.
			/// </summary>
			private bool AwardStars()
			{
				while (starIndex < starsAwarded)
				{
					if (!Statics.stopAwardBugsAnim)
					{
						SoundManager.PlaySFX(SoundManager.Load("Bell Ding"), 1f, 1f);
						control.finishedStars[starIndex].StarGained();
						return Yield(8, new WaitForSeconds(0.3f));
					}
					starIndex++;
				}
				if (starsAwarded < 2)
				{
					SoundManager.PlaySFX(SoundManager.Load("Fail"), 0.9f, 0.9f);
				}
				else if (starsAwarded > 1 && starsAwarded <= 3)
				{
					SoundManager.PlaySFX(SoundManager.Load("Good luck instant"), 0.9f, 1f);
				}
				else if (starsAwarded > 3)
				{
					SoundManager.PlaySFX(SoundManager.Load("Victory"), 0.9f, 1f);
				}
				control.TryInterstitial();
				return Yield(9, new WaitForSeconds(0.25f));
			}

			/// <summary>
			/// Polls every frame (state 10) while pauseFinishMenu is set. After that it restores
			/// the dimmed buttons and storage icon to full alpha and starts the 1 s countdown.
			/// </summary>
			private bool WaitForFinishMenu()
			{
				if (control.pauseFinishMenu)
				{
					return YieldDefault(10);
				}
				itemEnumerator2 = UnityRuntimeServices.GetEnumerator(control.finishButtons[0].transform);
				while (itemEnumerator2.MoveNext())
				{
					object current = itemEnumerator2.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					item2 = (Transform)current;
					alpha2 = 1f;
					newColor2 = ((UIWidget)item2.gameObject.GetComponent(typeof(UIWidget))).color;
					newColor2.a = alpha2;
					((UIWidget)item2.gameObject.GetComponent(typeof(UIWidget))).color = newColor2;
					UnityRuntimeServices.Update(itemEnumerator2, item2);
				}
				storageAlpha2 = 1f;
				storageColor2 = ((UIWidget)control.storageAtFinished.gameObject.GetComponent(typeof(UIWidget))).color;
				storageColor2.a = storageAlpha2;
				((UIWidget)control.storageAtFinished.gameObject.GetComponent(typeof(UIWidget))).color = storageColor2;
				waitTime = 1f;
				return WaitBeforeAwarding();
			}

			private bool WaitBeforeAwarding()
			{
				// The countdown ends once waitTime drops below 0 or a stop flag is set.
				// stopAwardBugsAnim goes straight to Finish, while stopWhiles alone still marks
				// the tutorial as seen and runs AnimateAwardedBugs.
				if (!(waitTime < 0f) && !Statics.stopAwardBugsAnim && !Statics.stopWhiles)
				{
					waitTime -= RealTime.deltaTime;
					return YieldDefault(11);
				}
				if (Statics.stopAwardBugsAnim)
				{
					return Finish();
				}
				if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0f)
				{
					// Marking the scripted tutorial as seen means that later rounds set
					// oldBugFound and that OpenStorage no longer returns early.
					UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1f;
				}
				return Yield(12, control.StartCoroutine_Auto(control.AnimateAwardedBugs()));
			}

			/// <summary>
			/// If the animation was cut short, AddRemainingAwardedSpecies is called first. Stats
			/// are then saved, AdManager (if present) is asked to CheckAvailability, and the
			/// routine ends in state 1.
			/// </summary>
			private bool Finish()
			{
				if (Statics.stopAwardBugsAnim)
				{
					control.AddRemainingAwardedSpecies();
				}
				UberManager.SaveStats();
				if ((bool)GameObject.Find("AdManager"))
				{
					GameObject.Find("AdManager").SendMessage("CheckAvailability");
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class AnimateAwardedBugsGenerator : GenericGenerator<Coroutine>
	{
		internal GUI_Control control;

		public AnimateAwardedBugsGenerator(GUI_Control self_)
		{
			control = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new AnimateAwardedBugsEnumerator(control);
		}

		[Serializable]
		internal sealed class AnimateAwardedBugsEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Position in awardedBugsGos. It is compared with caughtInPlaythroughNo and passed to
			/// MoveAwardedBug, which uses it for the awardedSpecies lookup.
			/// </summary>
			internal int awardedIndex;

			internal GameObject awardedBug;

			internal Bug bug;

			internal float soundPitch;

			internal float waitTime;

			internal GUI_Control control;

			public AnimateAwardedBugsEnumerator(GUI_Control self_)
			{
				control = self_;
			}

			/// <summary>
			/// State 0 does nothing if stopAwardBugsAnim is already set. Otherwise it lowers
			/// canControl for the whole sequence, and NextBug raises it again when the list is
			/// exhausted.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// State 2 resumes after a bug's Fade; that bug is sent off at once, without
					// the 0.175 s wait.
					MoveBug();
					awardedIndex++;
					return NextBug();
				case 3:
					return WaitBeforeMove();
				default:
					if (Statics.stopAwardBugsAnim)
					{
						YieldDefault(1);
						return false;
					}
					UberManager.bugsLookAt = control.guiBugsLookAt;
					Statics.canControl--;
					awardedIndex = 0;
					return NextBug();
				}
			}

			/// <summary>
			/// Walks awardedBugsGos from awardedIndex onward. Each bug that is not null is shown,
			/// plays a sound at a random pitch between 1 and 1.4, and emits particles. It is then
			/// either faded (state 2) or held for 0.175 s (state 3) before MoveBug. While
			/// stopAwardBugsAnim is set, the remaining entries are passed over without being moved.
			/// </summary>
			private bool NextBug()
			{
				while (awardedIndex < UberManager.awardedBugsGos.Count)
				{
					if (!Statics.stopAwardBugsAnim)
					{
						if (UberManager.awardedBugsGos[awardedIndex] != null)
						{
							awardedBug = UberManager.awardedBugsGos[awardedIndex];
							bug = (Bug)awardedBug.GetComponent(typeof(Bug));
							bug.WingsVisible(true);
							bug.ConnectActivate(false);
							bug.Transparent(1f);
							bug.SetSpriteDepth(1);
							soundPitch = UnityEngine.Random.Range(1f, 1.4f);
							SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"), 1f, soundPitch);
							bug.AwardedBugParticles();
							waitTime = 0.175f;
							// For example, with caughtInPlaythroughNo 3, indices 0 to 2 fade
							// first, and index 3 onward only waits.
							if (awardedIndex < UberManager.caughtInPlaythroughNo)
							{
								return Yield(2, control.StartCoroutine_Auto(bug.Fade(1, 7.5f, false)));
							}
							return WaitBeforeMove();
						}
						// A null entry still goes through MoveBug, which then moves nothing.
						awardedBug = null;
						MoveBug();
					}
					awardedIndex++;
				}
				// Restores the canControl decrement made in state 0, whether the list ran out
				// normally or was skipped.
				Statics.canControl++;
				YieldDefault(1);
				return false;
			}

			/// <summary>
			/// Counts waitTime down by real time each frame (state 3). stopAwardBugsAnim ends the
			/// wait early, but the bug is still passed to MoveBug.
			/// </summary>
			private bool WaitBeforeMove()
			{
				if (!(waitTime <= 0f) && !Statics.stopAwardBugsAnim)
				{
					waitTime -= RealTime.deltaTime;
					return YieldDefault(3);
				}
				MoveBug();
				awardedIndex++;
				return NextBug();
			}

			/// <summary>
			/// Starts MoveAwardedBug without waiting for it, so several bugs can fly toward storage
			/// at once. The truth test skips a bug that is null or destroyed.
			/// </summary>
			private void MoveBug()
			{
				if ((bool)awardedBug)
				{
					control.StartCoroutine_Auto(control.MoveAwardedBug(awardedBug, awardedIndex));
				}
			}
		}
	}

	[Serializable]
	internal sealed class MoveAwardedBugGenerator : GenericGenerator<object>
	{
		internal GameObject awardedBug;

		internal int awardedIndex;

		internal GUI_Control control;

		/// <summary>
		/// Stores the bug and its index, so each run of this generator works on exactly one bug.
		/// </summary>
		public MoveAwardedBugGenerator(GameObject awardedBug, int awardedIndex, GUI_Control self_)
		{
			this.awardedBug = awardedBug;
			this.awardedIndex = awardedIndex;
			control = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new MoveAwardedBugEnumerator(awardedBug, awardedIndex, control);
		}

		[Serializable]
		internal sealed class MoveAwardedBugEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Vector3 startingPos;

			internal Vector3 startingScale;

			internal Vector3 storagePosInCenter;

			internal Vector3 storageScaleInCenter;

			/// <summary>
			/// Interpolation parameter that grows by 2.3 per real-time second, so a flight lasts
			/// about 1/2.3, or roughly 0.43 s.
			/// </summary>
			internal float awardT;

			internal float soundPitch;

			internal GameObject awardedBug;

			internal int awardedIndex;

			internal GUI_Control control;

			public MoveAwardedBugEnumerator(GameObject awardedBug, int awardedIndex, GUI_Control self_)
			{
				this.awardedBug = awardedBug;
				this.awardedIndex = awardedIndex;
				control = self_;
			}

			/// <summary>
			/// State 0 lowers canControl, which Finish always raises again, and goes straight to
			/// Finish if the stop flag is already set. Otherwise it records the start point and
			/// targets the storage icon's x and y, keeps the bug's own z, and uses a fixed target
			/// scale of 72 on every axis.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return Move();
				default:
					Statics.canControl--;
					if (Statics.stopAwardBugsAnim)
					{
						return Finish();
					}
					startingPos = awardedBug.transform.position;
					startingScale = awardedBug.transform.localScale;
					storagePosInCenter = new Vector3(control.storageAtFinished.position.x, control.storageAtFinished.position.y, awardedBug.transform.position.z);
					storageScaleInCenter = Vector3.one * 72f;
					awardT = 0f;
					return Move();
				}
			}

			private bool Move()
			{
				// Vector3.Slerp clamps t to the range 0 to 1, so the last frame, where awardT can
				// exceed 1, lands exactly on the target. It interpolates the points as directions
				// from the origin, so the path curves.
				if (!(awardT > 1f) && !Statics.stopWhiles && !Statics.stopAwardBugsAnim)
				{
					awardT += RealTime.deltaTime * 2.3f;
					awardedBug.transform.position = Vector3.Slerp(startingPos, storagePosInCenter, awardT);
					awardedBug.transform.localScale = Vector3.Slerp(startingScale, storageScaleInCenter, awardT);
					return YieldDefault(2);
				}
				return Finish();
			}

			private bool Finish()
			{
				// All of this is skipped when a stop flag is set. With room in storage
				// (caughtSpecies count below storageLimit), the species is added and the bug is
				// destroyed with a shake and a sound. When storage is full, the bug shrinks to 0.8
				// of its starting scale and RejectAwardedBug takes over.
				if (!Statics.stopWhiles && !Statics.stopAwardBugsAnim)
				{
					soundPitch = 1f;
					if (UberManager.caughtSpecies.Count < Statics.storageLimit)
					{
						// Nulling the awardedSpecies slot before adding means the same slot is
						// never counted twice. For example, with storageLimit 20 and 19 caught,
						// this bug is stored, and the next bug to land finds 20 and is rejected.
						if (UberManager.awardedSpecies[awardedIndex] != null)
						{
							UberManager.awardedSpecies[awardedIndex] = null;
							UberManager.caughtSpecies.Add(((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef);
							UberManager.AddToSmallestColumn(((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef);
							control.UpdateStorageLabels();
						}
						UnityEngine.Object.Destroy(awardedBug);
						control.ShakeStorage();
						soundPitch = UnityEngine.Random.Range(0.85f, 1.15f);
						SoundManager.PlaySFX(SoundManager.Load("popup_close_15_storage"), 1f, soundPitch);
					}
					else
					{
						awardedBug.transform.localScale = startingScale * 0.8f;
						control.StartCoroutine_Auto(control.RejectAwardedBug(awardedBug));
						SoundManager.PlaySFX(SoundManager.Load("poing_03"), 1f, soundPitch);
					}
				}
				// When the stop flag is set, the bug is destroyed without being added to storage.
				if ((bool)awardedBug && Statics.stopAwardBugsAnim)
				{
					UnityEngine.Object.Destroy(awardedBug);
				}
				// Restores the canControl decrement made in state 0 on every path.
				Statics.canControl++;
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed partial class RejectAwardedBugGenerator : GenericGenerator<object>
	{
		/// <summary>
		/// The bug that did not fit in storage, passed in by MoveAwardedBug.
		/// </summary>
		internal GameObject rejectedBug;

		internal GUI_Control control;

		public RejectAwardedBugGenerator(GameObject rejectedBug, GUI_Control self_)
		{
			this.rejectedBug = rejectedBug;
			control = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new RejectAwardedBugEnumerator(rejectedBug, control);
		}

		[Serializable]
		internal sealed partial class RejectAwardedBugEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal GameObject bugRejecterFinished;

			internal GameObject bugRejecter;

			internal Animation bugRejecterAnim;

			internal int rejecterIndex;

			internal GameObject[] rejecters;

			internal int rejectersLength;

			internal float rejecterX;

			internal Vector3 bugPosition;

			internal float rejecterY;

			internal Vector3 bugPosition2;

			/// <summary>
			/// Bug handed over by MoveAwardedBug after it was shrunk to 0.8 of its starting scale.
			/// </summary>
			internal GameObject rejectedBug;

			internal GUI_Control control;
		}
	}
}
