/*
 * Each frame, keeps this marker over its bug's on-screen spot while the bug's Bug component
 * reports it not visible. Otherwise it hides the marker texture and circle. The bug's world
 * position goes through the main camera to screen space, then back into the NGUI camera's world
 * space at its near clip plane.
 */
using System;
using System.Resources;
using UnityEngine;

using Object = UnityEngine.Object;
using Array = System.Array;

[Serializable]
public class GUI_XrayBug : MonoBehaviour {
	public Transform myBug;
	//Gets set in XRay Script; transform of the GameObject Bug, which lies inside the hidingplace
	public UITexture myCircle;
	private UITexture myTextureComponent;
	
	public GUI_XrayBug () {
		return;
	}
	
	public virtual void Start () {
		// Update reads this cached texture, so Start must have run first.
		this.myTextureComponent = (UITexture)gameObject.GetComponent(typeof(UITexture));
	}
	
	public virtual void Update () {
		if (myBug && !((Bug)myBug.gameObject.GetComponent(typeof(Bug))).isVisible) {
			// Toggles only when the state changes, so the enabled flags are not rewritten every
			// frame.
			if (!this.myTextureComponent.enabled) {
				this.myTextureComponent.enabled = true;
				this.myCircle.enabled = true;
			}
			Vector3 pos;
			float posX;
			float posY;
			pos = Camera.main.WorldToScreenPoint(myBug.position);
			Vector3 guiPos;
			guiPos = GUI_Control.nGuiCam.ScreenToWorldPoint(new UnityEngine.Vector3(pos.x, pos.y, GUI_Control.nGuiCam.nearClipPlane));
			posX = guiPos.x;
			posY = guiPos.y;
			transform.position = new UnityEngine.Vector3(posX, posY, transform.position.z);
		} else {
			if (this.myTextureComponent.enabled) {
				this.myTextureComponent.enabled = false;
				this.myCircle.enabled = false;
			}
		}
	}
	
	public virtual void Main () {
		return;
	}
	
}
