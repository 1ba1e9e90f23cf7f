/*
 * Drives a pointing hand in the storage tutorial. On enable, it reads bug icons from the
 * GUI_Control on "UI Root" to set the hand's TweenPosition endpoints. With verticalHand assigned,
 * the hand slides sideways from guiBugs[0] to guiBugs[4]; with horizontalHand assigned, it slides
 * down from guiBugs[4] to guiBugs[10]. SwitchHands activates the other hand, restarts its tween
 * and hides this one.
 */
using UnityEngine;

public class GUI_StorageTut : MonoBehaviour 
{	
	public GameObject verticalHand;
	public GameObject horizontalHand;
	
	public GUI_StorageTut()
	{
		
	}

	public virtual void OnEnable()
	{
		GUI_Control control = GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))as GUI_Control;
		if(verticalHand)
		{
			// Converted into the parent's local space because TweenPosition animates
			// localPosition; guiBugs must hold at least 11 entries.
			Vector3 x0 = transform.parent.InverseTransformPoint(control.guiBugs[0].transform.position);
			Vector3 x4 = transform.parent.InverseTransformPoint(control.guiBugs[4].transform.position);
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).from.x=x0.x;
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).from.y=x0.y;
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).to.x=x4.x;
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).to.y=x0.y;
		}
		// Here x stays fixed at bug 4 and only y moves, down to bug 10's height.
		if(horizontalHand)
		{
			Vector3 x44 = transform.parent.InverseTransformPoint(control.guiBugs[4].transform.position);
			Vector3 x10 = transform.parent.InverseTransformPoint(control.guiBugs[10].transform.position);
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).from.x=x44.x;
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).from.y=x44.y;
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).to.x=x44.x;
			(gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).to.y=x10.y;
		}
	}
	
	public virtual void SwitchHands()
	{
		if(verticalHand)
		{
			verticalHand.SetActive(true);
			(verticalHand.GetComponent(typeof(TweenPosition))as UITweener).ResetToBeginning();
			(verticalHand.GetComponent(typeof(TweenPosition))as UITweener).Play(true);
			// If both fields are set, both hands are activated; this object is turned off either
			// way.
			gameObject.SetActive(false);
		}
		if(horizontalHand)
		{
			horizontalHand.SetActive(true);
			(horizontalHand.GetComponent(typeof(TweenPosition))as UITweener).ResetToBeginning();
			(horizontalHand.GetComponent(typeof(TweenPosition))as UITweener).Play(true);	
			gameObject.SetActive(false);
		}
	}
	
}
