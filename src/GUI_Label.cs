/*
 * Localizes one NGUI label. It picks its font once, applies Chinese size and spacing overrides,
 * and recolors its gradient from shared Statics colors. Text comes from GUI_LabelReader.labels,
 * indexed by the label enum, at Start or on demand through SetText. Replace swaps one placeholder
 * character in the current text over a frame, with the label hidden meanwhile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;


[Serializable]
public class GUI_Label : MonoBehaviour
{
	public bool doSetText_;
	
	public bool useLightGradient;
	
	public bool dontChangeGradient;
	
	public bool useLargeFont;
	
	public bool isExclusivelyNumber;
	
	public int chineseSizeAdjustment;
	
	public int chineseSpacingAdjustment;
	
	public LabelText label;
	
	/// <summary>
	/// Set only after a font has been assigned, so the font setup is retried on every enable until
	/// UberManager.usedFont exists.
	/// </summary>
	private bool fontSet;
	
	public virtual void OnEnable()
	{
		UILabel labelUI;
		UberManager uberM;
		if (!this.fontSet)
		{
			labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
			uberM = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
			// A value of 0 or less means no override, keeping the label's own size; the same rule
			// holds for spacing below.
			if (UberManager.language == "Chinese" && this.chineseSizeAdjustment > 0)
			{
				labelUI.fontSize = this.chineseSizeAdjustment;
			}
			if (UberManager.language == "Chinese" && this.chineseSpacingAdjustment > 0)
			{
				labelUI.spacingY = this.chineseSpacingAdjustment;
			}
			if (UberManager.usedFont)
			{
				// Number-only labels take precedence over useLargeFont when both are set.
				if (this.isExclusivelyNumber)
				{
					labelUI.ambigiousFont = uberM.usedFontNumbers_;
				}
				else if (this.useLargeFont)
				{
					labelUI.ambigiousFont = uberM.usedFontLarge_;
				}
				else
				{
					labelUI.ambigiousFont = UberManager.usedFont;
				}
				this.fontSet = true;
				labelUI.keepCrispWhenShrunk = UILabel.Crispness.Always;
			}
		}
		UILabel syncLabelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
		// Runs on every enable, even after the font is set. dontChangeGradient keeps the label's
		// own colors, and an empty gradient list also leaves them untouched.
		if (syncLabelUI.applyGradient && Statics.gradientText.Count > 0 && !this.dontChangeGradient)
		{
			if (!this.useLightGradient)
			{
				syncLabelUI.gradientTop = Statics.gradientText[0];
				syncLabelUI.gradientBottom = Statics.gradientText[1];
			}
			else
			{
				syncLabelUI.gradientTop = Statics.lightGradientText[0];
				syncLabelUI.gradientBottom = Statics.lightGradientText[1];
			}
		}
	}
	
	public virtual void Start()
	{
		UILabel labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
		// With doSetText_ off, the text placed on the label in the scene is kept.
		if (this.doSetText_)
		{
			// The enum's underlying integer is used as the line index into the
			// loaded label list, so enum order must match line order in the language file.
			labelUI.text = GUI_LabelReader.labels[(int)this.label];
		}
	}
	
	/// <summary>
	/// Unlike OnEnable, the gradient here ignores dontChangeGradient and does not check whether
	/// Statics.gradientText has entries.
	/// </summary>
	public virtual void SetText()
	{
		UILabel labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
		if (this.doSetText_)
		{
			labelUI.text = GUI_LabelReader.labels[(int)this.label];
		}
		if (labelUI.applyGradient)
		{
			if (!this.useLightGradient)
			{
				labelUI.gradientTop = Statics.gradientText[0];
				labelUI.gradientBottom = Statics.gradientText[1];
			}
			else
			{
				labelUI.gradientTop = Statics.lightGradientText[0];
				labelUI.gradientBottom = Statics.lightGradientText[1];
			}
		}
	}
	
	/// <summary>
	/// Replaces the first replaceChar with replaceWith and drops the character just before it,
	/// putting a space or newline in its place. For "You got #!" with "50": '#' is at 8, firstLine
	/// is Substring(0,7) "You got", lastLine is "!", so the text becomes "You got 50!".
	/// </summary>
	public virtual IEnumerator Replace(string replaceChar, string replaceWith, bool lineBreak)
	{
		UILabel labelUI;
		string firstLine;
		string lastLine;
		labelUI = (UILabel)this.gameObject.GetComponent(typeof(UILabel));
		// The UILabel stays disabled through the one-frame wait and the edit, so the unreplaced
		// text is not drawn.
		labelUI.enabled = false;
		yield return null;
		// A placeholder at index 0 counts as absent because the test is > 0; only a warning is
		// logged then.
		if (labelUI.text.IndexOf(replaceChar) > 0)
		{
			firstLine = labelUI.text.Substring(0, labelUI.text.IndexOf(replaceChar) - 1);
			lastLine = labelUI.text.Substring(labelUI.text.IndexOf(replaceChar) + 1);
			if (lineBreak)
			{
				labelUI.text = firstLine + "\n" + replaceWith + lastLine;
			}
			else
			{
				labelUI.text = firstLine + " " + replaceWith + lastLine;
			}
		}
		else
		{
			Debug.LogWarning("no character: " + replaceChar);
		}
		labelUI.enabled = true;
	}
	
	public virtual void Main()
	{
	}
}
