/*
 * Drives three menu behaviours of the GUI controller: random blinks and glances by the visible
 * bugs while the bugs menu is open, a rating prompt that opens the Rate container, and the
 * thank-you sequence shown after the player agrees to rate. The rating parts share
 * Statics.promptedRating. CheckRatePrompts sets it before switching to Rate, and ThankYouRoutine
 * clears it once the rate request has been sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public partial class GUI_Control : MonoBehaviour {
	
	IEnumerator BlinkBugs(){
		// The loop stops as soon as the menu closes or the list empties. A null entry skips the
		// animation but still waits.
		while(Statics.atBugsMenu && UberManager.visibleGuiBugs.Count > 0){
			int randBugIndex = UnityEngine.Random.Range(0, UberManager.visibleGuiBugs.Count);
			int behaviourNo = NGUITools.RandomRange(0, 3);
			if(UberManager.visibleGuiBugs[randBugIndex] != null){
				if(behaviourNo == 0)
					StartCoroutine(UberManager.visibleGuiBugs[randBugIndex].GetComponent<Bug>().Blink());
				else if(behaviourNo ==1)
					StartCoroutine(UberManager.visibleGuiBugs[randBugIndex].GetComponent<Bug>().LookLeft());
				else if(behaviourNo ==2)
					StartCoroutine(UberManager.visibleGuiBugs[randBugIndex].GetComponent<Bug>().LookRight());
				else if(behaviourNo == 3)
					StartCoroutine(UberManager.visibleGuiBugs[randBugIndex].GetComponent<Bug>().LookLeftRight());
			}
			// The pause shrinks as more bugs are visible: 12 bugs give (60-12)/72 ≈ 0.67 s. At 60
			// or more bugs the countdown is skipped and only a frame passes.
			float randWait = (60-UberManager.visibleGuiBugs.Count)/72.0f;
			while(randWait>0){
				randWait-=RealTime.deltaTime;
				yield return null;
			}
			yield return null;
		}
	}
	
	IEnumerator CheckRatePrompts(){
		print("PROMPTING FOR RATING");
		if(Statics.promptedRating == false && 
            currentContainerIndex != (int)Containers.Storage && 
            currentContainerIndex != (int)Containers.InGame && 
            currentContainerIndex != (int)Containers.Monsters && 
            currentContainerIndex != (int)Containers.Loading && 
            currentContainerIndex != (int)Containers.QualityCheck && 
            currentContainerIndex != (int)Containers.rSUR && 
            currentContainerIndex != (int)Containers.Pause && 
            UberManager.buildInfo.rate){
			// The flag is set before the switch starts, so a call that arrives during the
			// transition does not open Rate a second time.
			Statics.promptedRating = true;
			yield return StartCoroutine(SwitchContainers((int)Containers.Rate, 1));
		}
	}	

	public IEnumerator ThankYouRoutine(){
		// Input is blocked for the 2 s thanks and restored right after the switch back starts, not
		// after it finishes.
		Statics.GUI_Controllable--;
		SoundManager.PlaySFX(SoundManager.Load("Neeko_Yeah"), 0.85f, 1);
		((GUI_RateDialog)((GUI_Container)menuContainers[(int)Containers.Rate].GetComponent(typeof(GUI_Container))).myPanels[0].GetComponent(typeof(GUI_RateDialog))).SayThanks();
		yield return new WaitForSeconds(2);
		UniRate.Instance.SendMessage("UniRateUserWantToRate");
		Statics.promptedRating = false;
		// Returns to the menu shown before Rate, which is the second-to-last entry of
		// menuIndexSequence, so the list needs at least two entries.
		StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2], -1));
		Statics.GUI_Controllable++;
	}
}
