/*
 * Runs the end-of-play results screen and the back-button navigation between menu containers,
 * along with helpers for confirmation prompts and tutorial panels. FinishPlay drives the results:
 * it clears old bug graphics, gets a star count from AwardStarsBugs, opens the Finished container,
 * counts up the caught bugs and the time, and rings the stars. It then hands off to
 * AnimateAwardedBugs, which starts MoveAwardedBug for each awarded bug, and MoveAwardedBug calls
 * RejectAwardedBug when storage is full. The shared flag Statics.stopAwardBugsAnim lets Restart
 * cancel that chain at any step, after which AddRemainingAwardedSpecies stores the species the
 * animations did not reach. Input is gated by lowering Statics.canControl and
 * Statics.GUI_Controllable while a step runs and raising them afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GUI_Control : MonoBehaviour 
{		
	// if entering Finish menu
	public virtual IEnumerator FinishPlay(List<BugSpecies> caughtInPlaythrough)
	{	
		//can't go back to pause
		Statics.canControl--;
		// Both counters are lowered so input is blocked while results play. GUI_Controllable is
		// raised again once the stars have rung, while canControl is not raised again anywhere in
		// this coroutine.
		Statics.GUI_Controllable--;
		Statics.finishedPlay = true;
		
		// The caught count comes from UberManager.caughtInPlaythrough and drives both the count-up
		// animation and the star tier.
		int caughtInPlaythroughNo = UberManager.caughtInPlaythrough.Count;
		
		
		gameSecondsTimerActive = false;
		
		bool seenScriptedTut = false;
		
		// A stat value of 1 means the scripted tutorial was seen before. Until then every finish
		// earns five stars, and the best score is hidden and not checked.
		if (UberManager.stats[(int) Stat.everSeenScriptedTutorial] == 1)
			seenScriptedTut = true;	
					
		// Control returns here only after the monster's finish animation coroutine has completed.
		yield return StartCoroutine(GameObject.Find("__MonsterController").GetComponent<MonsterController>().PlayFinishAnimation());
		
		// Cleared before the award sequence starts, so a cancel left over from an earlier results
		// screen does not stop this one.
		Statics.stopAwardBugsAnim = false;
		
		// An active or paused recording is ended first, with half a second to settle, before the
		// results graphics are built.
		if (Kamcord.IsEnabled())		
			if (Kamcord.IsRecording() || Kamcord.IsPaused()){
				ForceFinishKamcord();	
				yield return new WaitForSeconds(0.5f);
			}	
				
		//delete object bugs
		caughtBugsSpawner.GetComponent<GUI_Star>().DeleteMyBugs();
		foreach(GUI_Star finishedStar in finishedStars)
			finishedStar.DeleteMyBugs(); //restore starts to not gained graphic
			
		//delete awarded bugs
		UberManager.awardedBugsGos.Clear();
		// Both awarded lists are emptied together, because MoveAwardedBug and
		// AddRemainingAwardedSpecies index awardedSpecies with positions taken from
		// awardedBugsGos. The two lists must keep the same length and order.
		UberManager.awardedSpecies.Clear();
		
		//set the finished menu coordinates of visible gui bugs to look at
		UberManager.bugsLookAt = guiBugsLookAt;
		
		//instantiate the bugs ready to flurry from star to box		
		caughtBugsSpawner.GetComponent<GUI_Star>().SetCaughtBugsGraphics();				
		
		//award bug graphics to stars
		int starsGained = AwardStarsBugs(caughtInPlaythroughNo, seenScriptedTut);		
		
		// The storage hint hand stays hidden until the award animation has finished during a
		// scripted tutorial.
		storageTutHand.SetActive(false);
		
		//start fade animations
		foreach(GameObject finishButton in finishButtons)
			finishButton.SetActive(true);
			
		finishedScoreParent.SetActive(true);
		
		if (seenScriptedTut == false)
			bestScore.gameObject.SetActive(false);
		else
			bestScore.gameObject.SetActive(true);	
		
		// The children of the first finish button and the storage widget are dimmed to 40% alpha.
		// They return to full alpha only after pauseFinishMenu has cleared.
		foreach(Transform finishButton in finishButtons[0].transform){
			Color finishButtonColor = finishButton.gameObject.GetComponent<UIWidget>().color;
			finishButtonColor.a = 0.4f;
			finishButton.gameObject.GetComponent<UIWidget>().color = finishButtonColor;
		}
		
		Color storageColor = storageAtFinished.gameObject.GetComponent<UIWidget>().color;
		storageColor.a = 0.4f;
		storageAtFinished.gameObject.GetComponent<UIWidget>().color = storageColor;
		
		// The label is reset to a red "0" here and again after the container switch, so it reads 0
		// while the menu fades in.
		caughtBugsLabel.text = "0";
		UIWidget caughtBugsWidget = caughtBugsLabel.gameObject.GetComponent<UIWidget>();
		caughtBugsWidget.color = Color.red;
	
		
		//open the finish menu
		yield return StartCoroutine(SwitchContainers((int)Containers.Finished, +1));
				
		
		//delete tutorial icons
		GameObject gameplayObj = GameObject.Find("__Gameplay");
			
		// The gameplay object may be absent, in which case there are no tutorial icons to reset.
		if (gameplayObj != null)
			GameObject.Find("__Gameplay").GetComponent<TutorialManager>().ResetTutorialIcons();
				
		StopNeekoDiscoDancingConsequences();
		
		DeleteHiddenGuiBugs();
		
		tutorialLbl.SetActive(false);
		
		caughtBugsLabel.text = "0";
		caughtBugsWidget.color = Color.red;
		
		// With zero caught bugs the count-up is skipped and the label stays at the red "0".
		if (caughtInPlaythroughNo > 0){					
			float caughtBugsCurrent = 0;
			int caughtBugsLastTime = 0;
			float bugsCountPitch = 0.9f;
			
			// count up the total caught bugs
			while (caughtBugsCurrent < caughtInPlaythroughNo){
				
				// Counts at 10 per second of real time, so 7 caught bugs take about 0.7 s. Each
				// new whole number plays a tick whose pitch starts at 0.9 and rises by 0.025, so
				// the seventh tick plays at 1.05.
				caughtBugsCurrent += RealTime.deltaTime * 10;
				
				int caughtBugsCurrentInt = Mathf.FloorToInt(caughtBugsCurrent);
				
				//PlaySFX if the caught bugs are incremented
				if (caughtBugsCurrentInt != caughtBugsLastTime){
					
					caughtBugsLastTime = (int) caughtBugsCurrent;
					SoundManager.PlaySFX(SoundManager.Load("cancel_41_bugselect"),1 ,bugsCountPitch);
					bugsCountPitch += 0.025f;
					
					caughtBugsLabel.text = caughtBugsCurrentInt.ToString();
				}				
				
				// The label is red below 5, yellow from 5 up to below 10, and green otherwise. For
				// example, 7 caught ends yellow and 10 caught ends green.
				if (caughtBugsCurrentInt < 5)
					caughtBugsWidget.color = Color.red;
				else if (caughtBugsCurrentInt >= 5 && caughtBugsCurrent < 10)
					caughtBugsWidget.color = Color.yellow;
				else
					caughtBugsWidget.color = Color.green;
												
				
				yield return null;
			}
		}
				
		
		// The time count-up starts only after the bug count has finished.
		yield return StartCoroutine(timeCounter.CountTime());

		if (seenScriptedTut == true)
			bestScore.CheckBestScore();
			
			
		yield return new WaitForSeconds(0.6f);
			
		//award star bugs
		for (int finishStarNo = 0; finishStarNo < starsGained; finishStarNo++){
			
			// Iterations skipped by a cancel cost no wait, so a cancel ends the star reveal at
			// once. Stars are revealed in index order, 0.3 s apart.
			if (Statics.stopAwardBugsAnim == false){ // to cancel this animation when we leave menu			
				SoundManager.PlaySFX(SoundManager.Load("Bell Ding"),1 ,1);				
				finishedStars[finishStarNo].StarGained();
	
				yield return new WaitForSeconds(0.3f);
			}					
		}		

		//Finish endings
		if (starsGained < 2)
			SoundManager.PlaySFX(SoundManager.Load("Fail"),0.9f,0.9f);
		else if (starsGained > 1 && starsGained <= 3)
			SoundManager.PlaySFX(SoundManager.Load("Good luck instant"),0.9f,1);
		else if (starsGained > 3)
			SoundManager.PlaySFX(SoundManager.Load("Victory"),0.9f,1);
			
		// The ending sound follows the star count: fewer than 2 stars plays "Fail", 2 or 3 plays
		// "Good luck instant", and 4 or 5 plays "Victory". An interstitial is then tried.
		TryInterstitial();
			
		yield return new WaitForSeconds(0.25f);		
		
		// From here the finish buttons respond again.
		Statics.GUI_Controllable++;
				
		//pause
		while(pauseFinishMenu)			
			yield return null;					
				
		//show all bug storage items
		foreach(Transform finishButton in finishButtons[0].transform){
			Color finishButtonColor = finishButton.gameObject.GetComponent<UIWidget>().color;
			finishButtonColor.a = 1;
			finishButton.gameObject.GetComponent<UIWidget>().color = finishButtonColor;
		}
		
		storageColor = storageAtFinished.gameObject.GetComponent<UIWidget>().color;
		storageColor.a = 1;
		storageAtFinished.gameObject.GetComponent<UIWidget>().color = storageColor;
		
		//wait for 1 second
		float timer = 1;
		// Waits up to one second of real time, ending early on a cancel or on Statics.stopWhiles.
		while(timer >= 0 && Statics.stopAwardBugsAnim == false && Statics.stopWhiles == false){
			timer -= RealTime.deltaTime;
			yield return null;
		}
						
		//animate bugs
		if (Statics.stopAwardBugsAnim == false){
			// The stat is set only when the award animation was not cancelled. A cancelled first
			// finish therefore keeps the five-star tutorial path for the next finish.
			if (UberManager.stats[(int) Stat.everSeenScriptedTutorial] == 0)
				UberManager.stats[(int) Stat.everSeenScriptedTutorial] = 1;
			
			yield return StartCoroutine(AnimateAwardedBugs());
			
			if (Statics.scriptedTutorialActive == true){
				storageTutHand.SetActive(true);
			}
		}
		
		// After a cancel, the species of awarded bug objects still present are stored directly,
		// while storage has room.
		if (Statics.stopAwardBugsAnim == true)
			AddRemainingAwardedSpecies();
			
		
		//save bugs
		UberManager.SaveStats();
		
		//check ini AdManager is exist
		if (GameObject.Find("AdManager") != null)
			GameObject.Find("AdManager").SendMessage("CheckAvailability");
	}
	
	public virtual int AwardStarsBugs(int caughtInPlaythroughNo, bool seenScriptedTut)
	{
		// Picks a star count from 0 to 5. It calls SetAwardedBugsGraphics on every finished star,
		// then AwardBugs on that many leading stars, so the five-star branches need at least five
		// entries in finishedStars. Since && binds tighter than ||, each condition below is a list
		// of alternative caught-count and time pairs, tested against redLimit, orangeLimit and
		// greenLimit.
		int starsGained = 0;
		
		GUI_Star finishStar = null;
		
		// Before the scripted tutorial is seen, bonus species are added and all stars are awarded,
		// regardless of catches or time.
		if (seenScriptedTut == false){
			AwardScriptedBonusSpecies();
			
			foreach(GUI_Star _finishStar in finishedStars){
				finishStar = _finishStar;
				finishStar.SetAwardedBugsGraphics();
			}
				
			//give 5 bahtang
			starsGained = 5;
			
			foreach(GUI_Star _finishStar in finishedStars){
				finishStar = _finishStar;
				finishStar.AwardBugs();
			}				
			
			return starsGained;
		}		
		
		//set awarded bugs graphics
		foreach(GUI_Star _finishStar in finishedStars){
			finishStar = _finishStar;
			finishStar.SetAwardedBugsGraphics();
		}
		
		//give 0-1-2-3-4-5 bahtang
		if (caughtInPlaythroughNo == 0 || caughtInPlaythroughNo < 10 && Statics.secondsPlayed > Statics.redLimit){
			// One star for no catches at all, or for fewer than 10 caught once secondsPlayed is
			// over redLimit. For example, 7 caught after redLimit gives 1 star.
			starsGained = 1;
			
			finishedStars[0].AwardBugs();
		}
		else if (caughtInPlaythroughNo < 5 && Statics.secondsPlayed <= Statics.redLimit || //first if
				 caughtInPlaythroughNo >= 5 && caughtInPlaythroughNo < 10 && Statics.secondsPlayed <= Statics.redLimit && Statics.secondsPlayed > Statics.greenLimit ||
				 caughtInPlaythroughNo == 10 && Statics.secondsPlayed > Statics.redLimit //if all caught
				 ){
			// Two stars for three cases: fewer than 5 caught within redLimit; 5 to 9 caught
			// between greenLimit and redLimit; or all 10 caught but after redLimit.
			starsGained = 2;
			
			finishedStars[0].AwardBugs();
			finishedStars[1].AwardBugs();
		}		
		else if (caughtInPlaythroughNo >= 5 && caughtInPlaythroughNo < 8 && Statics.secondsPlayed <= Statics.greenLimit ||	//first if	
				 caughtInPlaythroughNo == 10 && Statics.secondsPlayed <= Statics.redLimit && Statics.secondsPlayed > Statics.orangeLimit
				)//first if
		{
			// Three stars for 5 to 7 caught within greenLimit, or for all 10 caught after
			// orangeLimit but within redLimit.
			starsGained = 3;
			
			finishedStars[0].AwardBugs();
			finishedStars[1].AwardBugs();	
			finishedStars[2].AwardBugs();
		}
		else if ((caughtInPlaythroughNo == 10 && Statics.secondsPlayed <= Statics.orangeLimit && Statics.secondsPlayed > Statics.greenLimit) || //if all caught
			(caughtInPlaythroughNo >= 8 && caughtInPlaythroughNo < 10 && Statics.secondsPlayed <= Statics.greenLimit) //first if
			) //first if			
		{
			// Four stars for all 10 caught between greenLimit and orangeLimit, or for 8 or 9
			// caught within greenLimit.
			starsGained = 4;
			
			finishedStars[0].AwardBugs();
			finishedStars[1].AwardBugs();	
			finishedStars[2].AwardBugs();	
			finishedStars[3].AwardBugs();
		}
		else if (caughtInPlaythroughNo == 10 && Statics.secondsPlayed <= Statics.greenLimit)		
		{
			// Five stars need all 10 caught within greenLimit.
			starsGained = 5;
			
			finishedStars[0].AwardBugs();
			finishedStars[1].AwardBugs();	
			finishedStars[2].AwardBugs();	
			finishedStars[3].AwardBugs();	
			finishedStars[4].AwardBugs();
		}
		
		// When no branch matches, starsGained stays 0 and no star is given bugs.
		return starsGained;
		
	}
	
	public virtual IEnumerator AnimateAwardedBugs()
	{
		// Reveals the awarded bugs in list order. Bugs whose index is below
		// UberManager.caughtInPlaythroughNo fade in through an awaited Fade coroutine, and later
		// ones wait only a short timer. Each shown bug then flies to storage through
		// MoveAwardedBug, so earlier flights overlap later reveals. Null entries are skipped and
		// never moved.
		if (Statics.stopAwardBugsAnim == false){
			UberManager.bugsLookAt = guiBugsLookAt;
			GameObject awardedBug = null;
			
			//forbid input
			Statics.canControl--;
			
			
			for (int bugNo = 0; bugNo < UberManager.awardedBugsGos.Count; bugNo++){
				if (Statics.stopAwardBugsAnim == false){
					awardedBug = null;
					//make the bug visible and play it around
					if (UberManager.awardedBugsGos[bugNo] != null){
						awardedBug = UberManager.awardedBugsGos[bugNo];
						// The bug is made fully visible, with wings, at sprite depth 1 and
						// unlinked, before its sound and particles play.
						Bug awardedBugClass = (Bug) awardedBug.GetComponent(typeof(Bug));
						awardedBugClass.WingsVisible(true);
						awardedBugClass.ConnectActivate(false);
						awardedBugClass.Transparent(1);
						awardedBugClass.SetSpriteDepth(1);
						
						float randomPitch = Random.Range(1,1.4f);						
						SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"),1 ,randomPitch);
					
						//emmit the particles
						awardedBugClass.AwardedBugParticles();
					
						//wait 0.17
						float timer = 0.175f;
						
						if (bugNo < UberManager.caughtInPlaythroughNo) 			
							yield return StartCoroutine(awardedBugClass.Fade(1, 7.5f, false));
						else//wait according to timer
							while(timer > 0 && Statics.stopAwardBugsAnim == false){
								timer -= RealTime.deltaTime;
								yield return null;				
							}
					}
					
					//ηα τραβαμε το bug στη συσλοθηκη, μαζι ορισμενη χρονικα περια της εμφανισης του
					// The last flight is waited for, so that FinishPlay saves the storage with every bug in it.
					if (awardedBug && bugNo == UberManager.awardedBugsGos.Count - 1)
						yield return StartCoroutine(MoveAwardedBug(awardedBug, bugNo));
					else if (awardedBug)
						StartCoroutine(MoveAwardedBug(awardedBug, bugNo));
				}
			}
		
			Statics.canControl++;
		}
			
	}
	
	public virtual IEnumerator MoveAwardedBug(GameObject awardedBug, int awardedIndex)
	{
		// Flies one bug to the storage widget, then stores its species if there is room, or hands
		// the bug to RejectAwardedBug if not. Input is blocked for the whole flight.
		Statics.canControl--;
		Vector3 initialScale = new Vector3();
		
		if (Statics.stopAwardBugsAnim == false){
			Vector3 initialPos = awardedBug.transform.position;
			initialScale = awardedBug.transform.localScale;
				
			Vector3 toPos = new Vector3(storageAtFinished.position.x, storageAtFinished.position.y, awardedBug.transform.position.z);
			Vector3 toScale = Vector3.one * 72;	
			
			float lerp = 0;
			
			// lerp grows by 2.3 per second of real time, so a flight lasts about 0.43 s. Position
			// moves toward the storage point, keeping the bug's own z, and scale grows toward 72.
			while (lerp <= 1 && Statics.stopWhiles == false && Statics.stopAwardBugsAnim == false){
				
				lerp += RealTime.deltaTime * 2.3f;
				awardedBug.transform.position = Vector3.Slerp(initialPos, toPos, lerp);
				awardedBug.transform.localScale = Vector3.Slerp(initialScale, toScale, lerp);	
	
				yield return null;
			}				
		}		
		
		//Add bug in ui
		if (Statics.stopWhiles == false && Statics.stopAwardBugsAnim == false){
			
			float randomPitch = 1;

			// Storage is full once caughtSpecies.Count reaches Statics.storageLimit. For example,
			// with a limit of 30 and 29 stored, this bug fits and the next one is rejected.
			if (UberManager.caughtSpecies.Count < Statics.storageLimit){
			
				if (UberManager.awardedSpecies[awardedIndex] != null){
					
					// Setting the slot to null marks the species as stored, and the null check
					// above keeps the same slot from being added twice.
					UberManager.awardedSpecies[awardedIndex] = null;
					UberManager.caughtSpecies.Add(
						((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef
					);
					
					UberManager.AddToSmallestColumn(((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef);	
					UpdateStorageLabels();				
				}							
			
				// The flown bug object is destroyed even when its slot was already empty; only the
				// storage shake and sound follow.
				Object.Destroy(awardedBug);
				
				ShakeStorage();
				
				//play sfx: shake storage
				randomPitch = Random.Range(0.85f, 1.15f);						
				SoundManager.PlaySFX(SoundManager.Load("popup_close_15_storage"),1 ,randomPitch);						
			}
			else{
				// The rejected bug shrinks to 80% of its scale before the flight. The reject sound
				// uses the unchanged pitch of 1.
				awardedBug.transform.localScale = initialScale * 0.8f;
			
				StartCoroutine(RejectAwardedBug(awardedBug));
				
				//play sfx: rejected
				SoundManager.PlaySFX(SoundManager.Load("poing_03"),1 ,randomPitch);
			}
		}
		
		// On a cancel, the bug is destroyed here, since neither storage nor rejection takes it.
		if (awardedBug != null && Statics.stopAwardBugsAnim == true)
			Object.Destroy(awardedBug);
					
		Statics.canControl++;
	}
	
	public virtual IEnumerator RejectAwardedBug(GameObject rejectedBug)
	{
		//Instead of deleting rejected awarded bug - do this
		//Fly the awarded bug in the rejection triangle
		Statics.canControl--;
	
		// Input stays blocked until the rejecter animation ends or the award sequence is
		// cancelled.
		ShakeRejectStorage();
			
		GameObject bugRejecterFinished = bugRejectersFinished[0];
		// This takes the last rejecter whose animation is not running. If all of them are playing,
		// the first one is started again.
		foreach(GameObject bugRejecter in bugRejectersFinished)
			if (bugRejecter.animation.isPlaying == false)
				bugRejecterFinished = bugRejecter;			
		
		Animation bugRejecterAnim = (Animation) bugRejecterFinished.GetComponent(typeof(Animation));		
		
		// Stop and Rewind before Play restart the clip from its first frame, even when the chosen
		// rejecter is already playing.
		bugRejecterAnim.Stop();
		bugRejecterAnim.Rewind();
		bugRejecterAnim.Play();			
			
		while(bugRejecterAnim.isPlaying == true && Statics.stopAwardBugsAnim == false){
			// Each frame the bug copies the rejecter's x, then its y, and keeps its own z, so it
			// rides along with the animated rejecter.
			rejectedBug.transform.position = new Vector3(bugRejecterFinished.transform.position.x, rejectedBug.transform.position.y, rejectedBug.transform.position.z);
			rejectedBug.transform.position = new Vector3(rejectedBug.transform.position.x, bugRejecterFinished.transform.position.y, rejectedBug.transform.position.z);
			
			yield return null;
		}
		
		//revert popup close animation
		bugRejecterAnim.Stop();
		// Rewinding after the loop leaves the rejecter at its first frame, ready for the next
		// rejected bug.
		bugRejecterAnim.Rewind();

		if (rejectedBug != null)
			Object.Destroy(rejectedBug);
		
		Statics.canControl++;
	}
	
	public virtual void AddRemainingAwardedSpecies()
	{
		//add the visible species in storage for the rest of the species that have not time to fade in
		for (int awardedIndex = 0; awardedIndex < UberManager.awardedBugsGos.Count; awardedIndex++){
			
			if (UberManager.awardedBugsGos[awardedIndex] != null){
					// Species that no longer fit are not added and keep their awardedSpecies slot.
					// Each added species is also placed in the smallest storage column.
					if (UberManager.caughtSpecies.Count < Statics.storageLimit){
						UberManager.caughtSpecies.Add(
							((Bug)UberManager.awardedBugsGos[awardedIndex].GetComponent(typeof(Bug))).mySpeciesDef
						);
						UberManager.AddToSmallestColumn(((Bug)UberManager.awardedBugsGos[awardedIndex].GetComponent(typeof(Bug))).mySpeciesDef);
						UpdateStorageLabels();			
				
						UberManager.awardedSpecies[awardedIndex] = null;
					}
			}
		}
	}

	//when R button is pressed
	public virtual void Restart()
	{
		// Restarting from the results screen sets the cancel flag that every award coroutine
		// checks.
		if (currentContainerIndex == (int) Containers.Finished)
			Statics.stopAwardBugsAnim = true;

		GameObject.Find("_Lights").transform.parent = null;	//throw the lights out of their tank
		
		if (Statics.scriptedTutorialActive == true){
			storageTutHand.SetActive(false);
			Statics.scriptedTutorialActive = false;
		}
		
		// From the pause menu, time and sound come back as they do in Home.
		Time.timeScale = 1;
		SoundManager.UnPause();
		StartCoroutine(StartGame());
		// Restart raises canControl once before the GUI view is switched to none.
		Statics.canControl++;
		
		SwitchGuiViewToNone();
	}
	
	//when ESC is pressed go to previous menu OR if you are at systems EXIT items
	public virtual IEnumerator Back()
	{		

		//overide the other behavior
		if (currentContainerIndex == (int) Containers.Storage){

			// if not going back to game but quit play --> cancel recording (without saving the video)
			if (menuIndexSequence[menuIndexSequence.Count - 2] != (int) Containers.InGame){				
				// The entry before last in menuIndexSequence names the container to go back to, so
				// the branches that read it need at least two entries. Leaving Storage for
				// anything other than InGame ends the recording.
				ForceFinishKamcord();				
			//else if back to game ready for uploading and viewing					
			}
			else if (Kamcord.IsRecording()){
				// Returning to the game while recording marks that the monster was recorded.
				UberManager.kamcordDidRecordMonster = true;										
			}

			UberManager.visibleGuiBugs.Clear();

			HideNoCombo();
			
			HideItemTutMessage();

			//can't go back to pause
			Statics.canControl--;
			Statics.GUI_Controllable--;
			
			FadeGuiBugs();
			FadeGuiBugCoins();
			
			if (Statics.playingBugsDiscoDance)
				StopBugsDiscoDance();
				
			// Unity's -2 is SleepTimeout.SystemSetting, which hands screen sleep back to the
			// device once play is left. The Pause branch sets -1, NeverSleep, as play resumes.
			if (menuIndexSequence[menuIndexSequence.Count - 2] != (int) Containers.InGame)
				Screen.sleepTimeout = -2;
							
			// Coming back to a results screen, Storage hides the finish widgets and goes on to
			// Home. It raises GUI_Controllable but leaves canControl as it is, and skips the save
			// and rate prompt below.
			if (menuIndexSequence[menuIndexSequence.Count - 2] == (int) Containers.Finished){
				
				finishedScoreParent.SetActive(false);
				
				foreach(GameObject finishButton in finishButtons)
					finishButton.SetActive(false);					
														
					
				yield return StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));				
				bugScrollBar.gameObject.SetActive(true);
				
				menuContainers[(int) Containers.Background].GetComponent<GUI_Background>().ToMainBackground();
				
				//delete all gui bugs 
				DeleteGuiBugs();			
			
				//delete uncollected gui items at storage
				UberManager.RemoveCollected();			
			
				Statics.atBugsMenu = false;
				UpdateStorageLabels();				
			
				Statics.GUI_Controllable++;
				StartCoroutine(Home());
				
				yield break;
			}
			
			//switch containers
			yield return StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));
			
			menuContainers[(int) Containers.Background].GetComponent<GUI_Background>().ToMainBackground();
			bugScrollBar.gameObject.SetActive(true);
			
			//delete all gui bugs 
			DeleteGuiBugs();			
			
			//delete uncollected gui items at storage
			UberManager.RemoveCollected();			
			
			Statics.atBugsMenu = false;
			// Stats are saved after uncollected storage items are removed, so the saved storage
			// matches what is shown.
			UberManager.SaveStats();
			UpdateStorageLabels();
			
			//can go back to pause
			Statics.canControl++;
			Statics.GUI_Controllable++;
			
			//rate us
			//if part of monsters are cleared then show us rate prompt
			//once every version stated at uniRate script
			if (menuIndexSequence[menuIndexSequence.Count - 1] == (int) Containers.MainMenu && justCleared == true)
			{
				// The prompt appears only after returning to MainMenu from a just-cleared run.
				// totalClearedTimes must round to 2 or more, this version must not yet be rated,
				// and the build must allow rating.
				if (Mathf.Round(UberManager.stats[(int) Stat.totalClearedTimes]) > 1 && UniRate.Instance.ratedThisVersion == false
						&& UberManager.buildInfo.rate == true) //dont rate when game is trial
					UniRate.Instance.PromptIfNetworkAvailable();
			}
	
			justCleared = false;
		}
		
		//if in the InGame then open the pause menu
		else if (currentContainerIndex == (int) Containers.InGame){				
			
			// Inside customization, back closes that menu instead of pausing.
			if (Statics.inCustomizationMenu == true)
				ToggleCustomizationMenu();
			else
				StartCoroutine(Pause());
		}
				
		//if in the MainMenu then quit the game		
		else if (currentContainerIndex == (int) Containers.MainMenu){
			// The yes button of the confirmation prompt is set to the QuitApp command, and no is
			// set to Back.
			SetRusr(GUI_LabelReader.labels[(int) LabelText.QuitGame], "QuitApp", "Back");
		}
				
		//if in Pause then back to game
		else if (currentContainerIndex == (int) Containers.Pause){	
			Screen.sleepTimeout = -1;
			Time.timeScale = 1;	
			
			yield return StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));
			
			// Sound is unpaused and input restored only after the container switch has finished.
			SoundManager.UnPause();
			
			//can go back to pause
			Statics.canControl++;	

			ResumeKamcord();	
			
			UnpauseNeekoDiscoDance();	
		}
		
		else if (currentContainerIndex == (int) Containers.Finished){
			// Back from the results screen goes Home without touching the award flags.
			justCleared = false;
			StartCoroutine(Home());					
		}
		
		//if in loading then don't go back
		else if (currentContainerIndex == (int) Containers.Loading){
			// Back is ignored while loading or in the quality check.
			yield break;
		}		
		else if (currentContainerIndex == (int) Containers.QualityCheck){
			yield break;
		}
		else if (currentContainerIndex == (int) Containers.Rate){
			CancelRate();
		}
		else if (currentContainerIndex == (int) Containers.ItemStore){
			// Leaving the item store saves stats before switching back.
			HideItemMessage(0);
			UberManager.SaveStats();
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));
			
			HideNoCoins();
		}	
		else if (currentContainerIndex == (int) Containers.GemStore){
			HideKamcordShareInstructions();	
			
			HideGotGems();
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));
			
			HideNoCoins();
			
			//check ini AdManager is exist
			if (GameObject.Find("AdManager") != null)
				GameObject.Find("AdManager").SendMessage("CheckAvailability");
		}
		else if (currentContainerIndex == (int) Containers.CrossPromo){
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));			
			
			// Clearing pauseFinishMenu lets a waiting FinishPlay move past its pause loop.
			pauseFinishMenu = false;
		}				
		else{//change container to the previous in the index sequence
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));
			
			HideNoCoins();
		}
	}
	
	public virtual void QuitApp()
	{
		Application.Quit();
	}
	
	//hides ui
	public virtual void HideGUI()
	{
		// The in-game buttons live on the GUI_IngameBtnsSetter under Panel_InGame; these wrappers
		// only forward to it.
		menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame").GetComponent<GUI_IngameBtnsSetter>().HideGUI();
	}
	
	public virtual void ToggleCustomizationMenu()
	{
		// The setter's coroutines are started on this component, so in Unity they run with this
		// GUI_Control's lifetime rather than the setter's.
		StartCoroutine(menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame").GetComponent<GUI_IngameBtnsSetter>().ToggleCustomizationMenu());
	}
	
	public virtual void SwitchToSkinCustomization()
	{
		StartCoroutine(menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame").GetComponent<GUI_IngameBtnsSetter>().SwitchToSkinCustomization());
	}
	
	public virtual void SwitchToColor_1_Customization()
	{
		StartCoroutine(menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame").GetComponent<GUI_IngameBtnsSetter>().SwitchToColor_1_Customization());
	}
	
	public virtual void SwitchToColor_2_Customization()
	{
		StartCoroutine(menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame").GetComponent<GUI_IngameBtnsSetter>().SwitchToColor_2_Customization());
	}
	
	public virtual void SwitchToColor_3_Customization()
	{
		StartCoroutine(menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame").GetComponent<GUI_IngameBtnsSetter>().SwitchToColor_3_Customization());
	}
	
	public virtual void SwitchToColor_Eye_Customization()
	{
		StartCoroutine(menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame").GetComponent<GUI_IngameBtnsSetter>().SwitchToColor_Eye_Customization());
	}
	
	#region Rusr
	
	//set the text of the recYO so
	//the rusr messages/headers		
	public virtual void SetRusr(string rusrText, string rusrCommand, int rusrArgument, string backCommand)
	{
		// Fills the shared confirmation container with the label text, the command name the yes
		// button fires, an argument for it, and the command for the no button. It then opens the
		// rSUR container.
		rusrLabel.text = rusrText;
		
		rusrYes.@event = rusrCommand;

		if (rusrArgument != null){
			rusrYes.sendArgument = true;
			rusrYes.argument = rusrArgument;
		}
		else
			rusrYes.sendArgument = false;
		
		
		rusrNo.@event = backCommand;
		
		//switch to prompt recYO menu
		StartCoroutine(SwitchContainers((int)Containers.rSUR, +1));
	}
	
	public virtual void SetRusr(string rusrText, string rusrCommand, string backCommand)
	{
		// Without an argument, sendArgument is switched off so a value left from an earlier prompt
		// is not sent.
		rusrLabel.text = rusrText;
		
		rusrYes.@event = rusrCommand;
		rusrYes.sendArgument = false;
		
		rusrNo.@event = backCommand;
		
		//switch to prompt recYO menu
		StartCoroutine(SwitchContainers((int)Containers.rSUR, +1));
	}
	
	#endregion
	
	#region Tutorial
	
	public virtual void DeactivateTutorialAtStart()
	{
		//gui
		menuContainers[(int) Containers.InGame].GetComponent<GUI_Container>().myPanels[1].SetActive(false);
		// Panel 1 of the InGame container holds the tutorial. Hiding it and resetting
		// tutorialSwitch to tutMain leaves the tutorial ready to reopen at its main view.
		Statics.tutorialActive = false;
		tutorialSwitch.DeactivateAll();
		tutorialSwitch.SwitchTut(tutorialSwitch.tutMain);
	}
	
	public virtual IEnumerator ForceTutorial()
	{
		// Blocks input for half a second, then shows the tutorial panel, records everSeenTutorial
		// and switches to the main GUI view.
		Statics.canControl--;
		
		yield return new WaitForSeconds(0.5f);
		
		menuContainers[(int) Containers.InGame].GetComponent<GUI_Container>().myPanels[1].SetActive(true);
		UberManager.stats[(int) Stat.everSeenTutorial] = 1;
		Statics.tutorialActive = true;		
		SwitchGuiViewToMain();
		
		Statics.canControl++;
	}
	
	public virtual void Tutorial()
	{
		// Toggles the tutorial. Opening it records everClickedTutorial, and closing it also hides
		// tutorialHand.
		if (Statics.tutorialActive == false){
			menuContainers[(int) Containers.InGame].GetComponent<GUI_Container>().myPanels[1].SetActive(true);
			UberManager.stats[(int) Stat.everClickedTutorial] = 1;
			Statics.tutorialActive = true;						
		}
		else{
			menuContainers[(int) Containers.InGame].GetComponent<GUI_Container>().myPanels[1].SetActive(false);
			tutorialHand.SetActive(false);
			Statics.tutorialActive = false;
		}
	}
	
	public virtual void SwitchGuiViewToScriptedTutorial_Arm()
	{
		// Each scripted view shows the tutorial panel before selecting its own sub-view.
		menuContainers[(int) Containers.InGame].GetComponent<GUI_Container>().myPanels[1].SetActive(true);		
		tutorialSwitch.SwitchTut(tutorialSwitch.tutScriptedArm);
	}
	
	public virtual void SwitchGuiViewToScriptedHead()
	{
		menuContainers[(int) Containers.InGame].GetComponent<GUI_Container>().myPanels[1].SetActive(true);		
		tutorialSwitch.SwitchTut(tutorialSwitch.tutScriptedHead);
	}
	
	public virtual void SwitchGuiViewToScriptedPolyps()
	{
		menuContainers[(int) Containers.InGame].GetComponent<GUI_Container>().myPanels[1].SetActive(true);		
		tutorialSwitch.SwitchTut(tutorialSwitch.tutScriptedPolyps);
	}
	
	public virtual void SwitchGuiViewToMouth()
	{
		// The mouth view is skipped while the scripted tutorial is active.
		if (Statics.scriptedTutorialActive == false)
			tutorialSwitch.SwitchTut(tutorialSwitch.tutMouth);
	}
	
	#endregion
}
