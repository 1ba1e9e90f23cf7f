/*
 * At start, hides the Facebook button in the Chinese-version build; in other builds its scene
 * state is left as is.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_MainMenuContainer : MonoBehaviour
{
	public GameObject facebookBtn;
	
	public virtual void Start()
	{
		this.SetInitialState();
	}
	
	public virtual void SetInitialState()
	{
		if (UberManager.buildInfo.chineseVersion)
		{
			this.facebookBtn.SetActive(false);
		}
	}
	
	public virtual void Main()
	{
	}
}
