/*
 * Shows the tutorial hint that matches the current view, and builds the storage screen's grids.
 * Outside the scripted tutorial each view simply switches the hint. During the scripted tutorial
 * only some views move it to its next step, depending on which tutorial bugs were found.
 * SetGuiBugs first calls SetGuiCoins to lay out one coin per storage slot, then places each caught
 * bug over the coin at the same row and column, fading them in one by one. SetHiddenGuiBugs builds
 * the row of hidden-species indicators. Both coroutines lower Statics.GUI_Controllable and
 * Statics.canControl on entry and raise them again once the grid is built. StorageBombExplode
 * collects the bugs around a bomb and queues neighbouring bombs to explode later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GUI_Control : MonoBehaviour {
	
	/// <summary>
	/// During the scripted tutorial the main view picks the next scripted step: the arm step until
	/// the armpit bug is found, then the head step plus the HeadBugJumps coroutine until the head
	/// bug is found. Once both are found, nothing happens here.
	/// </summary>
	public virtual void SwitchGuiViewToMain () {
		
		if(!Statics.scriptedTutorialActive)
			tutorialSwitch.SwitchTut(tutorialSwitch.tutMain);
			
		if(!Statics.foundArmpitTutBug	&&
		    Statics.scriptedTutorialActive)
			SwitchGuiViewToScriptedTutorial_Arm();
		
		if(Statics.foundArmpitTutBug &&
			!Statics.foundHeadTutBug	&&
		    Statics.scriptedTutorialActive){

			SwitchGuiViewToScriptedHead();
			StartCoroutine(((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).HeadBugJumps());
			}

	}
	
	public virtual void SwitchGuiViewToHead () {
		
		// In the scripted tutorial the head view only moves to the polyps step after the armpit
		// bug has been hunted and while the head bug is still unfound; in every other case it
		// leaves the hint unchanged.
		if(!Statics.scriptedTutorialActive)
			tutorialSwitch.SwitchTut(tutorialSwitch.tutHead);
		else if(Statics.scriptedTutorialActive &&
		        Statics.huntedArmpitTutBug &&
		        !Statics.foundHeadTutBug)
			SwitchGuiViewToScriptedPolyps();
	}
	
	public virtual void SwitchGuiViewToFootL () {
		
		if(!Statics.scriptedTutorialActive)
			tutorialSwitch.SwitchTut(tutorialSwitch.tutFootL);
	}
	
	public virtual void SwitchGuiViewToFootR () {
		
		if(!Statics.scriptedTutorialActive)
			tutorialSwitch.SwitchTut(tutorialSwitch.tutFootR);
	}
	
	public virtual void SwitchGuiViewToEye (int eyeIndex) {
		
		if(!Statics.scriptedTutorialActive)
			tutorialSwitch.SwitchTutEye(eyeIndex);
	}
	
	public virtual void SwitchGuiViewToNone () {
		
		tutorialSwitch.SwitchTut(null);
	}
	
	public virtual void StartBugTut (GameObject bugToFollow) {
		
		// The hint hand follows the given bug's transform, so bugToFollow must not be null.
		bugTutHand.myParent = bugToFollow.transform;
		tutorialSwitch.SwitchTut(tutorialSwitch.tutBug);
	}
	
	public virtual void StopBugTut () {
		
		// previousTut is captured before SwitchTut(null) and written back afterwards, so after
		// this call it still holds the same value, for ReturnToPreviousTut.
		GameObject saveFor = null;
		saveFor = tutorialSwitch.previousTut;
		bugTutHand.myParent = null;
		tutorialSwitch.SwitchTut(null);
		tutorialSwitch.previousTut = saveFor;
	}
	
	public virtual void ReturnToPreviousTut () {
		
		bugTutHand.myParent = null;
		tutorialSwitch.SwitchTut(tutorialSwitch.previousTut);
	}
	
	public virtual void ForcePreviousTutToDefault () {
		
		// Makes the next ReturnToPreviousTut land on the main view hint.
		tutorialSwitch.previousTut = tutorialSwitch.tutMain;
	}
	
	public static void GuiEvent (string @event) {
		// SendMessage calls every method with this name on the self object's components;
		// DontRequireReceiver makes an unknown name a silent no-op instead of a logged error.
		self.SendMessage(@event, SendMessageOptions.DontRequireReceiver);
	}
	
	public static void GuiEvent (string @event, int argument) {
		self.SendMessage(@event, argument, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void SetGuiCoins () {
		
		int rowIndex = 0;
		int columnIndex = 0;
		
		// Layout example: playground width 10 and row offset 0.1 give rowOffset 1, row width 8
		// and, with 5 per row, a quad of 1.6. x starts half a quad left of pgTopLeft.x, so the
		// first step puts cell centres at left + 0.8, 2.4 and so on. y starts at top - 0.5 quad
		// and drops one quad before each row, so row 0 sits at top - 2.4.
		float rowOffset = guiPlaygroundSize.x * guiBugRowOffset;
		
		float guiBugRowWidth = guiPlaygroundSize.x - rowOffset * 2;
		float quadSizeWorld = guiBugRowWidth / guiBugsInRow;
		
		Vector3 bugPosition = new Vector3(pgTopLeft.x - quadSizeWorld / 2, pgTopLeft.y - quadSizeWorld * 1.5f + quadSizeWorld, 0);
		
		GameObject guiBugCellLineOb = null;
		
		Vector3 bugRelativePosition = new Vector3();
		
		// Integer division drops leftover slots; for example, a storageLimit of 23 with 5 per row
		// builds 4 rows, or 20 coins.
		for(rowIndex = 0; rowIndex < Statics.storageLimit/guiBugsInRow; rowIndex++) {
			
		bugPosition.x = pgTopLeft.x - quadSizeWorld / 2;
		bugPosition.y -= quadSizeWorld;
		columnIndex = 0;
		coinRows.Add(new CoinRow(rowIndex, new List<GameObject>()));
		
		for(int slotIndex = 1; slotIndex <= guiBugsInRow; slotIndex++) {
			
			bool isItem = false;
			bool isGem = false;
			
			bugPosition.x += quadSizeWorld;
				
			bugRelativePosition = bugPosition;
			// Adds how far the holder has scrolled from its original height, so coins spawn where
			// the scrolled grid is before they are parented to it.
			bugRelativePosition.y = bugPosition.y + (guiBugsHolder.position.y - bugsHolderOriginalPos);
				
			// slotIndex is one-based, so row 2, slot 3 gives 13, which reads storageItems[12].
			int storageInd = rowIndex * 5 + slotIndex;
			
				guiBugCellLineOb = (GameObject)Instantiate(bugCoin, bugRelativePosition, Quaternion.identity);
			
				GUI_BugCoin bugCoinScript = (GUI_BugCoin)guiBugCellLineOb.GetComponent(typeof(GUI_BugCoin));
				// An x of 0 or more marks an item and -2 marks a gem; any other value leaves a
				// plain coin.
				if(UberManager.storageItems[storageInd-1].x >= 0) {
					bugCoinScript.SetItem(UberManager.storageItems[storageInd-1]);
					isItem = true;
				}
				else if(UberManager.storageItems[storageInd-1].x == -2) {
					isGem = true;
					bugCoinScript.SetGem();
					}
				
				guiBugCellLineOb.name += (rowIndex.ToString() + ", " + columnIndex);
				coinRows[rowIndex].bugCoins.Add(guiBugCellLineOb);
				guiBugCellLineOb.transform.parent = guiBugsHolder;
				guiBugCoins.Add(guiBugCellLineOb);
				
				// bugCoinsActives may be shorter than the grid; slots past its end are appended as
				// 0 (inactive) and drawn inactive.
				if(UberManager.bugCoinsActives.Count > rowIndex*5+slotIndex-1) {
					if(UberManager.bugCoinsActives[rowIndex*5+slotIndex-1] == 1) {
						if(isItem)
							bugCoinScript.SetSpriteAlpha(0.7f);
						else if(isGem)
							bugCoinScript.ChangeMtl(bugGemActiveMtl);
						else
							bugCoinScript.ChangeMtl(bugCoinActiveMtl);
						
						bugCoinScript.activated = true;
						bugCoinScript.CheckGlow();
						}
					else {
						if(isItem)
							bugCoinScript.SetSpriteAlpha(0.4f);
						else if(isGem)
							bugCoinScript.ChangeMtl(bugGemMtl);
						else
							bugCoinScript.ChangeMtl(bugCoinMtl);
							
						bugCoinScript.activated = false;
						bugCoinScript.CheckGlow();
						}
					}
				else {
					UberManager.bugCoinsActives.Add(0);
					
					if(isItem)
						bugCoinScript.SetSpriteAlpha(0.4f);
					else if(isGem)
						bugCoinScript.ChangeMtl(bugGemMtl);
					else
						bugCoinScript.ChangeMtl(bugCoinMtl);
						
					bugCoinScript.activated = false;
					bugCoinScript.CheckGlow();
					}
				
				// bugsLimitBottom is only ever moved down, to the lowest cell created, so the
				// scroll bounds cover the whole grid.
				if(bugsLimitBottom.position.y > bugRelativePosition.y) {
					float newY = bugRelativePosition.y;
					Vector3 newPos = bugsLimitBottom.position;
					newPos.y = newY;
					bugsLimitBottom.position = newPos;
					}
					
				bugCoinScript.myPlaceInGrid = new Vector2(rowIndex, columnIndex);
				bugCoinScript.visibilator.CheckVisibility();
				
				columnIndex++;
			}
		}
		
		bugScrollView.GetComponent<UIScrollView>().UpdateScrollbars(true);
			
		// These alphas (0.25 inactive, 0.6 active) are set on the shared materials, so they apply
		// to every coin that uses them.
		float inActiveAlpha = 0.25f;
		bugCoinMtl.color = new Color(bugCoinMtl.color.r, bugCoinMtl.color.g, bugCoinMtl.color.b, inActiveAlpha);
		
		float inGoldActiveAlpha = 0.25f;
		bugGemMtl.color = new Color(bugGemMtl.color.r, bugGemMtl.color.g, bugGemMtl.color.b, inGoldActiveAlpha);
		
		float activeAlpha = 0.6f;
		bugCoinActiveMtl.color = new Color(bugCoinActiveMtl.color.r, bugCoinActiveMtl.color.g, bugCoinActiveMtl.color.b, activeAlpha);
		
		float activeGoldAlpha = 0.6f;
		bugGemActiveMtl.color = new Color(bugGemActiveMtl.color.r, bugGemActiveMtl.color.g, bugGemActiveMtl.color.b, activeGoldAlpha);
		}
	
	public virtual IEnumerator SetGuiBugs () {
		
		Statics.GUI_Controllable--;
		Statics.canControl--;

		// The coin grid must exist first, because each bug cell below is paired with
		// coinRows[rowIndex].bugCoins[columnIndex].
		SetGuiCoins();
		
		// The delay between bugs starts at 0.05 s and drops by 0.001 for every cell, empty or not,
		// clamped at 0. After about 50 cells it reaches 0 and the wait loop is skipped. The fade
		// argument 0.15/timer grows as the delay shrinks: 0.15/0.049 ≈ 3.1, 0.15/0.01 = 15.
		float timer = 0.05f;
		
		float timerWas = 0.05f;
		
		cancelBugSorting = false;
		
	    UberManager.IndexCaughtSpecies();
		
		int largestRow = UberManager.FindLargestColumnSize();
		
		UberManager.bugsLookAt = guiBugsLookAt;
		columns.Clear();
		
		int rowIndex = 0;
		int columnIndex = 0;
		
		float rowOffset = guiPlaygroundSize.x * guiBugRowOffset;
		
		float guiBugRowWidth = guiPlaygroundSize.x - rowOffset * 2;
		float quadSizeWorld = guiBugRowWidth / guiBugsInRow;
		
		Vector3 bugPosition = new Vector3(pgTopLeft.x - quadSizeWorld / 2, pgTopLeft.y - quadSizeWorld * 1.5f + quadSizeWorld, 0);
		
		GameObject thisBugCell = null;
		GameObject thisBugCoin = null;
		GameObject thisBugTransformer = null;
		
		Vector3 bugRelativePosition = new Vector3();
		Bug guiBugClass = null;
		
		// Ensures a Column entry exists for each of the guiBugsInRow columns before rows are
		// filled.
		for(columnIndex = 0; columnIndex < guiBugsInRow; columnIndex++)
			if(columns.Count <= columnIndex)
				columns.Add(new Column(columnIndex, new List<GameObject>(), new List<GameObject>()));
		
		for(rowIndex = 0; rowIndex < largestRow; rowIndex++) {
			
			// Cancellation is checked once per row; when set, the remaining rows are skipped, but
			// cleanup, scrollbars, the control counters and the later steps still run.
			if(!cancelBugSorting)
			{
			
				bugPosition.x = pgTopLeft.x - quadSizeWorld / 2;
				bugPosition.y -= quadSizeWorld;
				columnIndex = 0;
				
				// Each caught column is one grid column. A cell is made on every row for every
				// column, but a bug only where that column has a species at this row. coinRows
				// must therefore cover largestRow rows, and each row must have a coin for every
				// caught column.
				foreach(List<BugSpecies> caughtColumn in UberManager.caughtColumns) {
					
					timer = timerWas - 0.001f;
					timer = Mathf.Clamp(timer, 0, 10);
					timerWas = timer;
				
					bugPosition.x += quadSizeWorld;
				
					bugRelativePosition = bugPosition;
					bugRelativePosition.y = bugPosition.y + (guiBugsHolder.position.y - bugsHolderOriginalPos);
				
					if(columns.Count <= columnIndex)
						columns.Add(new Column(columnIndex, new List<GameObject>(), new List<GameObject>()));
				
					thisBugCell = (GameObject)Instantiate(bugCell, bugRelativePosition, Quaternion.identity);
					
					thisBugCoin = coinRows[rowIndex].bugCoins[columnIndex];
					
					columns[columnIndex].bugCells.Add(thisBugCell);
					guiBugCells.Add(thisBugCell);
					
					thisBugCell.name += (rowIndex.ToString() + ", " + columnIndex);
					((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoords = new Vector2(rowIndex, columnIndex);
					((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoin = thisBugCoin;
					
					GameObject newGuiBug = null;
				
					if(caughtColumn.Count > rowIndex) {
						thisBugTransformer = (GameObject)Instantiate(bugTransformer, thisBugCell.transform.position, Quaternion.identity);
						
						newGuiBug = BugsManager.CreateBug(thisBugCell.transform.position, caughtColumn[rowIndex], true);
						}
					
					
					// Empty cells add null, so bugs stays aligned with bugCells by row.
					columns[columnIndex].bugs.Add(newGuiBug);
					
					if(newGuiBug)
						newGuiBug.transform.localScale = Vector3.one * (quadSizeWorld * guiBugRelativeSize);
					
					
					if(bugsLimitBottom.position.y > bugRelativePosition.y) {
						float newY = bugRelativePosition.y;
						Vector3 newPos = bugsLimitBottom.position;
						newPos.y = newY;
						bugsLimitBottom.position = newPos;
						}
						
					if(newGuiBug) {
						newGuiBug.name += (rowIndex.ToString() + ", " + columnIndex);
						guiBugs.Add(newGuiBug);
						
						((SphereCollider)newGuiBug.GetComponent(typeof(SphereCollider))).radius = 0.6f;
						UberManager.SetLayerRecursively(newGuiBug, (int)Layers.GuiBugs);
						
						thisBugCell.transform.parent = guiBugsHolder;
						
						// Builds the hierarchy holder > cell > transformer > bug;
						// CloneHiddenGuiBug relies on the grandparent of a bug being its cell.
						thisBugTransformer.transform.parent = thisBugCell.transform;
						newGuiBug.transform.parent = thisBugTransformer.transform;
						
						((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myBug = newGuiBug;
						
						guiBugClass = (Bug)newGuiBug.GetComponent(typeof(Bug));
						
						guiBugClass.myPlaceInGrid = new Vector2(rowIndex, columnIndex);
						// Writes the grid position back into the species record as well as onto
						// the Bug.
						caughtColumn[rowIndex].row = rowIndex;
						caughtColumn[rowIndex].column = columnIndex;
						
						guiBugClass.myTransformer = thisBugTransformer.transform;
						
						guiBugClass.WingsVisible(false);
						guiBugClass.ConnectActivate(false);
						
						guiBugClass.SetParticles(0.2f);
						
						guiBugClass.SetAsGuiBug();
						
						((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).myBug = newGuiBug;
						
						((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).visibilator.CheckVisibility();

						GUI_BugCoin thisCoinScript = (GUI_BugCoin)thisBugCoin.GetComponent(typeof(GUI_BugCoin));
						thisCoinScript.activated = true;
						thisCoinScript.CheckGlow();
						
						StartCoroutine(guiBugClass.Fade(1, 0.15f/timer, false));
						
						// Same slot index as in SetGuiCoins; row 2, column 3 marks entry 13 as
						// active.
						UberManager.bugCoinsActives[rowIndex*5+columnIndex+1-1] = 1;
						
						// itemTypeIndex -1 is a plain coin and -2 a gem; anything else is an item,
						// which is also freed.
						if(thisCoinScript.itemTypeIndex == -1)
							thisCoinScript.ChangeMtl(bugCoinActiveMtl);
						else if(thisCoinScript.itemTypeIndex == -2)
							thisCoinScript.ChangeMtl(bugGemActiveMtl);
						else {
							thisCoinScript.SetSpriteAlpha(0.7f);
							((GUI_BugCoin)thisCoinScript.GetComponent(typeof(GUI_BugCoin))).Free(false);
							}

						thisCoinScript.activated = true;
						thisCoinScript.CheckGlow();

						// Waits in real time after each placed bug so they appear one at a time;
						// cancelBugSorting or Statics.stopWhiles ends the wait early.
						while(timer > 0 && !cancelBugSorting && !Statics.stopWhiles) {
									
							timer -= RealTime.deltaTime;
							yield return null;
							}
						}
				
					columnIndex++;
					}
				}
			}
		
		ClearUnusedCells(false);
		bugScrollView.GetComponent<UIScrollView>().UpdateScrollbars(true);
		
		Statics.GUI_Controllable++;
		Statics.canControl++;
		
		
		SetActiveCoinRows();
		
		// SetItemInactiveTut supplies the position of the first locked item coin for the unlock
		// hint.
		if(UberManager.stats[(int)Stat.doneItemUnlockTut] == 0 &&
			UberManager.stats[(int)Stat.everSeenStorageTutorial] == 1)		//itemy unlock tut								
						((GUI_Storage)menuContainers[(int)Containers.Storage].GetComponent(typeof(GUI_Storage))).ShowItemUnlockTut(SetItemInactiveTut());
			
		StartCoroutine(GuiBugsBehaviour());
		
		}

	/// <summary>
	/// Scans coins row by row and appends each activated one both to activeCoinRows and to the flat
	/// guiBugActiveCoins list; a row entry is created only when a coin in it is active.
	/// </summary>
	public virtual void SetActiveCoinRows () {
		
			for(int rowIndex = 0; rowIndex < coinRows.Count; rowIndex++) {
				CoinRow coinRow = coinRows[rowIndex];
				
				for(int j = 0; j < guiBugsInRow; j++) {
				
					if(((GUI_BugCoin)coinRow.bugCoins[j].GetComponent(typeof(GUI_BugCoin))).activated) {
						
						if(activeCoinRows.Count <= rowIndex)
							activeCoinRows.Add(new CoinRow(rowIndex, new List<GameObject>()));
						
						
						activeCoinRows[rowIndex].bugCoins.Add(coinRow.bugCoins[j]);
						guiBugActiveCoins.Add(coinRow.bugCoins[j]);
						}
					}
				}
		}

	/// <summary>
	/// Returns the world position of the first coin, in row-major order, that is not activated but
	/// holds an item, or (1000, 1000, 0) when there is none.
	/// </summary>
	public virtual Vector3 SetItemInactiveTut () {
		
		Vector3 nonePos = new Vector3(1000, 1000);
		
		for(int i = 0; i < coinRows.Count; i++) {
			CoinRow coinRow = coinRows[i];
			
			for(int j = 0; j < guiBugsInRow; j++) {
				
				GUI_BugCoin checkCoin = (GUI_BugCoin)coinRow.bugCoins[j].GetComponent(typeof(GUI_BugCoin));
				
				if(!checkCoin.activated && checkCoin.itemTypeIndex >= 0) {
								
					return coinRow.bugCoins[j].transform.position;			
					}
				
				}
			
			}

		return nonePos;
		}
	
	public virtual IEnumerator SetHiddenGuiBugs () {
		
		Statics.GUI_Controllable--;
		Statics.canControl--;
		
		hiddenBugCells.Clear();
		
		// The delay starts at 0.08 s and drops 0.01 per bug, so the waits are 0.07, 0.06 and so
		// on, and 0 from the eighth bug. The fade argument is 0.64/timer, e.g. 0.64/0.07 ≈ 9.1.
		float timer = 0.08f;
		float timerWas = timer;
		
		float hdRowOffset = guiPlaygroundSize.x * hiddenBugRowOffset;
		
		float hiddenBugRowWidth = guiPlaygroundSize.x - hdRowOffset * 2;
		float quadSizeWorld = hiddenBugRowWidth / hiddenBugsInRow;
		
		// Cells run right to left: x starts half a quad right of the offset edge, and each step
		// first subtracts a quad, so the first centre is at right - offset - quad/2.
		Vector3 bugPosition = new Vector3(pgTopRight.x - hdRowOffset + quadSizeWorld / 2, pgTopRight.y - hdRowOffset - quadSizeWorld / 2, 0);
		
		int bugIndex = 0;
		
		GameObject bugScoreCell = null;
		GameObject thisBugTransformer = null;
		
		Vector3 bugRelativePosition = new Vector3();
		Bug hiddenBugClass = null;
		
	    for(bugIndex = 0; bugIndex < UberManager.hiddenSpecies.Count; bugIndex++) {
			
			timer = timerWas - 0.01f;
			timer = Mathf.Clamp(timer, 0, 10);
			timerWas = timer;
		
			bugPosition.x -= quadSizeWorld;
			
			bugRelativePosition = bugPosition;
		
			bugScoreCell = (GameObject)Instantiate(bugCell, bugRelativePosition, Quaternion.identity);
		
			hiddenBugCells.Add(bugScoreCell);
		
			bugScoreCell.name += ("0, " + bugIndex);
			((GUI_BugCell)bugScoreCell.GetComponent(typeof(GUI_BugCell))).myCoords = new Vector2(0, bugIndex);
			
			GameObject hiddenBug = null;
		
			thisBugTransformer = (GameObject)Instantiate(bugTransformer, bugScoreCell.transform.position, Quaternion.identity);
			
			hiddenBug = BugsManager.CreateBug(bugScoreCell.transform.position, UberManager.hiddenSpecies[bugIndex], true);
		
			if(hiddenBug)
				hiddenBug.transform.localScale = Vector3.one * (quadSizeWorld * hiddenBugRelativeSize);
			
			if(hiddenBug) {
				// Indicator bugs are registered in hiddenGuiBugs, get their sphere collider
				// disabled so physics hits miss them, and have their visibility checks turned off.
				UberManager.hiddenGuiBugs.Add(hiddenBug);
				
				((SphereCollider)hiddenBug.GetComponent(typeof(SphereCollider))).enabled = false;
				
				UberManager.SetLayerRecursively(hiddenBug, (int)Layers.GuiBugs);

				bugScoreCell.transform.parent = hiddenBugsHolder;
				
				thisBugTransformer.transform.parent = bugScoreCell.transform;
				hiddenBug.transform.parent = thisBugTransformer.transform;
				
				((GUI_BugCell)bugScoreCell.GetComponent(typeof(GUI_BugCell))).myBug = hiddenBug;
				
				hiddenBugClass = (Bug)hiddenBug.GetComponent(typeof(Bug));
				
				hiddenBugClass.myTransformer = thisBugTransformer.transform;
				
				hiddenBugClass.WingsVisible(false);
				hiddenBugClass.ConnectActivate(false);
				
				hiddenBugClass.SetAsGuiBug();
				
				hiddenBugClass.GuiIndicatorBug(true);
				
				((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).myBug = hiddenBug;
				
				((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).visibilator.doVisibility = false;
				
				StartCoroutine(hiddenBugClass.Fade(1, 0.64f/timer, false));
				
				while(timer > 0 && !cancelBugSorting && !Statics.stopWhiles) {
							
					timer -= RealTime.deltaTime;
					yield return null;
					}
				}
		
			}

		ClearUnusedCells(true);
		
		Statics.GUI_Controllable++;
		Statics.canControl++;		

		// The scripted tutorial starts here only if it has never been seen.
		if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) {
			
			StartCoroutine(((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).BeginScriptedTutorial());
			
			tutorialLbl.SetActive(true);
			}
		
		}
	
	/// <summary>
	/// bugToClone is a bug; its grandparent is its cell, so the whole cell with its transformer and
	/// bug is copied under hiddenBugsHolder. The local scale and position are copied so the clone
	/// lies over the original.
	/// </summary>
	public virtual GameObject CloneHiddenGuiBug (GameObject bugToClone) {
		
		GameObject bugPart = bugToClone.transform.parent.parent.gameObject;
		
		GameObject newOne = NGUITools.AddChild(hiddenBugsHolder.gameObject, bugPart);
		
		newOne.transform.localScale = bugPart.transform.localScale;
		newOne.transform.localPosition = bugPart.transform.localPosition;
		
		return newOne;
		}
	
	public virtual void DeleteHiddenGuiBugs () {
		
		// Destroying each cell also removes its transformer and bug children; both lists are
		// cleared afterwards.
		int clThisRun = hiddenBugCells.Count;
		
		for(int i = 0; i < clThisRun; i++) {
		
			GameObject thisBug = hiddenBugCells[i];
		
			if(thisBug)
				Destroy(thisBug);
			}
		
		UberManager.hiddenGuiBugs.Clear();
		hiddenBugCells.Clear();
		}
	
	public virtual void SimulateClearStorage () {
	
		List<Vector2> guiBugsCoords = new List<Vector2>();
					
		// Collects every GUI bug at once by passing all their grid coordinates to CollectBugs.
		if(guiBugs.Count > 0) {
			foreach(GameObject guiBug in guiBugs)
				guiBugsCoords.Add(((Bug)guiBug.GetComponent(typeof(Bug))).myPlaceInGrid);
		
			CollectBugs(guiBugsCoords);
			}
		
		}
	
	public virtual void StorageBombExplode (GameObject bugBomb, int radius) {	// radius = 0 - nejbizsi okoli, radius = 1 - jedno policko od nej
		
		if(scheduledBombs.Contains(bugBomb))			//tohle se muze stat pokud je bomba v okoli dalsi bomby - bomby se delaj scheduled a vybuchnou postupne
			scheduledBombs.Remove(bugBomb);
			
			List<Vector2> guiBugsCoords = new List<Vector2>();
		
			// Uncollected bombs other than this one are queued once each and left in place. Every
			// other uncollected neighbour, including this bomb if GetNeighbours returns it, is
			// collected in a single CollectBugs call.
			List<GameObject> bugsAround = GetNeighbours(((Bug)bugBomb.GetComponent(typeof(Bug))).myPlaceInGrid, radius);
			
			foreach(GameObject ob in bugsAround) {
			
			Bug isBug = (Bug)ob.GetComponent(typeof(Bug));
				
				if(!isBug.collected) {
						
				if(ob.tag == "Bomb" || ob.tag == "BigBomb" || ob.tag == "LineBomb") {
					if(ob != bugBomb) {
						
						if(!scheduledBombs.Contains(ob)) {
							scheduledBombs.Add(ob);

							((Bug)ob.GetComponent(typeof(Bug))).Scheduled();
							}
					
						continue;
						}
					}
					
				guiBugsCoords.Add(isBug.myPlaceInGrid);
				}
				
			}
				
			if(guiBugsCoords.Count > 0)
				CollectBugs(guiBugsCoords);
		
		
		// While queued bombs remain, StorageBombsExplode is started to set them off.
		if(scheduledBombs.Count > 0)
			StartCoroutine(StorageBombsExplode());
		
		}

	}
