/*
 * Handles actions that other scripts trigger on the GUI. These include gem awards for sharing or
 * liking a page, tearing down and fading the GUI bug grid, the animated storage-clearing sequence,
 * disco music and confetti toggles, idle bug animations and the x-ray overlay. The code shares
 * static state in UberManager (stats array, gainedItems, bugCoinsActives, visibleGuiBugs) and in
 * Statics (the canControl and GUI_Controllable counters, and the disco flags). It also shares this
 * class's bug lists (columns, guiBugs, guiBugCells, coinRows, activeCoinRows). Coroutines that
 * decrement a Statics counter increment it again when they finish, so each pair must stay
 * balanced. StorageCleared ends by calling FadeGuiBugCoins and StartBugsDiscoDance, and
 * StopBugsDiscoDance undoes the music swap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GUI_Control : MonoBehaviour {

// ---- CALLED FROM OTHER SCRIPTS SECTION
public virtual void ShowKamcordGemsAward() {
	// Marks the share award as claimed before crediting gems, then runs the container switch as a
	// coroutine so the award panel can animate in.
	UberManager.stats[(int)Stat.didGetKamcordGems] = 1;
	AwardGems(UberManager.kamcordShareAward);
	StartCoroutine(SwitchContainers((int)Containers.KamcordGemsAward, (int)SwitchContainersType.Change));
}

/// <summary>
/// Only the first call (didLikeFB still 0) marks the like, opens the page, locks GUI input for
/// three seconds, then grants fbLikeAward gems and tells the gem store; later calls only open the
/// page.
/// </summary>
public virtual IEnumerator LikeFbPage() {
	UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
	if(UberManager.stats[(int)Stat.didLikeFB] == 0){
		UberManager.stats[(int)Stat.didLikeFB] = 1;
		// Saving before leaving for the page keeps the liked flag even if the app is suspended and
		// the rest of this coroutine never runs.
		UberManager.SaveStats();
		Application.OpenURL(uberManager.fbPageUrl);
		// Decrementing GUI_Controllable blocks GUI input during the wait; the increment below must
		// follow or input stays locked.
		Statics.GUI_Controllable--;
		yield return new WaitForSeconds(3);
		UberManager.stats[(int)Stat.didGetFbLikeGems] = 1;
		AwardGems(UberManager.fbLikeAward);
		Statics.GUI_Controllable++;
		// SendMessage calls ShowGotGems on the gem store container with the award amount.
		menuContainers[(int)Containers.GemStore].SendMessage("ShowGotGems", UberManager.fbLikeAward);
	}else{
		Application.OpenURL(uberManager.fbPageUrl);
	}
}

public virtual void OpenFbPage(){
	UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
	Application.OpenURL(uberManager.fbPageUrl);
}

// ----SHARED BUTTON FUNCTIONS ----
public virtual void ClearUnusedCells(bool deleteCoins){
	// cellsToDelete and cellIndexesToDelete are reset for each column, while cellsToDeleteTemp
	// collects empty cells from every column for destruction after the loop.
	List<GameObject> cellsToDelete = new List<GameObject>();
	List<int> cellIndexesToDelete = new List<int>();
	List<GameObject> cellsToDeleteTemp = new List<GameObject>();
	foreach (Column column_ in columns) {
		cellsToDelete.Clear();
		cellIndexesToDelete.Clear();					
	    for(int i = 0; i < column_.bugCells.Count; i++){
	    	// A cell counts as unused when its GUI_BugCell has no myBug.
	    	if(!((GUI_BugCell)column_.bugCells[i].GetComponent(typeof(GUI_BugCell))).myBug){
	    		cellsToDeleteTemp.Add(column_.bugCells[i]);
	    		cellIndexesToDelete.Add(i);	    		
	    		cellsToDelete.Add(column_.bugCells[i]);
	    	}
	    }
	    // Removal happens after the index scan so the indexes gathered above still match the list
	    // while scanning.
	    foreach (GameObject go in cellsToDelete) {
	    	column_.bugCells.Remove(go);
	    	guiBugCells.Remove(go);
	    }
	    // Removes as many entries from bugs as there were empty cells, starting at the first empty
	    // index; for example, empties at 5, 6 and 7 give RemoveRange(5, 3).
	    if(cellIndexesToDelete.Count > 0)
	    	column_.bugs.RemoveRange(cellIndexesToDelete[0], cellIndexesToDelete.Count);
	} 
    //delete these cells that are already removed from columns and clean up coins
    foreach(GameObject gameObject in cellsToDeleteTemp){
    	GameObject coin = ((GUI_BugCell)gameObject.GetComponent(typeof(GUI_BugCell))).myCoin;
    	// When coins are kept, the coin is moved under guiBugsHolder and freed instead of being
    	// destroyed with its cell.
    	if(!deleteCoins){
			coin.transform.parent = guiBugsHolder;
			((GUI_BugCoin)coin.GetComponent(typeof(GUI_BugCoin))).Free(true);
		}else{
			// myCoords.x of the cell selects the row in coinRows whose bugCoins list holds this
			// coin.
			coinRows[(int)((GUI_BugCell)gameObject.GetComponent(typeof(GUI_BugCell))).myCoords.x].bugCoins.Remove(coin); //remove their coin from column_.bugCoins table and if we will reverse back to normal view those cells without bugs in them will not be created, but now they should be created before stortage clearing animation
		}
	    Destroy (gameObject);
    }
}

public virtual void FadeGuiBugs(){
	// Raising cancelBugSorting first stops any sorting pass from working on bugs that are fading
	// away.
	cancelBugSorting = true;
	foreach(GameObject bug in guiBugs)
		StartCoroutine(((Bug)bug.GetComponent(typeof(Bug))).Fade(-1, 4f, false));
	// Re-enables the main camera if an object with that name exists.
	if(GameObject.Find("_Camera_Main")) ((Camera)GameObject.Find("_Camera_Main").GetComponent(typeof(Camera))).enabled = true;
}

/// <summary>
/// Destroys every GUI bug object and empties all bug lists; guiBugs, guiBugCells and, when
/// non-empty, guiBugLabels are read with the same index, so they must be at least as long as
/// guiBugs.
/// </summary>
public virtual void DeleteGuiBugs() {
	cancelBugSorting = true;
	int n = guiBugs.Count;

	GameObject bug;
	GameObject guiBugLabel;
	GameObject guiBugCell;
	for (int i = 0; i < n; i++) {
		bug = guiBugs[i];
		guiBugLabel = null;
		guiBugCell = guiBugCells[i];
		if(guiBugLabels.Count > 0)
			guiBugLabel = guiBugLabels[i];

		if(bug){
			// Each bug's myTransformer object is destroyed too, since it is a separate object from
			// the bug itself.
			Destroy( ((Bug)bug.GetComponent(typeof(Bug))).myTransformer.gameObject );
			Destroy(bug);
		}
		if(guiBugLabel) Destroy(guiBugLabel);
		if(guiBugCell) Destroy(guiBugCell);
	}
	foreach(GameObject bugCoin in guiBugCoins){
		if(bugCoin){
			Destroy(bugCoin);
		}
	}
	if(Camera.main){
		// Once the GUI bugs are gone, bugsLookAt points back at the main camera, if there is one.
		UberManager.bugsLookAt = Camera.main.transform;
	}
	// Lists are cleared only after destruction, so no list keeps references to destroyed objects.
	columns.Clear();
	guiBugs.Clear();
	guiBugCells.Clear();
	guiBugLabels.Clear();
	guiBugCoins.Clear();
	guiBugActiveCoins.Clear();
	coinRows.Clear();
	activeCoinRows.Clear();
}

/// <summary>
/// Sets alpha to 0 on the four shared coin and gem materials, which hides every coin drawn with
/// them at once.
/// </summary>
public virtual void FadeGuiBugCoins(){
	float lerp = 0;
	Color color = bugCoinMtl.color;
	color.a = lerp;
	bugCoinMtl.color = color;

	lerp = 0;
	color = bugCoinActiveMtl.color;
	color.a = lerp;
	bugCoinActiveMtl.color = color;

	lerp = 0;
	color = bugGemMtl.color;
	color.a = lerp;
	bugGemMtl.color = color;

	lerp = 0;
	color = bugGemActiveMtl.color;
	color.a = lerp;
	bugGemActiveMtl.color = color;

	// Coins with itemTypeIndex >= 0 are items and are hidden through their sprite alpha instead.
	foreach(GameObject guiBugCoin in guiBugCoins){
		if(guiBugCoin && ((GUI_BugCoin)guiBugCoin.GetComponent(typeof(GUI_BugCoin))).itemTypeIndex >= 0){
			((GUI_BugCoin)guiBugCoin.GetComponent(typeof(GUI_BugCoin))).SetSpriteAlpha(0);
		}
	}
}

/// <summary>
/// Coroutine for the clearance animation. It locks control, fades in the active coins, scrolls down
/// a tall storage and collects rows below the camera, scrolls back up collecting rows as they pass,
/// then collects rows above. Coins are awarded per coin, gems and items at the end.
/// </summary>
public virtual IEnumerator StorageCleared(){
	Statics.canControl--;
	Statics.GUI_Controllable--;
	if(Kamcord.IsRecording()) UberManager.kamcordDidRecordClear = true;
	UberManager.stats[(int)Stat.totalClearedTimes]++;
	// gainedItems is emptied so that after the merge below it holds only this clearance's items.
	UberManager.gainedItems.Clear();
	List<Vector2> gainedItemsTemp = new List<Vector2>();
	UberManager.bugsClearedLastTime = 0;
	int coinsGainedForClearance = 0;
	int gemsGainedForClearance = 0;
	yield return new WaitForSeconds(.5f);
	// Starting from the current alpha means the fade is skipped when the active materials are
	// already opaque; from 0 it takes about one real-time second.
	float alphaLerp = bugCoinActiveMtl.color.a;		
	while(alphaLerp < 1){ //if they're already visible, that means too fast!!! and? the storage needs some time to recharge
		alphaLerp += RealTime.deltaTime;
		Color color = bugCoinActiveMtl.color;
		color.a = alphaLerp;
		bugCoinActiveMtl.color = color;
		color = bugGemActiveMtl.color;
		color.a = alphaLerp;
		bugGemActiveMtl.color = color;
		yield return null;
	}
	// itemTypeIndex encodes the coin kind: -1 coin, -2 gem, 0 or more an item type; items show
	// through sprite alpha, and coins and gems swap to their real materials.
	foreach(GameObject bugCoinForMtl in guiBugActiveCoins) {
		if(bugCoinForMtl){
			GUI_BugCoin thisCoinScript = (GUI_BugCoin)bugCoinForMtl.GetComponent(typeof(GUI_BugCoin));
			if(thisCoinScript.itemTypeIndex >= 0){
				thisCoinScript.SetSpriteAlpha(1f);
			}else if(thisCoinScript.itemTypeIndex == -2){
				((GUI_BugCoin)bugCoinForMtl.GetComponent(typeof(GUI_BugCoin))).ChangeMtl(realGemMtl);
			}else{
				((GUI_BugCoin)bugCoinForMtl.GetComponent(typeof(GUI_BugCoin))).ChangeMtl(realCoinMtl);
			}
		}
	}
	SoundManager.PlaySFX(SoundManager.Load("Vinyl record scratch - 5"), 1, 1);
	if(UberManager.stats[(int)Stat.musicOn] == 0)
		((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).Stop(); //used to stop pigeon cake music whose volume is set to zero
	float scrollLerp = bugScrollBar.value;						   
	float usedStorageClearingSpeed = .15f;
	// Reads the last active coin, so guiBugActiveCoins must be non-empty; the height is measured
	// in the local space of bugsLimitBottom's parent.
	float columnHeight = bugsLimitTop.localPosition.y - bugsLimitBottom.parent.InverseTransformPoint(guiBugActiveCoins[guiBugActiveCoins.Count - 1].transform.position).y; //attempts to find the distance from the parent to future last (bugsLimitBottom) position relating to the future last position
	float scrollStep = 1f/columnHeight;
	// This final value of scrollStep sets the scroll-back rate further down.
	scrollStep = .0003f;
	// Only storages taller than 600 units scroll; shorter ones are cleared in place.
	if (columnHeight > 600){
		// The target is the filled share of the storage's rows, using integer row capacity; for
		// example, storageLimit 100 and 5 per row give 20 rows, so 10 active rows give 0.5, and
		// more than 15 give 1.
		float scrollTarget = activeCoinRows.Count * 1.0f / (Statics.storageLimit / guiBugsInRow);
		if(activeCoinRows.Count > Statics.storageLimit/guiBugsInRow - 5) scrollTarget = 1; //hackish Statics.storageLimit/guiBugsInRow - 5 
		while(scrollLerp < scrollTarget)
	    {
	    	scrollLerp += RealTime.deltaTime * usedStorageClearingSpeed;
	    	// Speed grows by .01 per frame, so the scroll accelerates.
	    	usedStorageClearingSpeed += .01f;
	        bugScrollBar.value = scrollLerp;
	        yield return null;
	    }
	}
	yield return new WaitForSeconds(.5f);
	float audioPitch = .8f;
   	// Pitch starts at .8 and rises by .8 divided by the row count per collected row, ending near
   	// 1.6 after every row.
   	float audioPitchGain = .8f / activeCoinRows.Count;
	
	List<CoinRow> rowsBelow = new List<CoinRow>();
	// Rows whose first coin lies below the camera's y are collected first, walking the list from
	// its end.
	foreach (CoinRow coinRow_ in activeCoinRows) {
		if(coinRow_.bugCoins[0].transform.position.y < nGuiCam_.transform.position.y) 
			rowsBelow.Add(coinRow_);								
	}
	GUI_BugCoin bugCoinScpt = null;
	int rowsBelowCount = rowsBelow.Count;
	int rowBelowNo = rowsBelowCount - 1;
	while(rowBelowNo >= 0){
		CoinRow rowBelow = rowsBelow[rowBelowNo];
		activeCoinRows.Remove(rowBelow);
		SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
		audioPitch += audioPitchGain;
		foreach(GameObject bugCoinBelow in rowBelow.bugCoins){
			bugCoinScpt = (GUI_BugCoin)bugCoinBelow.GetComponent(typeof(GUI_BugCoin));
			StartCoroutine(bugCoinScpt.Zwinng());
			UberManager.bugsClearedLastTime++;
			// Coins are credited immediately at bugCoinValue each, gems are only counted for one
			// award later, and items are stored as (type, amount) for merging.
			if(bugCoinScpt.itemTypeIndex == -1){
				coinsGainedForClearance += bugCoinValue;
				AwardCoins(bugCoinValue);
			}else if(bugCoinScpt.itemTypeIndex == -2){
				gemsGainedForClearance++;
			}else{
				gainedItemsTemp.Add(new Vector2(bugCoinScpt.itemTypeIndex, bugCoinScpt.itemAmt));
			}
		}
		// The last row below gets no pause, so scrolling back starts at once.
		if(rowBelowNo > 0)
			yield return new WaitForSeconds(.15f);
		rowBelowNo--;
	}
	if(columnHeight > 600){
		// While scrolling back to the top, the last active row is collected and removed each time
		// its first coin drops below the camera.
		while(scrollLerp > 0)
	    {
	    	scrollLerp -= RealTime.deltaTime * (storageClearingSpeed * scrollStep);
	        bugScrollBar.value = scrollLerp;
	        if(activeCoinRows[activeCoinRows.Count - 1].bugCoins[0].transform.position.y < nGuiCam_.transform.position.y) {
	        	SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
	        	audioPitch += audioPitchGain;
		        foreach(GameObject bugCoinMiddle in activeCoinRows[activeCoinRows.Count - 1].bugCoins){
					bugCoinScpt = (GUI_BugCoin)bugCoinMiddle.GetComponent(typeof(GUI_BugCoin));
					StartCoroutine(bugCoinScpt.Zwinng());
					UberManager.bugsClearedLastTime++;
					if(bugCoinScpt.itemTypeIndex == -1){
						coinsGainedForClearance += bugCoinValue;
						AwardCoins(bugCoinValue);
					}else if(bugCoinScpt.itemTypeIndex == -2){
						gemsGainedForClearance++;
					}else{
						gainedItemsTemp.Add(new Vector2(bugCoinScpt.itemTypeIndex, bugCoinScpt.itemAmt));
					}
				}
				activeCoinRows.RemoveAt(activeCoinRows.Count - 1);
		     }
	        yield return null;
	    }
	}
	//first, here we create a list of rows that are above seen on camera place						      
	List<CoinRow> rowsAbove = new List<CoinRow>();
	// Rows still above the camera are collected last, in reverse list order, with a 0.15 s pause
	// after each.
	foreach (CoinRow coinRow_ in activeCoinRows) {
		if(coinRow_.bugCoins[0].transform.position.y > nGuiCam_.transform.position.y) 
			rowsAbove.Add(coinRow_);								
	}
	int rowsAboveCount = rowsAbove.Count;
	int rowAboveNo = rowsAboveCount - 1;
	while(rowAboveNo >= 0){
		CoinRow rowAbove = rowsAbove[rowAboveNo];
		activeCoinRows.Remove(rowAbove);
		SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
		audioPitch += audioPitchGain;
		foreach(GameObject bugCoinAbove in rowAbove.bugCoins){
			bugCoinScpt = (GUI_BugCoin)bugCoinAbove.GetComponent(typeof(GUI_BugCoin));
			StartCoroutine(bugCoinScpt.Zwinng());
			UberManager.bugsClearedLastTime++;
			if(bugCoinScpt.itemTypeIndex == -1){
				coinsGainedForClearance += bugCoinValue;
				AwardCoins(bugCoinValue);
			}else if(bugCoinScpt.itemTypeIndex == -2){
				gemsGainedForClearance++;
			}else{
				gainedItemsTemp.Add(new Vector2(bugCoinScpt.itemTypeIndex, bugCoinScpt.itemAmt));
			}
		}
		yield return new WaitForSeconds(.15f);
		rowAboveNo--;
	}
	// The bottom limit moves to 10 units under the top, shrinking the scroll area now that storage
	// is empty, and the scrollbars are refreshed to match.
	float bugsLimitBottomNewPosition = bugsLimitTop.localPosition.y - 10f ;
	bugsLimitBottom.localPosition = new Vector3(bugsLimitBottom.localPosition.x, bugsLimitBottomNewPosition, bugsLimitBottom.localPosition.z);
	bugScrollView.GetComponent<UIScrollView>().UpdateScrollbars(true);
	//update earning labels
	clearanceCoinsLbl.text = coinsGainedForClearance.ToString("### ### ###");
	// The gem label and icon are shown only when this clearance produced gems.
	if(gemsGainedForClearance > 0){
		clearanceGemsLbl.text = gemsGainedForClearance.ToString("### ### ###");
		clearanceGemsLbl.gameObject.SetActive(true);
		clearanceGemIcon.SetActive(true);
	}else{
		clearanceGemsLbl.gameObject.SetActive(false);
		clearanceGemIcon.SetActive(false);
	}
	//ROUND OVER, REASSIGN ALL ACTIVE COINS AS INACTIVE, 
	for(int bugCoinsActivesIdx = 0; bugCoinsActivesIdx < UberManager.bugCoinsActives.Count; bugCoinsActivesIdx++)
		UberManager.bugCoinsActives[bugCoinsActivesIdx] = 0;
	// Runs after the active flags are reset, so every coin is faded out together.
	FadeGuiBugCoins();
	// Items with the same type (x) are summed into one gainedItems entry; for example, (3,2) and
	// (3,5) become (3,7). Each raw entry is also added to owned items on its own.
	foreach(Vector2 gainedItemTemp in gainedItemsTemp){
		bool exists = false;
		for(int existingItemIdx = 0; existingItemIdx < UberManager.gainedItems.Count; existingItemIdx++){
			if(UberManager.gainedItems[existingItemIdx].x == gainedItemTemp.x){
				exists = true;
				Vector2 newItemDef = new Vector2(gainedItemTemp.x, gainedItemTemp.y + UberManager.gainedItems[existingItemIdx].y);
				UberManager.gainedItems[existingItemIdx] = newItemDef;
			}
		}
		if(!exists) UberManager.gainedItems.Add(gainedItemTemp);
		UberManager.AddToOwnedItems(gainedItemTemp);
	}
	// All gems are granted in one call, unlike coins, which were awarded one at a time.
	AwardGems(gemsGainedForClearance);
	StartBugsDiscoDance();
	justCleared = true;
	
	// Restores the counters decremented at the start, re-enabling control.
	Statics.canControl++;
	Statics.GUI_Controllable++;
} //END STORAGECLEARED

/// <summary>
/// Sets the disco flag, hides the scroll bar, swaps in disco music at full volume when the musicOn
/// stat is 0, then shows the clear label with its tween played forward and the disco objects.
/// </summary>
public virtual void StartBugsDiscoDance(){
	GameObject managerDancing = GameObject.Find("MusicManager");
	AudioSource musicObject = (AudioSource)managerDancing.GetComponent(typeof(AudioSource));
	Statics.playingBugsDiscoDance = true;
	bugScrollBar.gameObject.SetActive(false);
	if(UberManager.stats[(int)Stat.musicOn] == 0){
		musicObject.clip = ((MusicPlayer)managerDancing.GetComponent(typeof(MusicPlayer))).discoMusic;
		musicObject.volume = 1;
		musicObject.Play();
	}
	clearLabel.SetActive(true);
	((UIPlayTween)clearLabel.GetComponent(typeof(UIPlayTween))).Play(true);
	discoStuff.SetActive(true);
}
/// <summary>
/// Reverses StartBugsDiscoDance: restores default music at maxMusicVolume under the same musicOn
/// check, hides the label and disco objects, and clears the flag.
/// </summary>
public virtual void StopBugsDiscoDance(){
	GameObject managerStopDancing = GameObject.Find("MusicManager");
	AudioSource musicObjectToStop = (AudioSource)managerStopDancing.GetComponent(typeof(AudioSource));
	if(UberManager.stats[(int)Stat.musicOn] == 0){
		musicObjectToStop.Stop();
		musicObjectToStop.clip = ((MusicPlayer)managerStopDancing.GetComponent(typeof(MusicPlayer))).defaultMusic;
		musicObjectToStop.volume = UberManager.maxMusicVolume;
		musicObjectToStop.Play();
	}
	clearLabel.SetActive(false);
	discoStuff.SetActive(false);
	Statics.playingBugsDiscoDance = false;
}

/// <summary>
/// Pauses only while neekoDiscoDancing and music is playing, and records the pause in
/// neekoDiscoPaused.
/// </summary>
public virtual void PauseNeekoDiscoDance(){
	if(Statics.neekoDiscoDancing){
		GameObject musicManager = GameObject.Find("MusicManager");
		AudioSource musicObject = (AudioSource)musicManager.GetComponent(typeof(AudioSource));
		if(UberManager.stats[(int)Stat.musicOn] == 0 && musicObject.isPlaying){
			musicObject.Pause();
			Statics.neekoDiscoPaused = true;
		}
	}
}

/// <summary>
/// Resumes only music that the pause method stopped, as tracked by neekoDiscoPaused, then clears
/// that flag.
/// </summary>
public virtual void UnpauseNeekoDiscoDance(){
	if(Statics.neekoDiscoDancing){
		GameObject musicManager = GameObject.Find("MusicManager");
		AudioSource musicObject = (AudioSource)musicManager.GetComponent(typeof(AudioSource));
		if(UberManager.stats[(int)Stat.musicOn] == 0 && Statics.neekoDiscoPaused){
				musicObject.Play(); //restore music that was paused
				Statics.neekoDiscoPaused = false;
		}
	}
}

/// <summary>
/// Finds the confetti particle object by path under the in-game container and activates it.
/// </summary>
public virtual void StartInGameConfetti(){
	GameObject container = (GameObject)menuContainers[(int)Containers.InGame];
	GameObject confettiStarsPS = container.transform.Find("Panel_InGame/Confetti - Stars PS").gameObject;
	confettiStarsPS.SetActive(true);
}

public virtual void StopInGameConfetti(){
	GameObject container = (GameObject)menuContainers[(int)Containers.InGame];
	GameObject confettiStarsPS = container.transform.Find("Panel_InGame/Confetti - Stars PS").gameObject;
	((ParticleSystem)confettiStarsPS.GetComponent(typeof(ParticleSystem))).Clear();
	confettiStarsPS.SetActive(false);
}

/// <summary>
/// Ends the disco by restoring looping default music at maxMusicVolume when the musicOn stat is 0,
/// then clears neekoDiscoDancing.
/// </summary>
public virtual void StopNeekoDiscoDancingConsequences(){
	if(Statics.neekoDiscoDancing){
		GameObject managerDancing = GameObject.Find("MusicManager");
		AudioSource musicObject = (AudioSource)managerDancing.GetComponent(typeof(AudioSource));
		if(UberManager.stats[(int)Stat.musicOn] == 0){
			musicObject.Stop();
			musicObject.clip = ((MusicPlayer)managerDancing.GetComponent(typeof(MusicPlayer))).defaultMusic;
			musicObject.volume = UberManager.maxMusicVolume;
			musicObject.loop = true;
			musicObject.Play();
		}
		Statics.neekoDiscoDancing = false;
	}
}

/// <summary>
/// Runs while the bugs menu is open and visible bugs exist, playing one random action on a random
/// bug per pass; null entries are skipped, but the wait still applies.
/// </summary>
public virtual IEnumerator GuiBugsBehaviour() {
	while(Statics.atBugsMenu && UberManager.visibleGuiBugs.Count > 0){
		int randomBugIndex = Random.Range(0, UberManager.visibleGuiBugs.Count);
		int randomAction = NGUITools.RandomRange(0, 3);
		if(UberManager.visibleGuiBugs[randomBugIndex] != null){
			if(randomAction == 0)
				StartCoroutine(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).Blink());
			else if(randomAction == 1)
				StartCoroutine(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).LookLeft());
			else if(randomAction == 2)
				StartCoroutine(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).LookRight());
			else if(randomAction == 3)
				StartCoroutine(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).LookLeftRight());
		}
		// Waits (60 − visible bugs)/72 seconds, so more bugs give shorter gaps; for example, 12
		// bugs give 48/72 ≈ 0.67 s, and 60 or more give only the frame yields.
		float timer = (60f - UberManager.visibleGuiBugs.Count)/72f;
		while(timer > 0){
			timer -= RealTime.deltaTime;
			yield return null;
		}	
		yield return null;
	}
}
/// <summary>
/// Forwards the used hiding places to the GUI_Xray on the in-game XrayGraphics object.
/// </summary>
public virtual void ShowXrayBugs(List<GameObject> usedHidingPlaces){
	GameObject container = (GameObject)menuContainers[(int)Containers.InGame];
	GameObject xRayGraphics = container.transform.Find("Panel_InGame/XrayGraphics").gameObject;
	((GUI_Xray)xRayGraphics.GetComponent(typeof(GUI_Xray))).ShowXrayBugs(usedHidingPlaces);
}
/// <summary>
/// Asks the same GUI_Xray component to hide its bugs.
/// </summary>
public virtual void HideXrayBugs(){
	GameObject container = (GameObject)menuContainers[(int)Containers.InGame];
	GameObject xRayGraphics = container.transform.Find("Panel_InGame/XrayGraphics").gameObject;
	((GUI_Xray)xRayGraphics.GetComponent(typeof(GUI_Xray))).HideXrayBugs();
}
//END SHARED BUTTON FUNCTIONS
}
