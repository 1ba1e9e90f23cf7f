/*
 * Runs several of GUI_Control's coroutines as hand-written generator state machines. Each MoveNext
 * reads _state: 0 starts the work, 2 resumes after a yield, and 1 means finished. The enumerators
 * keep their working values in fields so they survive between frames. Together they return the
 * player from a screen to the one before it, play the reject animation for an awarded bug, start
 * the tutorial, and lay out the storage bug grid and the hidden bug row one cell at a time. Input
 * stays locked through the Statics counters from the start of a run until its end.
 */
using System.Collections.Generic;

public partial class GUI_Control : UnityEngine.MonoBehaviour
{
	internal sealed partial class RejectAwardedBugGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal sealed partial class RejectAwardedBugEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Keeps the bug being rejected and the owning GUI_Control; both are used on every
			/// resume.
			/// </summary>
			public RejectAwardedBugEnumerator(UnityEngine.GameObject rejectedBug, GUI_Control self_)
			{
				this.rejectedBug = rejectedBug;
				control = self_;
			}

			/// <summary>
			/// State 0 runs the setup in default and then falls into the follow loop. State 2
			/// breaks straight to that loop, so each frame only re-checks the animation.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					// Lowers canControl for the whole animation; it is raised again at the end,
					// once the animation stops or is cut short.
					Statics.canControl--;
					control.ShakeRejectStorage();
					bugRejecterFinished = control.bugRejectersFinished[0];
					rejecterIndex = 0;
					rejecters = control.bugRejectersFinished;
					rejectersLength = rejecters.Length;
					// Picks the last rejecter whose animation is idle; if none is idle the first
					// one is started again.
					for (; rejecterIndex < rejectersLength; rejecterIndex++)
						if (!rejecters[rejecterIndex].animation.isPlaying) bugRejecterFinished = rejecters[rejecterIndex];
					bugRejecterAnim = (UnityEngine.Animation)bugRejecterFinished.GetComponent(typeof(UnityEngine.Animation));
					bugRejecterAnim.Stop();
					bugRejecterAnim.Rewind();
					bugRejecterAnim.Play();
					break;
				}

				// While the rejecter animation plays, the bug is pinned to the rejecter each
				// frame; setting Statics.stopAwardBugsAnim ends this early.
				if (bugRejecterAnim.isPlaying && !Statics.stopAwardBugsAnim)
				{
					// X and y are copied in two separate read-modify-write passes, and z stays as
					// it was; a Vector3 from transform.position is a copy, so it must be written
					// back.
					rejecterX = bugRejecterFinished.transform.position.x;
					bugPosition = rejectedBug.transform.position;
					bugPosition.x = rejecterX;
					rejectedBug.transform.position = bugPosition;
					rejecterY = bugRejecterFinished.transform.position.y;
					bugPosition2 = rejectedBug.transform.position;
					bugPosition2.y = rejecterY;
					rejectedBug.transform.position = bugPosition2;
					// Resumes at case 2, which goes straight back to the playing check above.
					return YieldDefault(2);
				}

				bugRejecterAnim.Stop();
				bugRejecterAnim.Rewind();
				// Unity's bool conversion is false for a destroyed object, so a bug already
				// destroyed elsewhere is skipped.
				if ((bool)rejectedBug) UnityEngine.Object.Destroy(rejectedBug);
				Statics.canControl++;
				// Sets state 1 so any later MoveNext returns false at once.
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Handles the back action for whichever container is current. Some branches wait on a
	/// SwitchContainers coroutine and then finish in a later state.
	/// </summary>
	[System.Serializable]
	internal sealed class GoBackGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal GUI_Control self_;

		public GoBackGenerator(GUI_Control self_) => this.self_ = self_;

        /// <summary>
        /// Each enumeration gets a new enumerator, so the same generator can be started more than
        /// once.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() => new GoBackEnumerator(self_);

        [System.Serializable]
		internal sealed class GoBackEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal UnityEngine.GameObject button;

			internal int i;

			internal UnityEngine.GameObject[] buttons;

			internal int buttonCount;

			internal GUI_Control self_;

			public GoBackEnumerator(GUI_Control self_) => this.self_ = self_;

            /// <summary>
            /// menuIndexSequence holds the container history: Count - 1 is the last entry and Count
            /// - 2 is the one to go back to. The branches that index Count - 2 need at least two
            /// entries.
            /// </summary>
            public override bool MoveNext()
			{
				switch (_state)
				{
				    case 1:
						return false;
				    // Runs after leaving storage for the Finished screen; cleanup happens only
				    // once the switch has completed, and then Home is started.
				    case 2:
						self_.bugScrollBar.gameObject.SetActive(true);
						((GUI_Background)self_.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToMainBackground();
						self_.DeleteGuiBugs();
						UberManager.RemoveCollected();
						Statics.atBugsMenu = false;
						self_.UpdateStorageLabels();
						Statics.GUI_Controllable++;
						self_.StartCoroutine_Auto(self_.Home());
						return false;
				    // Runs after leaving storage for any other screen; it saves stats and raises
				    // both control counters that the storage branch lowered.
				    case 3:
						((GUI_Background)self_.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToMainBackground();
						self_.bugScrollBar.gameObject.SetActive(true);
						self_.DeleteGuiBugs();
						UberManager.RemoveCollected();
						Statics.atBugsMenu = false;
						UberManager.SaveStats();
						self_.UpdateStorageLabels();
						Statics.canControl++;
						Statics.GUI_Controllable++;
						// Prompts for a rating only on return to the main menu right after a
						// clear, when the rounded clear count is above 1 (e.g. 2 or more), this
						// version is unrated and the build allows rating.
						if (self_.menuIndexSequence[self_.menuIndexSequence.Count - 1] == (int)Containers.MainMenu && self_.justCleared && !(UnityEngine.Mathf.Round(UberManager.stats[(int)Stat.totalClearedTimes]) <= 1) && UniRate.Instance.ratedThisVersion == false && UberManager.buildInfo.rate) UniRate.Instance.PromptIfNetworkAvailable();
						self_.justCleared = false;
						break;
				    // Runs once the switch out of Pause has completed; it restores sound, control
				    // and the paused effects.
				    case 4:
						if (typeof(SoundManager) != null) SoundManager.UnPause();
						Statics.canControl++;
						self_.ResumeKamcord();
						self_.UnpauseNeekoDiscoDance();
						break;
					default:
						// Leaving storage first locks control and fades the GUI bugs. Then it
						// yields to SwitchContainers, so the outer coroutine waits for the switch
						// before state 2 or 3 runs.
						if (self_.currentContainerIndex == (int)Containers.Storage)
						{
							// The recording is force-finished unless storage was opened from the
							// game; when opened from the game and still recording, a flag is set
							// instead.
							if (self_.menuIndexSequence[self_.menuIndexSequence.Count - 2] != (int)Containers.InGame) self_.ForceFinishKamcord();
							else if (Kamcord.IsRecording()) UberManager.kamcordDidRecordMonster = true;
							UberManager.visibleGuiBugs.Clear();
							self_.HideNoCombo();
							self_.HideItemTutMessage();
							Statics.canControl--;
							Statics.GUI_Controllable--;
							self_.FadeGuiBugs();
							self_.FadeGuiBugCoins();
							if (Statics.playingBugsDiscoDance) self_.StopBugsDiscoDance();
							// SystemSetting lets the screen sleep as the system sets; in game the earlier
							// never-sleep setting is kept.
							if (self_.menuIndexSequence[self_.menuIndexSequence.Count - 2] != (int)Containers.InGame) UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.SystemSetting;
							// When going back to Finished, the score and the finish buttons are
							// hidden before the switch.
							if (self_.menuIndexSequence[self_.menuIndexSequence.Count - 2] == (int)Containers.Finished)
							{
								self_.finishedScoreParent.SetActive(false);
								i = 0;
								buttons = self_.finishButtons;
								buttonCount = buttons.Length;
								for (; i < buttonCount; i++) buttons[i].SetActive(false);
								return Yield(2, self_.StartCoroutine_Auto(self_.SwitchContainers(self_.menuIndexSequence[self_.menuIndexSequence.Count - 2], -1)));
							}

							return Yield(3, self_.StartCoroutine_Auto(self_.SwitchContainers(self_.menuIndexSequence[self_.menuIndexSequence.Count - 2], -1)));
						}

						// In game, back closes the customization menu if it is open; otherwise it
						// starts the pause.
						if (self_.currentContainerIndex == (int)Containers.InGame)
						{
							if (Statics.inCustomizationMenu) self_.ToggleCustomizationMenu();
							else self_.StartCoroutine_Auto(self_.Pause());
						}
						else if (self_.currentContainerIndex == (int)Containers.MainMenu)
						{
							// On the main menu, back only shows the quit message, passing
							// "QuitApp" and "Back" as its two actions.
							self_.SetRusr(GUI_LabelReader.labels[(int)LabelText.QuitGame], "QuitApp", "Back");
						}
						else if (self_.currentContainerIndex == (int)Containers.Pause)
						{
							// NeverSleep keeps the screen awake and time scale is restored before leaving
							// pause; state 4 then unpauses sound and control.
							UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
							// Time scale is reset before the switch, so the transition runs at
							// normal speed.
							UnityEngine.Time.timeScale = 1f;
							return Yield(4, self_.StartCoroutine_Auto(self_.SwitchContainers(self_.menuIndexSequence[self_.menuIndexSequence.Count - 2], -1)));
						}
						else if (self_.currentContainerIndex == (int)Containers.Finished)
						{
							self_.justCleared = false;
							self_.StartCoroutine_Auto(self_.Home());
						}
						else if (self_.currentContainerIndex != (int)Containers.Loading && self_.currentContainerIndex != (int)Containers.QualityCheck)
						{
							// Loading and QualityCheck ignore back. Each remaining screen tidies
							// its own messages and switches to the previous container without
							// waiting for it.
							if (self_.currentContainerIndex == (int)Containers.Rate) self_.CancelRate();
							else if (self_.currentContainerIndex == (int)Containers.ItemStore)
							{
								self_.HideItemMessage(0);
								UberManager.SaveStats();
								self_.StartCoroutine_Auto(self_.SwitchContainers(self_.menuIndexSequence[self_.menuIndexSequence.Count - 2], -1));
								self_.HideNoCoins();
							}
							else if (self_.currentContainerIndex == (int)Containers.GemStore)
							{
								self_.HideKamcordShareInstructions();
								self_.HideGotGems();
								self_.StartCoroutine_Auto(self_.SwitchContainers(self_.menuIndexSequence[self_.menuIndexSequence.Count - 2], -1));
								self_.HideNoCoins();
								// The ad manager is looked up by name and only told to re-check
								// availability if it exists.
								if ((bool)UnityEngine.GameObject.Find("AdManager")) UnityEngine.GameObject.Find("AdManager").SendMessage("CheckAvailability");
							}
							else if (self_.currentContainerIndex == (int)Containers.CrossPromo)
							{
								self_.StartCoroutine_Auto(self_.SwitchContainers(self_.menuIndexSequence[self_.menuIndexSequence.Count - 2], -1));
								self_.pauseFinishMenu = false;
							}
							else
							{
								self_.StartCoroutine_Auto(self_.SwitchContainers(self_.menuIndexSequence[self_.menuIndexSequence.Count - 2], -1));
								self_.HideNoCoins();
							}
						}

						break;
				}

				// Reached by every branch that did not yield; it marks the enumerator finished.
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Locks control, waits half a second, then shows the in-game tutorial panel and unlocks
	/// control.
	/// </summary>
	[System.Serializable]
	internal sealed class StartTutorialGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal GUI_Control self_;

		public StartTutorialGenerator(GUI_Control self_) => this.self_ = self_;

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new StartTutorialEnumerator(self_);

        [System.Serializable]
		internal sealed class StartTutorialEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal GUI_Control self_;

			public StartTutorialEnumerator(GUI_Control self_) => this.self_ = self_;

            public override bool MoveNext()
			{
				switch (_state)
				{
				    case 1:
						return false;
				    case 2:
						((GUI_Container)self_.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
						// Records that the tutorial was seen, so the stat is set once the panel is
						// shown.
						UberManager.stats[(int)Stat.everSeenTutorial] = 1f;
						Statics.tutorialActive = true;
						self_.SwitchGuiViewToMain();
						Statics.canControl++;
						YieldDefault(1);
						return false;
					default:
						Statics.canControl--;
						// WaitForSeconds counts scaled time, so a time scale of 0 would hold the
						// tutorial back.
						return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
				}
			}
		}
	}

	/// <summary>
	/// Builds the storage grid, one cell per row and caught column, with a shrinking delay between
	/// spawns.
	/// </summary>
	[System.Serializable]
	internal sealed class SpawnGuiBugsGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal GUI_Control self_;

		public SpawnGuiBugsGenerator(GUI_Control self_) => this.self_ = self_;

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator() => new SpawnGuiBugsEnumerator(self_);

        [System.Serializable]
		internal sealed class SpawnGuiBugsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Time still to wait before the next spawn; it counts down across frames while in
			/// state 2.
			/// </summary>
			internal float delayToBeat;

			/// <summary>
			/// Per-spawn delay; it drops by 0.001 each cell, so spawning speeds up as the grid
			/// fills.
			/// </summary>
			internal float delayAfterEachSpawn;

			/// <summary>
			/// Number of grid rows, taken from the largest caught column.
			/// </summary>
			internal int longestColumn;

			/// <summary>
			/// Grid row, which is also the index into each caught column's species list.
			/// </summary>
			internal int x;

			/// <summary>
			/// Grid column, which is also the index of the caught column being walked.
			/// </summary>
			internal int y;

			internal float hMargin;

			internal float pgSpaceX;

			internal float cellSize;

			internal UnityEngine.Vector3 firstBugPos;

			internal UnityEngine.GameObject bugCell;

			internal UnityEngine.GameObject thisCoin;

			internal UnityEngine.GameObject bugTrans;

			internal UnityEngine.Vector3 newCellPos;

			internal Bug bug;

			internal System.Collections.Generic.List<BugSpecies> currentColumn;

			internal UnityEngine.GameObject newBug;

			internal GUI_BugCoin thisCoinScript;

			/// <summary>
			/// Kept in a field so a resume in state 2 continues the same column pass.
			/// </summary>
			internal System.Collections.IEnumerator columnsEnumerator;

			internal float limitY;

			internal UnityEngine.Vector3 limitPos;

			internal GUI_Control self_;

			public SpawnGuiBugsEnumerator(GUI_Control self_) => this.self_ = self_;

            /// <summary>
            /// On a resume, resuming is true, so both loop conditions are skipped once and the
            /// spawn block is not run again. Control goes straight to the delay check for the cell
            /// that is waiting.
            /// </summary>
            public override bool MoveNext()
			{
				if (_state == 1) return false;
				bool resuming = _state == 2;
				if (!resuming)
				{
					// Both counters are lowered here and raised after the last cell is placed.
					Statics.GUI_Controllable--;
					Statics.canControl--;
					self_.SetGuiCoins();
					delayAfterEachSpawn = 0.05f;
					delayToBeat = delayAfterEachSpawn;
					self_.cancelBugSorting = false;
					UberManager.IndexCaughtSpecies();
					longestColumn = UberManager.FindLargestColumnSize();
					UberManager.bugsLookAt = self_.guiBugsLookAt;
					self_.columns.Clear();
					x = 0;
					y = 0;
					// With a playground width of 10, a row offset of 0.05 and 5 bugs per row:
					// hMargin = 0.5, pgSpaceX = 9, cellSize = 1.8.
					hMargin = GUI_Control.guiPlaygroundSize.x * self_.guiBugRowOffset;
					pgSpaceX = GUI_Control.guiPlaygroundSize.x - hMargin * 2;
					cellSize = pgSpaceX / self_.guiBugsInRow;
					// The y starts half a cell below the top; each row first subtracts one cell,
					// so row 0 sits 1.5 cells below the top edge.
					firstBugPos = new UnityEngine.Vector3(GUI_Control.pgTopLeft.x - cellSize / 2, GUI_Control.pgTopLeft.y - cellSize * 1.5f + cellSize, 0f);
					bugCell = null;
					thisCoin = null;
					bugTrans = null;
					newCellPos = default(UnityEngine.Vector3);
					bug = null;
					y = 0;
					// Ensures a Column exists for each of the guiBugsInRow columns before any row
					// is spawned.
					for (; y < self_.guiBugsInRow; y++)
						if (self_.columns.Count <= y)
							self_.columns.Add(new Column(y, new System.Collections.Generic.List<UnityEngine.GameObject>(), new System.Collections.Generic.List<UnityEngine.GameObject>()));
					x = 0;
				}

				while (resuming || x < longestColumn)
				{
					if (!resuming)
					{
						// Once sorting is cancelled, the remaining rows are skipped without
						// spawning. A row already under way still spawns its remaining cells, but
						// without waiting.
						if (self_.cancelBugSorting)
						{
							x++;
							continue;
						}

						// x is reset so the first += cellSize lands the row's first cell half a
						// cell right of the left edge.
						firstBugPos.x = GUI_Control.pgTopLeft.x - cellSize / 2;
						firstBugPos.y = firstBugPos.y - cellSize;
						y = 0;
						columnsEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UberManager.caughtColumns);
					}

					while (resuming || columnsEnumerator.MoveNext())
					{
						if (!resuming)
						{
							currentColumn = (System.Collections.Generic.List<BugSpecies>)Boo.Lang.Runtime.RuntimeServices.Coerce(columnsEnumerator.Current, typeof(System.Collections.Generic.List<BugSpecies>));
							// Delay example: 0.05 becomes 0.049 on the first cell, and it reaches
							// 0 around the fiftieth cell. After that no cell waits; the clamp
							// keeps it from going negative.
							delayToBeat = delayAfterEachSpawn - 0.001f;
							delayToBeat = UnityEngine.Mathf.Clamp(delayToBeat, 0f, 10f);
							delayAfterEachSpawn = delayToBeat;
							firstBugPos.x += cellSize;
							newCellPos = firstBugPos;
							// Shifts the cell by how far the holder has scrolled from its original
							// position, so new cells line up with cells already placed.
							newCellPos.y = firstBugPos.y + (self_.guiBugsHolder.position.y - self_.bugsHolderOriginalPos);
							// Adds a Column when there are more caught columns than guiBugsInRow.
							if (self_.columns.Count <= y)
								self_.columns.Add(new Column(y, new System.Collections.Generic.List<UnityEngine.GameObject>(), new System.Collections.Generic.List<UnityEngine.GameObject>()));
							bugCell = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(self_.bugCell, newCellPos, UnityEngine.Quaternion.identity);
							// Coins are indexed row first and then column, so coinRows needs at
							// least longestColumn rows.
							thisCoin = self_.coinRows[x].bugCoins[y];
							self_.columns[y].bugCells.Add(bugCell);
							self_.guiBugCells.Add(bugCell);
							bugCell.name = bugCell.name + (x.ToString() + ", " + y.ToString());
							((GUI_BugCell)bugCell.GetComponent(typeof(GUI_BugCell))).myCoords = new UnityEngine.Vector2((float)x, (float)y);
							((GUI_BugCell)bugCell.GetComponent(typeof(GUI_BugCell))).myCoin = thisCoin;
							newBug = null;
							// A bug is created only when this caught column is long enough to have
							// a species at row x; shorter columns leave an empty cell.
							if (currentColumn.Count > x)
							{
								bugTrans = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(self_.bugTransformer, bugCell.transform.position, UnityEngine.Quaternion.identity);
								newBug = BugsManager.CreateBug(bugCell.transform.position, currentColumn[x], true);
								UnityScript.Lang.UnityRuntimeServices.Update(columnsEnumerator, currentColumn);
							}

							// A null is added for empty cells, so bugs stays aligned index for
							// index with bugCells in each Column.
							self_.columns[y].bugs.Add(newBug);
							if ((bool)newBug) newBug.transform.localScale = UnityEngine.Vector3.one * (cellSize * self_.guiBugRelativeSize);
							// Moves the bottom scroll limit down to the lowest cell placed so far;
							// it is never moved up.
							if (!(self_.bugsLimitBottom.position.y <= newCellPos.y))
							{
								limitY = newCellPos.y;
								limitPos = self_.bugsLimitBottom.position;
								limitPos.y = limitY;
								self_.bugsLimitBottom.position = limitPos;
							}

							// Empty cells skip the wait and go straight to the next column.
							if (!(bool)newBug)
							{
								y++;
								continue;
							}

							newBug.name = newBug.name + (x.ToString() + ", " + y.ToString());
							self_.guiBugs.Add(newBug);
							((UnityEngine.SphereCollider)newBug.GetComponent(typeof(UnityEngine.SphereCollider))).radius = 0.6f;
							UberManager.SetLayerRecursively(newBug, (int)Layers.GuiBugs);
							// Parent chain: holder, then cell, then transformer, then bug.
							bugCell.transform.parent = self_.guiBugsHolder;
							bugTrans.transform.parent = bugCell.transform;
							newBug.transform.parent = bugTrans.transform;
							((GUI_BugCell)bugCell.GetComponent(typeof(GUI_BugCell))).myBug = newBug;
							bug = (Bug)newBug.GetComponent(typeof(Bug));
							// Stores the grid position on both the Bug and its species entry.
							bug.myPlaceInGrid = new UnityEngine.Vector2((float)x, (float)y);
							currentColumn[x].row = x;
							UnityScript.Lang.UnityRuntimeServices.Update(columnsEnumerator, currentColumn);
							currentColumn[x].column = y;
							UnityScript.Lang.UnityRuntimeServices.Update(columnsEnumerator, currentColumn);
							bug.myTransformer = bugTrans.transform;
							bug.WingsVisible(false);
							bug.ConnectActivate(false);
							bug.SetParticles(0.2f);
							bug.SetAsGuiBug();
							((GUI_BugTransformer)bugTrans.GetComponent(typeof(GUI_BugTransformer))).myBug = newBug;
							((GUI_BugTransformer)bugTrans.GetComponent(typeof(GUI_BugTransformer))).visibilator.CheckVisibility();
							thisCoinScript = (GUI_BugCoin)thisCoin.GetComponent(typeof(GUI_BugCoin));
							thisCoinScript.activated = true;
							thisCoinScript.CheckGlow();
							// Fade speed is 0.15 divided by the current delay, so later bugs fade
							// in faster; at a delay of 0.049 it is about 3.06.
							self_.StartCoroutine_Auto(bug.Fade(1, 0.15f / delayAfterEachSpawn, false));
							// Flat index with a row stride of 5, e.g. row 2 and column 3 give 13.
							UberManager.bugCoinsActives[x * 5 + y + 1 - 1] = 1;
							// -1 marks a coin and -2 a gem, each getting its active material; any
							// other index is an item, which is shown at 0.7 alpha and freed.
							if (thisCoinScript.itemTypeIndex == -1)
							{
								thisCoinScript.ChangeMtl(self_.bugCoinActiveMtl);
							}
							else if (thisCoinScript.itemTypeIndex == -2)
							{
								thisCoinScript.ChangeMtl(self_.bugGemActiveMtl);
							}
							else
							{
								thisCoinScript.SetSpriteAlpha(0.7f);
								((GUI_BugCoin)thisCoinScript.GetComponent(typeof(GUI_BugCoin))).Free(false);
							}

							thisCoinScript.activated = true;
							thisCoinScript.CheckGlow();
						}

						resuming = false;
						// Waits only while time is left and nothing has asked the loops to stop.
						// Each frame subtracts RealTime.deltaTime and then yields state 2.
						if (!(delayToBeat <= 0) && !self_.cancelBugSorting && !Statics.stopWhiles)
						{
							delayToBeat -= RealTime.deltaTime;
							return YieldDefault(2);
						}

						y++;
					}

					x++;
				}

				// Runs after every row is done or skipped; the scroll bars are refreshed once the
				// grid is complete.
				self_.ClearUnusedCells(false);
				((UIScrollView)self_.bugScrollView.GetComponent(typeof(UIScrollView))).UpdateScrollbars(true);
				Statics.GUI_Controllable++;
				Statics.canControl++;
				self_.SetActiveCoinRows();
				// Shows the item unlock tutorial when the storage tutorial was seen but the item
				// tutorial is not yet done.
				if (UberManager.stats[(int)Stat.doneItemUnlockTut] == 0 && UberManager.stats[(int)Stat.everSeenStorageTutorial] == 1)
					((GUI_Storage)self_.menuContainers[(int)Containers.Storage].GetComponent(typeof(GUI_Storage))).ShowItemUnlockTut(self_.SetItemInactiveTut());
				// Starts the grid bugs' ongoing behaviour only after the whole grid exists.
				self_.StartCoroutine_Auto(self_.GuiBugsBehaviour());
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Lays out one row of hidden species from right to left, as non-clickable indicator bugs.
	/// </summary>
	[System.Serializable]
	internal sealed class SpawnHiddenBugsGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal GUI_Control self_;

		public SpawnHiddenBugsGenerator(GUI_Control self_) => this.self_ = self_;

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator() => new SpawnHiddenBugsEnumerator(self_);

        [System.Serializable]
		internal sealed class SpawnHiddenBugsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal float delayToBeat;

			internal float delayAfterEachSpawn;

			internal float hMargin;

			internal float pgSpaceX;

			internal float cellSize;

			internal UnityEngine.Vector3 firstBugPos;

			internal int i;

			internal UnityEngine.GameObject bugCell;

			internal UnityEngine.GameObject bugTrans;

			internal UnityEngine.Vector3 newCellPos;

			internal Bug bug;

			internal UnityEngine.GameObject newBug;

			internal GUI_Control self_;

			public SpawnHiddenBugsEnumerator(GUI_Control self_) => this.self_ = self_;

            /// <summary>
            /// Uses the same resume pattern as the storage grid, with one index i in place of row
            /// and column.
            /// </summary>
            public override bool MoveNext()
			{
				if (_state == 1) return false;
				bool resuming = _state == 2;
				if (!resuming)
				{
					Statics.GUI_Controllable--;
					Statics.canControl--;
					self_.hiddenBugCells.Clear();
					// Starts at 0.08 and drops 0.01 per bug: 0.07, 0.06, and so on, so from about
					// the eighth bug on there is no wait.
					delayToBeat = 0.08f;
					delayAfterEachSpawn = delayToBeat;
					hMargin = GUI_Control.guiPlaygroundSize.x * self_.hiddenBugRowOffset;
					pgSpaceX = GUI_Control.guiPlaygroundSize.x - hMargin * 2;
					cellSize = pgSpaceX / self_.hiddenBugsInRow;
					// Starts half a cell right of the margin; the first -= cellSize puts cell 0
					// half a cell inside the right margin.
					firstBugPos = new UnityEngine.Vector3(GUI_Control.pgTopRight.x - hMargin + cellSize / 2, GUI_Control.pgTopRight.y - hMargin - cellSize / 2, 0f);
					i = 0;
					bugCell = null;
					bugTrans = null;
					newCellPos = default(UnityEngine.Vector3);
					bug = null;
					i = 0;
				}

				// Every hidden species gets a cell and a transformer, even when no bug is created.
				while (resuming || i < UberManager.hiddenSpecies.Count)
				{
					if (!resuming)
					{
						delayToBeat = delayAfterEachSpawn - 0.01f;
						delayToBeat = UnityEngine.Mathf.Clamp(delayToBeat, 0f, 10f);
						delayAfterEachSpawn = delayToBeat;
						// Each cell is one cellSize to the left of the one before it.
						firstBugPos.x -= cellSize;
						newCellPos = firstBugPos;
						bugCell = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(self_.bugCell, newCellPos, UnityEngine.Quaternion.identity);
						self_.hiddenBugCells.Add(bugCell);
						bugCell.name = bugCell.name + ("0, " + i);
						((GUI_BugCell)bugCell.GetComponent(typeof(GUI_BugCell))).myCoords = new UnityEngine.Vector2(0f, (float)i);
						newBug = null;
						bugTrans = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(self_.bugTransformer, bugCell.transform.position, UnityEngine.Quaternion.identity);
						newBug = BugsManager.CreateBug(bugCell.transform.position, UberManager.hiddenSpecies[i], true);
						if ((bool)newBug) newBug.transform.localScale = UnityEngine.Vector3.one * (cellSize * self_.hiddenBugRelativeSize);
						// Cells with no bug skip the wait.
						if (!(bool)newBug)
						{
							i++;
							continue;
						}

						// The collider is then disabled and visibility checks are turned off, so
						// these bugs only act as indicators.
						UberManager.hiddenGuiBugs.Add(newBug);
						((UnityEngine.SphereCollider)newBug.GetComponent(typeof(UnityEngine.SphereCollider))).enabled = false;
						UberManager.SetLayerRecursively(newBug, (int)Layers.GuiBugs);
						bugCell.transform.parent = self_.hiddenBugsHolder;
						bugTrans.transform.parent = bugCell.transform;
						newBug.transform.parent = bugTrans.transform;
						((GUI_BugCell)bugCell.GetComponent(typeof(GUI_BugCell))).myBug = newBug;
						bug = (Bug)newBug.GetComponent(typeof(Bug));
						bug.myTransformer = bugTrans.transform;
						bug.WingsVisible(false);
						bug.ConnectActivate(false);
						bug.SetAsGuiBug();
						bug.GuiIndicatorBug(true);
						((GUI_BugTransformer)bugTrans.GetComponent(typeof(GUI_BugTransformer))).myBug = newBug;
						((GUI_BugTransformer)bugTrans.GetComponent(typeof(GUI_BugTransformer))).visibilator.doVisibility = false;
						// Fade speed is 0.64 divided by the delay; e.g. 0.07 gives about 9.1.
						self_.StartCoroutine_Auto(bug.Fade(1, 0.64f / delayAfterEachSpawn, false));
					}

					resuming = false;
					// The same stop flags as the grid end the waits early, but all cells are still
					// created.
					if (!(delayToBeat <= 0) && !self_.cancelBugSorting && !Statics.stopWhiles)
					{
						delayToBeat -= RealTime.deltaTime;
						return YieldDefault(2);
					}

					i++;
				}

				// Control is restored once every hidden species has been handled.
				self_.ClearUnusedCells(true);
				Statics.GUI_Controllable++;
				Statics.canControl++;
				// The scripted tutorial starts only if it was never seen; an object named
				// "__Gameplay" with a TutorialManager must then exist, because Find returns null
				// when no object matches.
				if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
				{
					self_.StartCoroutine_Auto(((TutorialManager)UnityEngine.GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).BeginScriptedTutorial());
					self_.tutorialLbl.SetActive(true);
				}

				YieldDefault(1);
				return false;
			}
		}
	}
}
