/*
 * Runs the storage grid of caught bugs and the coin and gem balances. The grid is the columns
 * list: each Column holds bugs and bugCells indexed by row, and a grid coordinate is a Vector2
 * whose x is the row and y the column. The bomb methods gather coordinates and hand them to
 * CollectBugs, which fades those bugs out through CollectBug. Once no bombs are queued,
 * CollectBugs starts MoveBugs, which shifts bugs down with MoveBug, waits for Statics.movingBugs
 * to reach zero and checks whether any move remains. CollectBugs takes one
 * Statics.GUI_Controllable and canControl lock per batch, and only MoveBugs returns it, so the two
 * must stay paired.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GUI_Control : MonoBehaviour
{
	/// <summary>
	/// Each run is one wave of a chain reaction, half a second after the last. Bomb and BigBomb
	/// collect every bug within bombRadius; LineBomb collects its whole row. Uncollected bombs they
	/// reach are queued for the next wave instead of collected. The coroutine restarts itself until
	/// a wave queues nothing.
	/// </summary>
	public virtual System.Collections.IEnumerator StorageBombsExplode()
	{
		yield return new WaitForSeconds(0.5f);
		List<Vector2> collectedBugsCoords = new List<Vector2>();
		List<GameObject> theseScheduledBombs = new List<GameObject>();
		GameObject scheduledBomb = null;
		foreach (GameObject scheduledBomb_loopVariable in scheduledBombs)
		{
			scheduledBomb = scheduledBomb_loopVariable;
			theseScheduledBombs.Add(scheduledBomb);
		}
		// The queue is snapshotted and emptied first, so bombs queued during this pass form the
		// next wave rather than joining this one.
		scheduledBombs.Clear();
		foreach (GameObject scheduledBomb_loopVariable in theseScheduledBombs)
		{
			scheduledBomb = scheduledBomb_loopVariable;
			if (scheduledBomb && ((scheduledBomb.tag == "Bomb") || (scheduledBomb.tag == "BigBomb")))
			{
				Bug scheduledBombScpt = (Bug)scheduledBomb.GetComponent(typeof(Bug));
				collectedBugsCoords.Add(scheduledBombScpt.myPlaceInGrid);
				int radius = scheduledBombScpt.bombRadius;
				List<GameObject> neighbours = GetNeighbours(scheduledBombScpt.myPlaceInGrid, radius);
				foreach (GameObject neighbour in neighbours)
				{
					// Skips bugs already queued for the next wave and bugs already collected.
					if (!scheduledBombs.Contains(neighbour) && !((Bug)neighbour.GetComponent(typeof(Bug))).collected)
					{
						if (((neighbour.tag == "Bomb") || (neighbour.tag == "BigBomb") || (neighbour.tag == "LineBomb")) && (neighbour != scheduledBomb))
						{
							// A bomb exploding in this same wave is not queued again, so two bombs
							// in each other's range cannot keep rescheduling each other.
							if (!theseScheduledBombs.Contains(neighbour))
							{
								scheduledBombs.Add(neighbour);
								((Bug)neighbour.GetComponent(typeof(Bug))).Scheduled();
							}
						}
						else
						{
							collectedBugsCoords.Add(((Bug)neighbour.GetComponent(typeof(Bug))).myPlaceInGrid);
						}
					}
				}
			}
			else if ((scheduledBomb && (scheduledBomb.tag == "LineBomb")))
			{
				// x is the row index, so the sweep takes that row index in every column.
				float atRow = ((Bug)scheduledBomb.GetComponent(typeof(Bug))).myPlaceInGrid.x;
				for (int columnNo = 0; columnNo < columns.Count; columnNo += 1)
				{
					// Columns can differ in length; a column with no bug at this row is skipped.
					if (!(columns[columnNo].bugs.Count <= atRow))
					{
						GameObject bugInRow = columns[columnNo].bugs[((int)atRow)];
						if ((bugInRow && !((Bug)bugInRow.GetComponent(typeof(Bug))).collected) && !scheduledBombs.Contains(bugInRow))
						{
							if (((bugInRow.tag == "Bomb") || (bugInRow.tag == "BigBomb") || (bugInRow.tag == "LineBomb")) && (bugInRow != scheduledBomb))
							{
								if (!theseScheduledBombs.Contains(bugInRow))
								{
									scheduledBombs.Add(bugInRow);
									((Bug)bugInRow.GetComponent(typeof(Bug))).Scheduled();
								}
							}
							else
							{
								// The coordinate is built as (row, column) to match the
								// myPlaceInGrid layout. The line bomb's own cell also lands here,
								// because it fails the not-self test above.
								collectedBugsCoords.Add(new Vector2(atRow, columnNo));
							}
						}
					}
				}
			}
		}
		if (collectedBugsCoords.Count > 0)
		{
			CollectBugs(collectedBugsCoords);
		}
		// Starting another coroutine, rather than looping, lets the half-second delay run again
		// before the next wave.
		if (scheduledBombs.Count > 0)
		{
			StartCoroutine_Auto(StorageBombsExplode());
		}
	}
	
	/// <summary>
	/// Returns the non-null, active bugs in the square of side 2 * generation + 1 around
	/// originCoords, clipped to the grid, the origin included. Example: origin row 2, column 1 and
	/// generation 1 scans columns 0 to 2 and rows 1 to 3, up to nine bugs.
	/// </summary>
	public virtual System.Collections.Generic.List<UnityEngine.GameObject> GetNeighbours( Vector2 originCoords, int generation )
	{
		List<GameObject> bugsWithinGeneration = new List<GameObject>();
		// originCoords.y is the column, so the outer loop walks columns and the inner loop walks
		// rows.
		for (int ver = ((int)(originCoords.y - generation)); ver <= (originCoords.y + generation); ver += 1)
		{
			if ((ver >= 0) && (ver <= (columns.Count - 1)))
			{
				for (int hor = ((int)(originCoords.x - generation)); hor <= (originCoords.x + generation); hor += 1)
				{
					if ((hor >= 0) && (hor <= (columns[ver].bugs.Count - 1)))
					{
						GameObject queriedBug = columns[ver].bugs[hor];
						if (queriedBug && queriedBug.activeSelf)
						{
							bugsWithinGeneration.Add(queriedBug);
						}
					}
				}
			}
		}
		return bugsWithinGeneration;
	}
	
	/// <summary>
	/// Starts a line bomb directly, outside the wave coroutine. It is taken off the queue so a
	/// later wave won't explode it again. Only Bomb and BigBomb in the row are queued; every other
	/// uncollected bug in the row is collected, including this line bomb and any other line bomb.
	/// </summary>
	public virtual void StorageLineBombExplode( UnityEngine.GameObject lineBomb )
	{
		if (scheduledBombs.Contains(lineBomb))
		{
			scheduledBombs.Remove(lineBomb);
		}
		float atRow = ((Bug)lineBomb.GetComponent(typeof(Bug))).myPlaceInGrid.x;
		List<Vector2> collectedBugsCoords = new List<Vector2>();
		for (int columnNo = 0; columnNo < columns.Count; columnNo += 1)
		{
			if (!(columns[columnNo].bugs.Count <= atRow))
			{
				GameObject bugInRow = columns[columnNo].bugs[((int)atRow)];
				if ((bugInRow && !((Bug)bugInRow.GetComponent(typeof(Bug))).collected))
				{
					if (((bugInRow.tag == "Bomb") || (bugInRow.tag == "BigBomb")))
					{
						// Scheduled() is called even when the bomb was already queued; only the
						// queue insert is guarded.
						if (!scheduledBombs.Contains(bugInRow))
						{
							scheduledBombs.Add(bugInRow);
						}
						((Bug)bugInRow.GetComponent(typeof(Bug))).Scheduled();
					}
					else
					{
						collectedBugsCoords.Add(new Vector2(atRow, columnNo));
					}
				}
			}
		}
		if (collectedBugsCoords.Count > 0)
		{
			CollectBugs(collectedBugsCoords);
		}
		// Bombs queued here start a wave coroutine, whose first explosion comes after its
		// half-second wait.
		if (scheduledBombs.Count > 0)
		{
			StartCoroutine_Auto(StorageBombsExplode());
		}
	}
	
	/// <summary>
	/// Collects its own cell plus every visible bug whose species type equals colorBombColor or the
	/// bomb's own species type. Bombs it hits are not queued, so it never starts a chain.
	/// </summary>
	public virtual void ColorBombExplode( UnityEngine.GameObject colorBomb )
	{
		List<Vector2> collectedBugsCoords = new List<Vector2>();
		Bug colorBombScpt = (Bug)colorBomb.GetComponent(typeof(Bug));
		collectedBugsCoords.Add(colorBombScpt.myPlaceInGrid);
		int color = colorBombScpt.colorBombColor;
		GameObject visibleBug = null;
		Bug visibleBugScpt = null;
		foreach (GameObject visibleBug_loopVariable in UberManager.visibleGuiBugs)
		{
			visibleBug = visibleBug_loopVariable;
			if (visibleBug)
			{
				visibleBugScpt = (Bug)visibleBug.GetComponent(typeof(Bug));
				if (((visibleBugScpt.mySpeciesDef.specieType == color) || (visibleBugScpt.mySpeciesDef.specieType == colorBombScpt.mySpeciesDef.specieType)))
				{
					collectedBugsCoords.Add(visibleBugScpt.myPlaceInGrid);
				}
			}
		}
		if (collectedBugsCoords.Count > 0)
		{
			CollectBugs(collectedBugsCoords);
		}
	}
	
	/// <summary>
	/// The first call of a batch takes the control lock and resets the count. Later calls while
	/// queued bombs remain add to the same count, so a whole chain is reported once. A coordinate
	/// whose cell is already empty is skipped, so duplicate coordinates count once.
	/// </summary>
	public virtual void CollectBugs( System.Collections.Generic.List<UnityEngine.Vector2> bugsCoords )
	{
		if (!collectingBugs)
		{
			Statics.GUI_Controllable -= 1;
			Statics.canControl -= 1;
			collectingBugs = true;
			numberOfBugsCollected = 0;
		}
		float pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		SoundManager.PlaySFX(SoundManager.Load("BugSqeak"), 0.8f, pitch);
		foreach (Vector2 targetCoord in bugsCoords)
		{
			// targetCoord.y picks the column and x the row.
			GameObject collectedBug = ((GUI_BugCell)columns[((int)targetCoord.y)].bugCells[((int)targetCoord.x)].GetComponent(typeof(GUI_BugCell))).myBug;
			GameObject cellContainingCollectedBug = columns[((int)targetCoord.y)].bugCells[((int)targetCoord.x)];
			if (collectedBug)
			{
				columns[((int)targetCoord.y)].bugs[((int)targetCoord.x)] = null;
				((GUI_BugCell)cellContainingCollectedBug.GetComponent(typeof(GUI_BugCell))).myBug = null;
				numberOfBugsCollected += 1;
				StartCoroutine_Auto(CollectBug(collectedBug));
				// Only column indices 0 to 4 have a per-column caught list to update.
				if (targetCoord.y == 0)
				{
					UberManager.caughtColumn_1.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
				}
				else if (targetCoord.y == 1)
				{
					UberManager.caughtColumn_2.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
				}
				else if (targetCoord.y == 2)
				{
					UberManager.caughtColumn_3.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
				}
				else if (targetCoord.y == 3)
				{
					UberManager.caughtColumn_4.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
				}
				else if (targetCoord.y == 4)
				{
					UberManager.caughtColumn_5.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
				}
				((Bug)collectedBug.GetComponent(typeof(Bug))).collected = true;
				// The saved species entry is marked collected as well as the live Bug.
				UberManager.caughtSpecies[((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].collected = true;
			}
		}
		// The batch closes only when the chain has ended. It reports the total, adds it to the
		// lifetime count and starts MoveBugs, which also returns the lock taken above.
		if (scheduledBombs.Count == 0)
		{
			collectingBugs = false;
			// The pop-up shows 10 coins per bug collected in the whole run, times the number of
			// bugs: 7 bugs show 70 and 7X, and give 490 coins.
			StartCoroutine_Auto(coinGainEffect.DisplayCoinGain(numberOfBugsCollected, (numberOfBugsCollected * 10)));
			// UberManager keeps the running total across batches; numberOfBugsCollected restarts
			// at zero with the next batch.
			UberManager.numberOfBugsCollected += numberOfBugsCollected;
			StartCoroutine_Auto(MoveBugs());
		}
		// Any collection dismisses the storage tutorial and records it as seen.
		if (Statics.bugTutActive)
		{
			storageBugTut.SetActive(false);
			Statics.bugTutActive = false;
			UberManager.stats[((int)Stat.everSeenStorageTutorial)] = 1f;
		}
	}
	
	/// <summary>
	/// Holds a movingBugs count for the whole fade, so MoveBugs waits for the fade to finish before
	/// settling the grid.
	/// </summary>
	public virtual System.Collections.IEnumerator CollectBug( UnityEngine.GameObject collectedBug )
	{
		Statics.movingBugs += 1;
		Bug collectedBugScpt = (Bug)collectedBug.GetComponent(typeof(Bug));
		collectedBugScpt.bugsConnection.SetActive(false);
		// The transformer is detached here, so destroying the bug later does not take it along;
		// that is why it is destroyed separately.
		collectedBugScpt.myTransformer.transform.parent = null;
		// The bug leaves guiBugs at once, so MoveBugs' empty-storage test already excludes it
		// while it fades.
		guiBugs.Remove(collectedBug);
		collectedBugScpt.DoEffects();
		yield return StartCoroutine_Auto(collectedBugScpt.Fade(-1, 4f, true));
		if (UberManager.visibleGuiBugs.Contains(collectedBug))
		{
			UberManager.visibleGuiBugs.Remove(collectedBug);
		}
		Destroy(((Bug)collectedBug.GetComponent(typeof(Bug))).myTransformer.gameObject);
		Destroy(collectedBug);
		Statics.movingBugs -= 1;
	}
	
	/// <summary>
	/// In each column it walks cells from index 0 upward and counts the empty cells seen so far.
	/// Each bug above a gap moves down by that count and is written into bugs at its new index.
	/// Example: cells A, empty, B, empty, C move B down one to index 1 and C down two to index 2.
	/// </summary>
	public virtual System.Collections.IEnumerator MoveBugs()
	{
		foreach (Column sortColumn in columns)
		{
			int moveByPlaces = 0;
			for (int colSortIdx = 0; colSortIdx < sortColumn.bugCells.Count; colSortIdx += 1)
			{
				if (moveByPlaces > 0)
				{
					if (((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug)
					{
						StartCoroutine_Auto(MoveBug(((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug, sortColumn.bugCells[colSortIdx], sortColumn.bugCells[(colSortIdx - moveByPlaces)]));
						sortColumn.bugs[(colSortIdx - moveByPlaces)] = ((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug;
					}
				}
				// This test runs after MoveBug was started for this cell, but MoveBug clears the
				// source cell only after its first yield. A cell being moved away from therefore
				// still counts as filled, which keeps the offset right.
				if (!((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug)
				{
					moveByPlaces += 1;
				}
			}
		}
		// Waits for every fade and move to finish, or for Statics.stopWhiles.
		while (!((Statics.movingBugs == 0) || Statics.stopWhiles))
		{
			yield return null;
		}
		// One more frame before ClearUnusedCells(false), so the last MoveBug bookkeeping has
		// finished.
		yield return null;
		ClearUnusedCells(false);
		// With bugs left but no move possible, the no-combo message appears; an empty storage runs
		// StorageCleared instead.
		if (guiBugs.Count > 0)
		{
			bool combinationPossible = CheckCombinations();
			if (!combinationPossible)
			{
				ShowNoCombo();
			}
		}
		else if (guiBugs.Count == 0)
		{
			StartCoroutine_Auto(StorageCleared());
		}
		// Returns the batch lock taken in CollectBugs.
		Statics.GUI_Controllable += 1;
		Statics.canControl += 1;
	}
	
	/// <summary>
	/// Takes its own control lock and movingBugs count, both released at the end. Only the y
	/// position is animated, eased by Statics.smoothCurve. The bug is then parented to the target
	/// cell, and its grid place and saved row and column come from that cell's myCoords.
	/// </summary>
	public virtual System.Collections.IEnumerator MoveBug( UnityEngine.GameObject bugMoved, UnityEngine.GameObject moveFromCell, UnityEngine.GameObject moveToCell )
	{
		Statics.movingBugs += 1;
		Statics.GUI_Controllable -= 1;
		Statics.canControl -= 1;
		// The source cell is cleared only after this yield; MoveBugs depends on that order.
		yield return null;
		((GUI_BugCell)moveFromCell.GetComponent(typeof(GUI_BugCell))).myBug = null;
		Transform movedTransformer = ((Bug)bugMoved.GetComponent(typeof(Bug))).myTransformer;
		float initialPos = movedTransformer.position.y;
		float lerp = 0;
		while (!((lerp > 1) || Statics.stopWhiles))
		{
			// Adding three times the frame time makes the lerp pass 1 after about a third of a
			// second.
			lerp += (RealTime.deltaTime * 3f);
			Vector3 movedPosition = movedTransformer.position;
			movedPosition.y = Mathf.Lerp(initialPos, moveToCell.transform.position.y, Statics.smoothCurve.Evaluate(lerp));
			movedTransformer.position = movedPosition;
			yield return null;
		}
		movedTransformer.parent = moveToCell.transform;
		Vector2 newCoords = ((GUI_BugCell)moveToCell.GetComponent(typeof(GUI_BugCell))).myCoords;
		((Bug)bugMoved.GetComponent(typeof(Bug))).myPlaceInGrid = newCoords;
		UberManager.caughtSpecies[((Bug)bugMoved.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].row = ((int)newCoords.x);
		UberManager.caughtSpecies[((Bug)bugMoved.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].column = ((int)newCoords.y);
		((GUI_BugCell)moveToCell.GetComponent(typeof(GUI_BugCell))).myBug = bugMoved;
		Statics.GUI_Controllable += 1;
		Statics.canControl += 1;
		Statics.movingBugs -= 1;
	}
	
	/// <summary>
	/// Spending passes a negative amount, as BuyColor and BuySkin do. Coin changes are not saved
	/// here, unlike gem gains in AwardGems.
	/// </summary>
	public static void AwardCoins( int coinsGained )
	{
		UberManager.stats[((int)Stat.coins)] = (UberManager.stats[((int)Stat.coins)] + coinsGained);
		UpdateCoinLabel();
	}
	
	/// <summary>
	/// Three labels mirror the same coin stat, and each plays its tween forward on every update.
	/// </summary>
	public static void UpdateCoinLabel()
	{
		coinLabelStatic.text = UberManager.stats[((int)Stat.coins)].ToString("### ### ##0");
		((UIPlayTween)coinLabelStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
		coinLabelFvStatic.text = UberManager.stats[((int)Stat.coins)].ToString("### ### ##0");
		((UIPlayTween)coinLabelFvStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
		coinLabelIngameStatic.text = UberManager.stats[((int)Stat.coins)].ToString("### ### ##0");
		((UIPlayTween)coinLabelIngameStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
	}
	
	/// <summary>
	/// A gem purchase sets adsInactive before the gems are credited.
	/// </summary>
	public virtual void BoughtGems( int gemsBought )
	{
		UberManager.stats[((int)Stat.adsInactive)] = 1f;
		AwardGems(gemsBought);
	}
	
	public virtual void AwardGems( int gemsGained )
	{
		UberManager.stats[((int)Stat.gems)] = (UberManager.stats[((int)Stat.gems)] + gemsGained);
		UpdateGemsLabel();
		// Only gains trigger a save; gem spending is not saved here.
		if (gemsGained > 0)
		{
			UberManager.SaveStats();
		}
	}
	
	public static void UpdateGemsLabel()
	{
		gemsLabelStatic.text = UberManager.stats[((int)Stat.gems)].ToString("### ### ##0");
		((UIPlayTween)gemsLabelStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
		gemsLabelIngameStatic.text = UberManager.stats[((int)Stat.gems)].ToString("### ### ##0");
		((UIPlayTween)gemsLabelIngameStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
	}
	
	/// <summary>
	/// True as soon as any special bomb exists anywhere, since it can always be used, or any bug
	/// has a matching orthogonal neighbour.
	/// </summary>
	public virtual bool CheckCombinations()
	{
		foreach (Column checkColumn in columns)
		{
			for (int row = 0; row < checkColumn.bugs.Count; row += 1)
			{
				if (((((checkColumn.bugs[row].tag == "Bomb") || (checkColumn.bugs[row].tag == "BigBomb")) || (checkColumn.bugs[row].tag == "LineBomb")) || (checkColumn.bugs[row].tag == "ColorBomb")))
				{
					return true;
				}
				bool bugCombinationPossible = CheckNeighbours(checkColumn.bugs[row], checkColumn.columnNo, row);
				if (bugCombinationPossible)
				{
					return bugCombinationPossible;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Checks the same row index in the columns left and right, when those columns are long enough,
	/// and the cells above and below in the same column. A species type of 6 on either side counts
	/// as a match.
	/// </summary>
	public virtual bool CheckNeighbours( UnityEngine.GameObject checkedBug, int columnChecked, int rowChecked )
	{
		BugSpecies checkedSpecies = ((Bug)checkedBug.GetComponent(typeof(Bug))).mySpeciesDef;
		if (columnChecked > 0)
		{
			if (rowChecked < columns[(columnChecked - 1)].bugs.Count)
			{
				if ((((Bug)columns[(columnChecked - 1)].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == checkedSpecies.specieType) || (((Bug)columns[(columnChecked - 1)].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6) || (checkedSpecies.specieType == 6))
				{
					return true;
				}
			}
		}
		if (columnChecked < (columns.Count - 1))
		{
			if (rowChecked < columns[(columnChecked + 1)].bugs.Count)
			{
				if ((((Bug)columns[(columnChecked + 1)].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == checkedSpecies.specieType) || (((Bug)columns[(columnChecked + 1)].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6) || (checkedSpecies.specieType == 6))
				{
					return true;
				}
			}
		}
		if (rowChecked > 0)
		{
			if ((((Bug)columns[columnChecked].bugs[(rowChecked - 1)].GetComponent(typeof(Bug))).mySpeciesDef.specieType == checkedSpecies.specieType) || (((Bug)columns[columnChecked].bugs[(rowChecked - 1)].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6) || (checkedSpecies.specieType == 6))
			{
				return true;
			}
		}
		if (rowChecked < (columns[columnChecked].bugs.Count - 1))
		{
			if ((((Bug)columns[columnChecked].bugs[(rowChecked + 1)].GetComponent(typeof(Bug))).mySpeciesDef.specieType == checkedSpecies.specieType) || (((Bug)columns[columnChecked].bugs[(rowChecked + 1)].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6) || (checkedSpecies.specieType == 6))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The distance to the item is counted only while it is not yet activated; otherwise bugsAway
	/// stays 0.
	/// </summary>
	public virtual void ClickedStorageItem( UnityEngine.Vector2 itemCoords, int itemType, bool isActivated )
	{
		int bugsAway = 0;
		if (!isActivated)
		{
			bugsAway = CountBugsToItem(itemCoords);
		}
		((GUI_Storage)menuContainers[((int)Containers.Storage)].GetComponent(typeof(GUI_Storage))).ShowItemTutMessage(isActivated, bugsAway);
	}
	
	public virtual void HideItemTutMessage()
	{
		((GUI_Storage)menuContainers[((int)Containers.Storage)].GetComponent(typeof(GUI_Storage))).HideItemTutMessage();
	}
	
	/// <summary>
	/// Counts the empty cells to fill, row by row across all columns, starting at the length of the
	/// shortest column, until the item's cell is reached, that cell included. Example: lengths 2, 3
	/// and 4 with the item at row 3, column 1 counts row 2 of column 0, then row 3 of columns 0 and
	/// 1, and returns 3.
	/// </summary>
	public virtual int CountBugsToItem( UnityEngine.Vector2 itemCoords )
	{
		// Item coordinates are (row, column), so they are swapped into itemX as the column and
		// itemY as the row.
		int itemX = ((int)Mathf.Round(itemCoords.y));
		int itemY = ((int)Mathf.Round(itemCoords.x));
		List<int> columnLengths = new List<int>();
		foreach (Column column in columns)
		{
			int count = column.bugs.Count;
			columnLengths.Add(count);
		}
		int minLength = 10000;
		foreach (int columnLength in columnLengths)
		{
			if (columnLength < minLength)
			{
				minLength = columnLength;
			}
		}
		int thisColumn = 10000;
		for (int clm = (columns.Count - 1); clm >= 0; clm -= 1)
		{
			if (columns[clm].bugs.Count == minLength)
			{
				thisColumn = clm;
			}
		}
		Vector2 startCoords = new Vector2(((float)columns[thisColumn].bugs.Count), ((float)thisColumn));
		int cellOffset = ((int)startCoords.x);
		int cellsToFill = 0;
		foreach (Column column in columns)
		{
			if (column.bugs.Count < cellOffset)
			{
				cellsToFill += 1;
			}
		}
		for (int row = cellOffset; row <= itemY; row += 1)
		{
			for (int column = 0; column < columns.Count; column += 1)
			{
				// Stops at the first cell after the item in fill order: later in the item's row,
				// or lower in its column.
				if (((column > itemX) && (row == itemY)) || ((column == itemX) && (row > itemY)))
				{
					return cellsToFill;
				}
				if ((columns[column].bugs.Count <= row))
				{
					cellsToFill += 1;
				}
			}
		}
		return cellsToFill;
	}
	
	/// <summary>
	/// Takes a canControl lock that HideNoCombo returns only while the label is active.
	/// </summary>
	public virtual void ShowNoCombo()
	{
		Statics.canControl -= 1;
		TweenScale tweeny = null;
		tweeny = (TweenScale)noComboLbl.GetComponent(typeof(TweenScale));
		tweeny.from = new Vector3(0.1f, 0.1f, 0.1f);
		tweeny.to = new Vector3(1, 1, 1);
		noComboLbl.SetActive(true);
		((UIPlayTween)noComboLbl.GetComponent(typeof(UIPlayTween))).Play(true);
	}
	
	public virtual void ShowNoCoins()
	{
		TweenScale tweeny = null;
		tweeny = (TweenScale)noCoinsSprt.GetComponent(typeof(TweenScale));
		tweeny.from = new Vector3(0.1f, 0.1f, 0.1f);
		tweeny.to = new Vector3(1, 1, 1);
		noCoinsDimmer.SetActive(true);
		noCoinsSprt.SetActive(true);
		((UIPlayTween)noCoinsSprt.GetComponent(typeof(UIPlayTween))).Play(true);
		((UIPlayTween)noCoinsDimmer.GetComponent(typeof(UIPlayTween))).Play(true);
	}
	
	/// <summary>
	/// The activeSelf check stops a second hide from returning the lock twice.
	/// </summary>
	public virtual void HideNoCombo()
	{
		if (noComboLbl.activeSelf)
		{
			((UIPlayTween)noComboLbl.GetComponent(typeof(UIPlayTween))).Play(false);
			Statics.canControl += 1;
		}
	}
	
	public virtual void HideNoCoins()
	{
		if (noCoinsSprt.activeSelf)
		{
			((UIPlayTween)noCoinsSprt.GetComponent(typeof(UIPlayTween))).Play(false);
			((UIPlayTween)noCoinsDimmer.GetComponent(typeof(UIPlayTween))).Play(false);
		}
	}
	
	public virtual void HideGotGems()
	{
		menuContainers[((int)Containers.GemStore)].SendMessage("HideGotGems");
	}
	
	/// <summary>
	/// A value of 1 opens the gem store and saves stats.
	/// </summary>
	public virtual void HideItemMessage( int goToGemstore )
	{
		menuContainers[((int)Containers.ItemStore)].SendMessage("HideItemMessage");
		if (goToGemstore == 1)
		{
			StartCoroutine_Auto(GemstoreMenu());
			UberManager.SaveStats();
		}
	}
	
	public virtual void AskToBuyColor( CustomColor colorItem )
	{
		// The purchase prompt appears only while MonsterController.monsterReady is set.
		if (MonsterController.monsterReady)
		{
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).ShowRusr(false, true, null, colorItem);
		}
	}
	
	/// <summary>
	/// The price depends on UberManager.fv: coinPrice when it is off, fvCoinPrice when it is on and
	/// that price is above zero, otherwise gemPrice charged in gems. BoughtColor runs in all three
	/// cases.
	/// </summary>
	public virtual void BuyColor( CustomColor colorDef )
	{
		if (!UberManager.fv)
		{
			AwardCoins(-colorDef.coinPrice);
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtColor(colorDef);
		}
		else if (colorDef.fvCoinPrice > 0)
		{
			AwardCoins(-colorDef.fvCoinPrice);
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtColor(colorDef);
		}
		else
		{
			AwardGems(-colorDef.gemPrice);
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtColor(colorDef);
		}
	}
	
	public virtual void AskToBuySkin( CustomSkin skinItem )
	{
		if (MonsterController.monsterReady)
		{
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).ShowRusr(true, false, skinItem, null);
		}
	}
	
	/// <summary>
	/// Uses the same three-way price rule as BuyColor, then passes the skin index to BoughtSkin.
	/// </summary>
	public virtual void BuySkin( CustomSkin skinDef )
	{
		if (!UberManager.fv)
		{
			AwardCoins(-skinDef.coinPrice);
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtSkin(skinDef.skinIndex);
		}
		else if (skinDef.fvCoinPrice > 0)
		{
			AwardCoins(-skinDef.fvCoinPrice);
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtSkin(skinDef.skinIndex);
		}
		else
		{
			AwardGems(-skinDef.gemPrice);
			((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtSkin(skinDef.skinIndex);
		}
	}
	
	public virtual void HideIngameMessage( int goToGemstore )
	{
		((GUI_IngameBtnsSetter)menuContainers[((int)Containers.InGame)].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).HideRusr();
		if (goToGemstore == 1)
		{
			StartCoroutine_Auto(GemstoreMenu());
			UberManager.SaveStats();
		}
	}
	
	public virtual void ShowKamcordShareInstructions( int gemsAwarded )
	{
		menuContainers[((int)Containers.GemStore)].SendMessage("ShowKamcordShareInstructions", gemsAwarded);
	}
	
	public virtual void HideKamcordShareInstructions()
	{
		menuContainers[((int)Containers.GemStore)].SendMessage("HideKamcordShareInstructions");
	}
	
	/// <summary>
	/// The share flag is set and saved at once, so later shares skip everything. After a second, if
	/// the gem award flag is still 0, it waits until Statics.GUI_Controllable is 0 before showing
	/// the award.
	/// </summary>
	public virtual System.Collections.IEnumerator SharedKamcordToSocial()
	{
		if (UberManager.stats[((int)Stat.didShareKamcord)] == 0)
		{
			UberManager.stats[((int)Stat.didShareKamcord)] = 1f;
			UberManager.SaveStats();
			yield return new WaitForSeconds(1f);
			if (UberManager.stats[((int)Stat.didGetKamcordGems)] == 0)
			{
				while (Statics.GUI_Controllable != 0)
				{
					yield return null;
				}
				ShowKamcordGemsAward();
			}
		}
	}
}
