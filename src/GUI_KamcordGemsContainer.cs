/*
 * When enabled outside initialization, resets the gems label to its GotGems text, then swaps its
 * '#' placeholder for the share award via the label's Replace coroutine.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_KamcordGemsContainer : MonoBehaviour
{
	public GUI_Label myGemsLabel;
	
	public virtual void OnEnable()
	{
		if (!UberManager.initialization)
		{
			((GUI_Label)this.myGemsLabel.GetComponent(typeof(GUI_Label))).label = LabelText.GotGems;
			((GUI_Label)this.myGemsLabel.GetComponent(typeof(GUI_Label))).SetText();
			StartCoroutine(this.myGemsLabel.Replace("#", UberManager.kamcordShareAward.ToString(), false));
		}
	}
	
	public virtual void Main()
	{
	}
}
