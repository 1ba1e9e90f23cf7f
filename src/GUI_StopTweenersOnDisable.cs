/*
 * Disables every UITweener on this object whenever the object is disabled, so its tweens stay
 * stopped until something re-enables them.
 */
using UnityEngine;

public class GUI_StopTweenersOnDisable : MonoBehaviour 
{	
	public GUI_StopTweenersOnDisable()
	{
		
	}
	
	public virtual void Start ()
	{
	
	}
	
	public virtual void OnDisable ()
	{
		UITweener[] myTweeners=null;
		myTweeners=gameObject.GetComponents<UITweener>();
		foreach(UITweener tweener in myTweeners){
			(tweener as Behaviour).enabled=false;
		}
	}
}
