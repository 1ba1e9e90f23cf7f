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
		// A quality other than "High" or "Low" leaves the label text unchanged.
		if (GUI_Control.quality == "High")
		{
			((UILabel)((Component)this).gameObject.GetComponent(typeof(UILabel))).text = (string)GUI_LabelReader.labels[((Enum)LabelText.High).GetHashCode()];
		}
		else if (GUI_Control.quality == "Low")
		{
			((UILabel)((Component)this).gameObject.GetComponent(typeof(UILabel))).text = (string)GUI_LabelReader.labels[((Enum)LabelText.Low).GetHashCode()];
		}
	}
	
	public virtual void Main()
	{
	}
}
