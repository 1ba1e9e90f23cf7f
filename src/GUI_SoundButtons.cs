/*
 * Dims a sound toggle to half alpha when its stat is -1 and shows it opaque otherwise. The sfx or
 * music flag selects the stat, and sfx wins if both are set. Update polls UberManager.stats every
 * frame and recolors only when the value differs from the cached one. CheckColor, started by
 * UpdateColorOnFinished, waits two frames and recolors unconditionally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_SoundButtons : MonoBehaviour
{
	public bool sfx;
	
	public bool music;
	
	/// <summary>
	/// The caches start at 0, so the first Update recolors unless the tracked stat is 0.
	/// </summary>
	public int sfxStateWas;
	
	public int musicStateWas;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (this.sfx)
		{
			if (this.sfxStateWas != UberManager.stats[(int)Stat.sfxOn])
			{
				// Only -1 counts as off; any other value, including 0, shows the button as on.
				if (((int)UberManager.stats[(int)Stat.sfxOn]) == -1)
				{
					this.SetColor(new Color(1, 1, 1, 0.5f));
				}
				else
				{
					this.SetColor(new Color(1, 1, 1, 1));
				}
			}
			this.sfxStateWas = (int)UberManager.stats[(int)Stat.sfxOn];
		}
		else if (this.music)
		{
			if (this.musicStateWas != UberManager.stats[(int)Stat.musicOn])
			{
				if (((int)UberManager.stats[(int)Stat.musicOn]) == -1)
				{
					this.SetColor(new Color(1, 1, 1, 0.5f));
				}
				else
				{
					this.SetColor(new Color(1, 1, 1, 1));
				}
			}
			this.musicStateWas = (int)UberManager.stats[(int)Stat.musicOn];
		}
	}
	
	public virtual void SetColor(Color toColor)
	{
		((UIWidget)this.gameObject.GetComponent(typeof(UIWidget))).color = toColor;
	}
	
	/// <summary>
	/// Empty; recoloring goes through Update and CheckColor.
	/// </summary>
	public virtual void UpdateColor()
	{
	}
	
	public virtual void UpdateColorOnFinished()
	{
		StartCoroutine(CheckColor());
	}
	
	public virtual IEnumerator CheckColor()
	{
		yield return null;
		yield return null;
		// Both caches are refreshed even though the button tracks only one stat, so the next
		// Update sees no change.
		this.sfxStateWas = (int)UberManager.stats[(int)Stat.sfxOn];
		this.musicStateWas = (int)UberManager.stats[(int)Stat.musicOn];
		if (this.sfx)
		{
			if (((int)UberManager.stats[(int)Stat.sfxOn]) == -1)
			{
				this.SetColor(new Color(1, 1, 1, 0.5f));
			}
			else
			{
				this.SetColor(new Color(1, 1, 1, 1));
			}
			this.sfxStateWas = (int)UberManager.stats[(int)Stat.sfxOn];
		}
		else
		{
			if (this.music)
			{
				if (((int)UberManager.stats[(int)Stat.musicOn]) == -1)
				{
					this.SetColor(new Color(1, 1, 1, 0.5f));
				}
				else
				{
					this.SetColor(new Color(1, 1, 1, 1));
				}
				this.musicStateWas = (int)UberManager.stats[(int)Stat.musicOn];
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
