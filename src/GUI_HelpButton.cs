/*
 * Keeps the help button's tint in step with Statics.tutorialActive: full alpha while the tutorial
 * is on, half alpha while it is off. Update repaints only when the flag differs from the last
 * state seen, and CheckColor repaints after waiting two frames.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GUI_HelpButton : MonoBehaviour
{
	public bool tutorialStateWas = Statics.tutorialActive;
	
	public virtual void OnEnable()
	{
		StartCoroutine(CheckColor());
	}
	
	public virtual void Update()
	{
		if (tutorialStateWas != Statics.tutorialActive)
		{
			if (!Statics.tutorialActive)
				SetColor(new Color(1,1,1, 0.5f));
			else
				SetColor(new Color(1,1,1, 1));
			
			tutorialStateWas = Statics.tutorialActive;
		}
	}
	
	public virtual void SetColor(Color toColor)
	{
		UIWidget theUIWidget = (UIWidget) gameObject.GetComponent(typeof(UIWidget));
		theUIWidget.color = toColor;
	}
	
	public virtual void UpdateColorOnFinished()
	{
		StartCoroutine(CheckColor());
	}
	
	public virtual IEnumerator CheckColor()
	{
		// The flag is read only after two frames, so the color matches its value then, not at
		// enable time.
		yield return null;
		yield return null;
		tutorialStateWas = Statics.tutorialActive;
		if (!Statics.tutorialActive)
			SetColor(new Color(1,1,1, 0.5f));
		else
			SetColor(new Color(1,1,1, 1));
		tutorialStateWas = Statics.tutorialActive;
		yield break;
	}
}
