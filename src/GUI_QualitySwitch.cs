/*
 * Sets this UILabel to the localized High or Low text matching GUI_Control.quality, both at start
 * and on every enable. Any other quality value leaves the text unchanged.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_QualitySwitch : MonoBehaviour
{
	public virtual void Start()
	{
		this.QualitySwitch();
	}
	
	public virtual void OnEnable()
	{
		this.QualitySwitch();
	}
	
	public virtual void QualitySwitch()
	{
		if (GUI_Control.quality == "High")
		{
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = GUI_LabelReader.labels[(int)LabelText.High];
		}
		else if (GUI_Control.quality == "Low")
		{
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = GUI_LabelReader.labels[(int)LabelText.Low];
		}
	}
	
	public virtual void Main()
	{
	}
}
