/*
 * Animates the storage label while the number of caught species is at or above
 * Statics.storageLimit and resets it otherwise, checking again each time the object is enabled.
 */
using UnityEngine;

public class GUI_StorageLabel : MonoBehaviour 
{
	public UITweener myTweenScale;
	public UITweener myTweenColor;
	public UISprite btnSprite;
	
	public GameObject checkBackLtr;

    public GUI_StorageLabel(){
		
	}

	public virtual void CheckBackLater(){
		checkBackLtr.SetActive(true);
		(checkBackLtr.GetComponent(typeof(UIPlayTween))as UIPlayTween).Play(true);
	}
	
	public virtual void  OnEnable (){
		UpdateLimitAnimations();
	}
	
	public virtual void  UpdateLimitAnimations (){
		if(UberManager.caughtSpecies.Count<Statics.storageLimit)
		{
			myTweenScale=(gameObject.GetComponent(typeof(TweenScale))as UITweener);
			myTweenColor=(gameObject.GetComponent(typeof(TweenColor))as UITweener);
			// Sampling at 0 returns scale and colour to their start values before the tweens are
			// switched off.
			myTweenScale.Sample(0,true);
			myTweenColor.Sample(0,true);
			(myTweenScale as Behaviour).enabled=false;
			(myTweenColor as Behaviour).enabled=false;
		}
		else if(UberManager.caughtSpecies.Count>= Statics.storageLimit)
		{
			(gameObject.GetComponent(typeof(TweenScale))as Behaviour).enabled=true;
			(gameObject.GetComponent(typeof(TweenColor))as Behaviour).enabled=true;
		}
	}
	
	public virtual void  OnDisable (){
	}
}
