/*
 * Shows one screen marker per used hiding place and removes the extra markers when hidden. Index 0
 * of xRayBugs is a template marker that is reused for the first hiding place. Later entries are
 * clones of it.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;
using Array = System.Array;

[Serializable]
public class GUI_Xray : MonoBehaviour {
	public List<GameObject> xRayBugs;
	
	public GUI_Xray () {
		xRayBugs = new List<GameObject>();
	}
	
	public virtual void Start () {
		return;
	}
	
	public virtual void ShowXrayBugs (List<UnityEngine.GameObject> usedHidingPlaces) {
		gameObject.SetActive(true);
		if (usedHidingPlaces.Count > 0) {
			this.xRayBugs[0].SetActive(true);
			((GUI_XrayBug)this.xRayBugs[0].GetComponent(typeof(GUI_XrayBug))).myBug = ((HidingPlace)usedHidingPlaces[0].GetComponent(typeof(HidingPlace))).myBug.transform;
		}
		else this.xRayBugs[0].SetActive(false);
		// Starts at 1 because the first hiding place already uses the template. Each clone copies
		// the template under this object.
		for (int i = 1;i < usedHidingPlaces.Count;i++) {
			GameObject bugClone = NGUITools.AddChild(gameObject, this.xRayBugs[0]);
			((GUI_XrayBug)bugClone.GetComponent(typeof(GUI_XrayBug))).myBug = ((HidingPlace)usedHidingPlaces[i].GetComponent(typeof(HidingPlace))).myBug.transform;
			this.xRayBugs.Add(bugClone);
		}
	}
	
	public virtual void HideXrayBugs () {
		int xRayBugCount;
		xRayBugCount = this.xRayBugs.Count;
		// Walks backward so RemoveAt never shifts an unvisited entry, and stops at 1 to keep the
		// template.
		for (int i = xRayBugCount - 1;i >= 1;i--) {
			GameObject item = xRayBugs[i];
			this.xRayBugs.RemoveAt(i);
			Destroy(item);
		}
		gameObject.SetActive(false);
	}
	
	public virtual void Main () {
		return;
	}
	
}
