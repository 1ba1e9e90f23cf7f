/*
 * Empty behaviour component with no state and no logic of its own.
 */
using System;
using System.Resources;
using UnityEngine;

using Object = UnityEngine.Object;
using Array = System.Array;

[Serializable]
public class GUI_News : MonoBehaviour {
	public GUI_News () {
		return;
	}
	
	public virtual void Main () {
		return;
	}
	
}
