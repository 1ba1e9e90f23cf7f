/*
 * Turns a click into a named GUI event for GUI_Control. Start removes any UIButton and sets the
 * UIPlayTween to trigger only on double click, so a single click plays the tween only through
 * OnClick.
 */
using System;

[Serializable]
public class GUI_ButtonEvent : UnityEngine.MonoBehaviour
{
	public string @event;
	public bool sendArgument;
	public int argument;
	public UIPlayTween myTween;
	
	public GUI_ButtonEvent()
	{
	}
	
	public virtual void Start()
	{
		UIButton button = (UIButton)this.gameObject
				                                  .GetComponent(typeof(UIButton));
		
		if (button)
		{
			UnityEngine.Object.Destroy(button);
		}
		this.myTween = (UIPlayTween)this.gameObject
			.GetComponent(typeof(UIPlayTween));
		
		if (this.myTween)
		{
			this.myTween.trigger = AnimationOrTween.Trigger.OnDoubleClick;
		}
	}
	
	public virtual void OnClick()
	{
		// Clicks are ignored unless Statics.GUI_Controllable is 0. When sendArgument is set, the
		// int argument is sent along with the event name.
		if (Statics.GUI_Controllable == 0)
		{
			if (this.myTween)
			{
				this.myTween.Play(true);
			}
			
			if (this.sendArgument)
			{
				GUI_Control.GuiEvent(this.@event, this.argument);
			}
			else
			{
				GUI_Control.GuiEvent(this.@event);
			}
		}
	}
	
	public virtual void OnClickTweenFinished()
	{
	}
	
	public virtual void Main()
	{
	}
}
