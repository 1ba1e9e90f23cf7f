/*
 * Keeps at most one tutorial object active. Switching hides currentTut, stores it as previousTut
 * and shows the new one, while switching to the tutorial already current does nothing. Passing
 * null just hides the current tutorial. DeactivateAll hides every tutorial and clears currentTut
 * but leaves previousTut unchanged.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class GUI_AllTutorials : MonoBehaviour
{
	public GameObject tutMain;
	public GameObject tutMouth;
	public GameObject tutHead;
	public GameObject tutFootL;
	public GameObject tutFootR;
	public GameObject[] eyeTuts;
	public GameObject tutBug;
	public GameObject tutScriptedArm;
	public GameObject tutScriptedHead;
	public GameObject tutScriptedPolyps;
	public GameObject currentTut;
	public GameObject previousTut;
	
	public void SwitchTut (GameObject switchTo)
	{
		if (currentTut != switchTo)
		{
			previousTut = currentTut;
			if (currentTut)
				currentTut.SetActive(false);
			
			currentTut = switchTo;
			
			if (currentTut)
				currentTut.SetActive(true);
		}
	}
	
	public void SwitchTutEye (int eyeIndex)
	{
		// An index past the end of eyeTuts is ignored.
		if (eyeTuts.Length > eyeIndex)
		{
			if (currentTut != eyeTuts[eyeIndex])
			{
				previousTut = currentTut;
				if (currentTut)
					currentTut.SetActive(false);
				
				currentTut = eyeTuts[eyeIndex];
				
				if (currentTut)
					currentTut.SetActive(true);
			}
		}
	}
	
	public void DeactivateAll ()
	{
		if (tutMain) tutMain.SetActive(false);
		if (tutMouth) tutMouth.SetActive(false);
		if (tutHead) tutHead.SetActive(false);
		if (tutFootL) tutFootL.SetActive(false);
		if (tutFootR) tutFootR.SetActive(false);
		if (tutScriptedArm) tutScriptedArm.SetActive(false);
		if (tutScriptedHead) tutScriptedHead.SetActive(false);
		if (tutScriptedPolyps) tutScriptedPolyps.SetActive(false);
		if (tutBug) tutBug.SetActive(false);
			
		foreach (var eT in eyeTuts)
			eT.SetActive(false);
		
		currentTut = null;
	}

}
