/*
 * Declares a component whose only member is an empty Main, so attaching it adds no behavior.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_OnStorageDisable : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
