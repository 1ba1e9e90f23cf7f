/*
 * Keeps all localized label strings in one static list shared by every GUI_Label, indexed by the
 * LabelText value. ReadLabels loads the text resource named "L_" plus UberManager.language, splits
 * it on '\n' and appends each line in file order.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Boo.Lang;


[Serializable]
public class GUI_LabelReader : MonoBehaviour
{
	[NonSerialized]
	public static List<string> labels;
	
	static GUI_LabelReader()
	{
		labels = new List<string>();
	}
	
	public GUI_LabelReader()
	{
	}
	
	public virtual void Awake()
	{
	}
	
	/// <summary>
	/// The list is appended to, never cleared, so a second call adds a second copy after the first.
	/// A file with CRLF endings leaves a trailing '\r' on each entry.
	/// </summary>
	public virtual void ReadLabels()
	{
		TextAsset labelsTxt;
		List<string> linesInFile;
		IEnumerator runtimeArrayIterator;
		labelsTxt = null;
		labelsTxt = (TextAsset)Resources.Load("L_" + UberManager.language);
		linesInFile = null;
		linesInFile = ((Enumerable.ToList((IEnumerable<string>)labelsTxt.text.Split(new char[]{"\n"[0]}))));
		runtimeArrayIterator = UnityRuntimeServices.GetEnumerator(linesInFile);
		while (runtimeArrayIterator.MoveNext())
		{
			string label = ((string)RuntimeServices.Coerce(runtimeArrayIterator.Current, typeof(string)));
			labels.Add(label);
		}
	}
	
	public virtual void Main()
	{
	}
}
