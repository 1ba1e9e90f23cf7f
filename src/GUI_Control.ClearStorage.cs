/*
 * Coroutines that animate the bug storage GUI and pay out rewards. RemoveCollectedBug fades out
 * and destroys one collected bug. ShiftBugsDown slides the remaining bugs down each column, then
 * either checks for combinations or starts the storage-cleared flow. ClearStorage scrolls through
 * the active coin rows, counts their coins, gems and items, and awards them. The shared counter
 * Statics.movingBugs tracks bug animations still running, and ShiftBugsDown waits for it to reach
 * zero. The counters Statics.canControl and Statics.GUI_Controllable are lowered and raised around
 * steps that block input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class GUI_Control : MonoBehaviour {
 IEnumerator RemoveCollectedBug (GameObject collectedBug) {
  // This count rises here and falls only after the objects are destroyed, so ShiftBugsDown keeps
  // waiting until this fade has finished.
  Statics.movingBugs++;
  Bug myBug = collectedBug.GetComponent<Bug>();
  // just to make sure
  myBug.bugsConnection.SetActive(false);
  // The transformer is detached from its parent, so destroying the bug later does not remove it;
  // it is destroyed on its own below.
  myBug.myTransformer.transform.parent = null;
  guiBugs.Remove(collectedBug);
  myBug.DoEffects();
  // The bug is not destroyed until its fade has run to the end.
  yield return StartCoroutine(myBug.Fade(-1, 4.0f, true));

  if (UberManager.visibleGuiBugs.Contains(collectedBug))
  {
   UberManager.visibleGuiBugs.Remove(collectedBug);
  }

  Destroy(collectedBug.GetComponent<Bug>().myTransformer.gameObject);
  Destroy(collectedBug);
  Statics.movingBugs--;
 }

 IEnumerator ShiftBugsDown () {
  foreach (Column column in columns) {
   // Counts the empty cells seen so far in the column, which is how far each later bug must drop.
   // For example, with cells [A, empty, B, empty, C], B moves from 2 to 1 and C moves from 4 to 2.
   int emptyCells = 0;
   int cellIndex = 0;
   while (cellIndex < column.bugCells.Count) {
    if (emptyCells > 0 && column.bugCells[cellIndex].GetComponent<GUI_BugCell>().myBug) {
     StartCoroutine(MoveBug(column.bugCells[cellIndex].GetComponent<GUI_BugCell>().myBug, column.bugCells[cellIndex], column.bugCells[cellIndex - emptyCells]));
     // Writes the moving bug into the bugs list at its target index, so the list matches where the
     // bug ends up.
     column.bugs[cellIndex - emptyCells] = column.bugCells[cellIndex].GetComponent<GUI_BugCell>().myBug;
    }

    if (!column.bugCells[cellIndex].GetComponent<GUI_BugCell>().myBug) {
     emptyCells++;
    }

    cellIndex++;
   }
  }

  // Waits until every MoveBug and fade has finished; stopWhiles lets the wait end early.
  while (Statics.movingBugs != 0 && !Statics.stopWhiles) {
   yield return null;
  }
  yield return null;

  // The unused cells are cleared only after the moves have settled and one more frame has passed.
  ClearUnusedCells(false);

  // If bugs remain, the code looks for a combination and shows the no-combo notice when there is
  // none; an empty storage starts StorageCleared instead.
  if (guiBugs.Count > 0) {
   bool hasCombination = CheckCombinations();

   if (!hasCombination) {
    ShowNoCombo();
   }
  } else if (guiBugs.Count == 0) {
   StartCoroutine(StorageCleared());
  }

  Statics.GUI_Controllable++;
  Statics.canControl++;
 }

 IEnumerator AwardKamcordShare () {
  // The share flag is saved only once. The gem award is shown only if it has not been granted yet,
  // and only after the GUI accepts control again.
  if (UberManager.stats[(int)Stat.didShareKamcord] == 0) {
   UberManager.stats[(int)Stat.didShareKamcord] = 1f;
   UberManager.SaveStats();
   yield return new WaitForSeconds(1f);

   if (UberManager.stats[(int)Stat.didGetKamcordGems] == 0) {
    while (Statics.GUI_Controllable == 0) {
     yield return null;
    }

    ShowKamcordGemsAward();
   }
  }
 }

 IEnumerator LikeOnFacebook () {
  UberManager uberManager = GameObject.Find("__UberManager").GetComponent<UberManager>();

  // On the first like, the flag is saved and the page is opened. GUI control is held for three
  // seconds, then gems are granted and the store is told about them. Later calls only open the
  // page.
  if (UberManager.stats[(int)Stat.didLikeFB] == 0) {
   UberManager.stats[(int)Stat.didLikeFB] = 1f;
   UberManager.SaveStats();
   Application.OpenURL(uberManager.fbPageUrl);
   Statics.GUI_Controllable--;
   yield return new WaitForSeconds(3);

   UberManager.stats[(int)Stat.didGetFbLikeGems] = 1f;
   AwardGems(UberManager.fbLikeAward);
   Statics.GUI_Controllable++;
   menuContainers[(int)Containers.GemStore].SendMessage("ShowGotGems", UberManager.fbLikeAward);
  } else {
   Application.OpenURL(uberManager.fbPageUrl);
  }
 }

 IEnumerator ClearStorage () {
  // Input stays blocked for the whole clear sequence; both counters are raised again at the end.
  Statics.canControl--;
  Statics.GUI_Controllable--;

  if (Kamcord.IsRecording())
  {
   UberManager.kamcordDidRecordClear = true;
  }

  UberManager.stats[(int)Stat.totalClearedTimes] = UberManager.stats[(int)Stat.totalClearedTimes] + 1f;
  UberManager.gainedItems.Clear();

  List<Vector2> itemsAward = new List<Vector2>();
  UberManager.bugsClearedLastTime = 0;
  int coinsAward = 0;
  int gemsAward = 0;
  yield return new WaitForSeconds(0.5f);

  float alpha = bugCoinActiveMtl.color.a;
  // Fades both active materials from their current alpha up to 1 in real time, which takes about
  // one second when starting from zero.
  while (alpha < 1) {
   alpha += RealTime.deltaTime;
   Color coinColor = bugCoinActiveMtl.color;
   coinColor.a = alpha;
   bugCoinActiveMtl.color = coinColor;
   Color gemColor = bugGemActiveMtl.color;
   gemColor.a = alpha;
   bugGemActiveMtl.color = gemColor;
   yield return null;
  }

  foreach (GameObject activeCoin in guiBugActiveCoins) {
   if (activeCoin) {
    GUI_BugCoin activeBugCoin = activeCoin.GetComponent<GUI_BugCoin>();

    // An itemTypeIndex of -1 marks a coin, -2 marks a gem, and 0 or more marks an item type. The
    // award loops below use the same coding.
    if (activeBugCoin.itemTypeIndex >= 0) {
     activeBugCoin.SetSpriteAlpha(1f);
    } else if (activeBugCoin.itemTypeIndex == -2) {
     activeCoin.GetComponent<GUI_BugCoin>().ChangeMtl(realGemMtl);
    } else {
     activeCoin.GetComponent<GUI_BugCoin>().ChangeMtl(realCoinMtl);
    }
   }
  }

  SoundManager.PlaySFX(SoundManager.Load("Vinyl record scratch - 5"), 1, 1);

  if (UberManager.stats[(int)Stat.musicOn] == 0) {
   GameObject.Find("MusicManager").GetComponent<AudioSource>().Stop();
  }

  float scrollValue = ((UIProgressBar) bugScrollBar).value;
  float scrollSpeed = 0.15f;
  // Measures the distance from the top limit down to the last active coin, in the space of the
  // bottom limit's parent.
  float storageHeight = bugsLimitTop.transform.localPosition.y - bugsLimitBottom.transform.parent.InverseTransformPoint(guiBugActiveCoins[guiBugActiveCoins.Count - 1].transform.position).y;
  float clearingFactor = 3.0E-4f;

  if (storageHeight > 600) {
   // The target is the fraction of row capacity in use. For example, storageLimit 100 with 5 bugs
   // per row gives 20 rows, so 10 rows give 0.5. More than 15 rows scroll all the way to 1.
   float targetValue = activeCoinRows.Count * 1.0f / (Statics.storageLimit / guiBugsInRow);

   if (activeCoinRows.Count > Statics.storageLimit / guiBugsInRow - 5) {
    targetValue = 1;
   }

   while (scrollValue < targetValue) {
    scrollValue += RealTime.deltaTime * scrollSpeed;
    // The scroll speeds up by 0.01 every frame.
    scrollSpeed += 0.01f;
    ((UIProgressBar) bugScrollBar).value = scrollValue;
    yield return null;
   }
  }

  yield return new WaitForSeconds(0.5f);

  float pitch = 0.8f;
  // The pitch starts at 0.8 and rises by 0.8 divided by the row count for each row paid out, so it
  // reaches 1.6 after the last row.
  float pitchStep = 0.8f / activeCoinRows.Count;

  // Rows whose first coin sits below the camera centre are paid out first, in reverse list order.
  List<CoinRow> rowsBelow = new List<CoinRow>();
  foreach (CoinRow belowRow in activeCoinRows) {
   if (belowRow.bugCoins[0].transform.position.y < nGuiCam_.transform.position.y) {
    rowsBelow.Add(belowRow);
   }
  }

  for (int i = rowsBelow.Count - 1; i >= 0; i--) {
   CoinRow row = rowsBelow[i];
   activeCoinRows.Remove(row);

   SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
   pitch += pitchStep;

   foreach (GameObject coin in row.bugCoins) {
    GUI_BugCoin bugCoin = coin.GetComponent<GUI_BugCoin>();
    StartCoroutine(bugCoin.Zwinng());

    UberManager.bugsClearedLastTime++;

    if (bugCoin.itemTypeIndex == -1) {
     coinsAward += bugCoinValue;
     AwardCoins(bugCoinValue);
    } else if (bugCoin.itemTypeIndex == -2) {
     gemsAward++;
    } else {
     itemsAward.Add(new Vector2(bugCoin.itemTypeIndex, bugCoin.itemAmt));
    }
   }

   // The last row of this group needs no pause.
   if (i > 0) {
    yield return new WaitForSeconds(0.15f);
   }
  }

  if (storageHeight > 600) {
   // Scrolls back toward 0 at storageClearingSpeed times 3e-4 per second. Each frame, the last
   // remaining row is paid out once it drops below the camera centre.
   while (scrollValue > 0) {
    scrollValue -= RealTime.deltaTime * (storageClearingSpeed * clearingFactor);
    ((UIProgressBar) bugScrollBar).value = scrollValue;

    if (activeCoinRows[activeCoinRows.Count - 1].bugCoins[0].transform.position.y < nGuiCam_.transform.position.y) {
     SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
     pitch += pitchStep;

     foreach (GameObject coin in activeCoinRows[activeCoinRows.Count - 1].bugCoins) {
      GUI_BugCoin bugCoin = coin.GetComponent<GUI_BugCoin>();
      StartCoroutine(bugCoin.Zwinng());

      UberManager.bugsClearedLastTime++;

      if (bugCoin.itemTypeIndex == -1) {
       coinsAward += bugCoinValue;
       AwardCoins(bugCoinValue);
      } else if (bugCoin.itemTypeIndex == -2) {
       gemsAward++;
      } else {
       itemsAward.Add(new Vector2(bugCoin.itemTypeIndex, bugCoin.itemAmt));
      }
     }
     activeCoinRows.RemoveAt(activeCoinRows.Count - 1);
    }
    yield return null;
   }
  }

  // Rows still above the camera centre are paid out last, with a pause after each one.
  List<CoinRow> rowsAbove = new List<CoinRow>();
  foreach (CoinRow aboveRow in activeCoinRows) {
   if (aboveRow.bugCoins[0].transform.position.y > nGuiCam_.transform.position.y) {
    rowsAbove.Add(aboveRow);
   }
  }

  for (int i = rowsAbove.Count - 1; i >= 0; i--) {
   CoinRow row = rowsAbove[i];
   activeCoinRows.Remove(row);

   SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
   pitch += pitchStep;

   foreach (GameObject coin in row.bugCoins) {
    GUI_BugCoin bugCoin = coin.GetComponent<GUI_BugCoin>();
    StartCoroutine(bugCoin.Zwinng());

    UberManager.bugsClearedLastTime++;

    if (bugCoin.itemTypeIndex == -1) {
     coinsAward += bugCoinValue;
     AwardCoins(bugCoinValue);
    } else if (bugCoin.itemTypeIndex == -2) {
     gemsAward++;
    } else {
     itemsAward.Add(new Vector2(bugCoin.itemTypeIndex, bugCoin.itemAmt));
    }
   }
   yield return new WaitForSeconds(0.15f);
  }

  // Moves the bottom limit to 10 units under the top limit, so the scroll view shrinks to an empty
  // storage.
  float bottomY = bugsLimitTop.transform.localPosition.y - 10;
  Vector3 bottomPosition = bugsLimitBottom.transform.localPosition;
  bottomPosition.y = bottomY;
  bugsLimitBottom.transform.localPosition = bottomPosition;
  bugScrollView.GetComponent<UIScrollView>().UpdateScrollbars(true);

  clearanceCoinsLbl.text = coinsAward.ToString("### ### ###");

  if (gemsAward > 0) {
   clearanceGemsLbl.text = gemsAward.ToString("### ### ###");
   clearanceGemsLbl.gameObject.SetActive(true);
   clearanceGemIcon.SetActive(true);
  } else {
   clearanceGemsLbl.gameObject.SetActive(false);
   clearanceGemIcon.SetActive(false);
  }

  // Resets every active slot flag, since all active coins have now been paid out.
  for (int i = 0; i < UberManager.bugCoinsActives.Count; i++) {
   UberManager.bugCoinsActives[i] = 0;
  }

  FadeGuiBugCoins();

  foreach (Vector2 item in itemsAward) {
   bool found = false;

   // Amounts for the same item type are merged into gainedItems. For example, (3,2) followed by
   // (3,5) leaves (3,7). Each entry is also added to owned items on its own.
   for (int j = 0; j < UberManager.gainedItems.Count; j++) {
    if (UberManager.gainedItems[j].x == item.x) {
     UberManager.gainedItems[j] = new Vector2(item.x, item.y + UberManager.gainedItems[j].y);
     found = true;
    }
   }

   if (!found) {
    UberManager.gainedItems.Add(item);
   }

   UberManager.AddToOwnedItems(item);
  }

  AwardGems(gemsAward);

  StartBugsDiscoDance();
  // Marks that a clear has just happened and hands control back to the player.
  justCleared = true;
  Statics.canControl++;
  Statics.GUI_Controllable++;
 }

}
