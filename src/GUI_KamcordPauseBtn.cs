/*
 * Dims this widget to half alpha while recording runs and makes it opaque while recording is
 * paused. Update compares the paused state with kamcordStateWas and recolors only when it changes.
 * CheckColor runs on enable or from UpdateColorOnFinished; it waits two frames, then sets the
 * color unconditionally and resyncs the cached state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_KamcordPauseBtn : MonoBehaviour
{
	private bool kamcordStateWas;
	
	public virtual void OnEnable()
	{
		StartCoroutine(CheckColor());
	}
	
	public virtual void Update()
	{
		// Nothing is polled while recording is disabled, so the cached state can be stale until
		// CheckColor runs again.
		if (Kamcord.IsEnabled() && this.kamcordStateWas != Kamcord.IsPaused())
		{
			if (!Kamcord.IsPaused())
			{
				this.SetColor(new Color(1, 1, 1, 0.5f));
			}
			else
			{
				this.SetColor(new Color(1, 1, 1, 1));
			}
			this.kamcordStateWas = Kamcord.IsPaused();
		}
	}
	
	public virtual void SetColor(Color toColor)
	{
		((UIWidget)this.gameObject.GetComponent(typeof(UIWidget))).color = toColor;
	}
	
	public virtual void UpdateColorOnFinished()
	{
		StartCoroutine(CheckColor());
	}
	
	public virtual IEnumerator CheckColor()
	{
		yield return null;
		yield return null;
		this.kamcordStateWas = Kamcord.IsPaused();
		if (!Kamcord.IsPaused())
		{
			this.SetColor(new Color(1, 1, 1, 0.5f));
		}
		else
		{
			this.SetColor(new Color(1, 1, 1, 1));
		}
		this.kamcordStateWas = Kamcord.IsPaused();
	}
	
	public virtual void Main()
	{
	}
}
