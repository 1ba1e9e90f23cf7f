/*
 * Shows or hides the recording button and the optional pause-recording button each time this
 * object is enabled. The check runs one frame later in a coroutine. If recording is unavailable,
 * both buttons are hidden. Otherwise they are shown only while the UI controller is switching to
 * the in-game or pause container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_KamcordBtnEnabler : MonoBehaviour
{
	public GameObject myKamcordButton;
	public GameObject myKamcordPauseButton;
	
	public virtual void OnEnable()
	{
		StartCoroutine(SetKamcordButtons());
	}
	
	public virtual IEnumerator SetKamcordButtons()
	{
		yield return null;
		if (!Kamcord.IsEnabled())
		{
			this.myKamcordButton.SetActive(false);
			// The pause button is optional; an unassigned reference is skipped and only the main
			// button changes.
			if (this.myKamcordPauseButton)
			{
				this.myKamcordPauseButton.SetActive(false);
			}
			yield break;
		}
		GUI_Control guiControl = (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
		if (guiControl.switchingToContainerIndex == (int)Containers.InGame || guiControl.switchingToContainerIndex == (int)Containers.Pause)
		{
			this.myKamcordButton.SetActive(true);
			if (this.myKamcordPauseButton)
			{
				this.myKamcordPauseButton.SetActive(true);
			}
		}
		else
		{
			this.myKamcordButton.SetActive(false);
			if (this.myKamcordPauseButton)
			{
				this.myKamcordPauseButton.SetActive(false);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
