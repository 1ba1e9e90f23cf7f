/*
 * Every frame, copies the scroll view's world position onto this object so its contents move with
 * the scroll view.
 */
using System;

[Serializable]
public class GUI_BugHolder : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform myScrollView;
	
	public GUI_BugHolder()
	{
	}
	
	public virtual void Update()
	{
		this.transform.position = this.myScrollView.position;
	}
	
	public virtual void Main()
	{
	}
}
