/*
 * Waits one frame, then snaps to local x and y of 0 while keeping z, and deactivates itself if
 * deactivateAtStart is set. The other public fields are settings that this class never reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GUI_Container : MonoBehaviour {
	
	public bool                       deactivateAtStart = true;
	public bool                        removePreviousContainer = true;
	
	public GameObject[]               myPanels;
	public bool						  displayBackground = true;
	public bool						  displayLogo = true;
	public List<UIPlayTween>          additionalContainers = new List<UIPlayTween>();
	
	public IEnumerator  Start () {
		// The one-frame wait leaves the object active through its first frame, so the reset and
		// deactivation happen afterwards.
		yield return null;
		transform.localPosition = new Vector3(0,0, transform.localPosition.z);
		if(deactivateAtStart) gameObject.SetActive(false);
	}
	
}
