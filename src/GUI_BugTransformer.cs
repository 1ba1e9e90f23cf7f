/*
 * Links a bug object to its visibility component; GUI_BugVisibility reads myBug through this link.
 */
using System;

[Serializable]
public class GUI_BugTransformer : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject myBug;
	public GUI_BugVisibility visibilator;
	
	public GUI_BugTransformer()
	{
	}
	
	public virtual void Main()
	{
	}
}
