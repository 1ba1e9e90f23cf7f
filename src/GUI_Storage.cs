/*
 * Shows the storage screen's tutorial hints and its modal message. The two Show...Tut methods move
 * a hint object to a given world x and y and activate it. ShowItemTutMessage takes input away by
 * decrementing Statics.canControl, fills the label, marks the matching hint as done, and scales
 * the message and dimmer in. HideItemTutMessage plays both tweens back out and gives input back.
 */
using UnityEngine;

public class GUI_Storage : MonoBehaviour 
{	

	public GameObject storageTutMessage;
	public GameObject itemLockedTut;
	public GameObject itemGetTut;
	
	public GUI_Storage(){
		
	}
	/// <summary>
	/// Only x and y are copied from atPos; the hint keeps its own world z.
	/// </summary>
	public virtual void  ShowItemUnlockTut (Vector3 atPos){
		float xx = atPos.x;
		Vector3 tutPos = itemLockedTut.transform.position;
		tutPos.x=xx;
		itemLockedTut.transform.position=tutPos;
		float yy = atPos.y;
		tutPos = itemLockedTut.transform.position;
		tutPos.y=yy;
		itemLockedTut.transform.position=tutPos;
		itemLockedTut.SetActive(true);
	}
	
	public virtual void  ShowItemGetTut (Vector3 atPos){
		float xx = atPos.x;
		Vector3 tutPos = itemGetTut.transform.position;
		tutPos.x=xx;
		itemGetTut.transform.position=tutPos;
		float yy = atPos.y;
		tutPos = itemGetTut.transform.position;
		tutPos.y=yy;
		itemGetTut.transform.position=tutPos;
		itemGetTut.SetActive(true);
	}
	
	public virtual void  ShowItemTutMessage(bool isActivated,int bugsToItem){
	
		// This guard keeps canControl balanced: a second call while the message is up neither
		// decrements again nor restarts the tween.
		if(!storageTutMessage.activeSelf)
		{
			Statics.canControl--;
			GameObject dimmer=transform.Find("Panel_Storage/Dimmer").gameObject;
			GameObject messageLabel=storageTutMessage.transform.Find("Lbl_Message").gameObject;
			// isActivated selects the ClearBugs text; otherwise CollectBugs is shown, with its "#"
			// replaced by bugsToItem.
			if(isActivated)
			{
				(messageLabel.GetComponent(typeof(GUI_Label))as GUI_Label).label=LabelText.ClearBugs;
				(messageLabel.GetComponent(typeof(GUI_Label))as GUI_Label).SetText();		
				
				//tut finished
				if(UberManager.stats[(int)Stat.doneItemGetTut]==0 && UberManager.stats[(int)Stat.everSeenStorageTutorial]==1)
				{
					// This hides the get hint and sets its done flag to 1, so the branch runs at
					// most once, and only after the storage tutorial has been seen.
					itemGetTut.SetActive(false);
					UberManager.stats[(int)Stat.doneItemGetTut]=1.0f;
				}
			}
			else
			{
				(messageLabel.GetComponent(typeof(GUI_Label))as GUI_Label).label=LabelText.CollectBugs;
				(messageLabel.GetComponent(typeof(GUI_Label))as GUI_Label).SetText();
				StartCoroutine((messageLabel.GetComponent(typeof(GUI_Label))as GUI_Label).Replace("#",bugsToItem.ToString(),true));
				
				//tut finished
				if(UberManager.stats[(int)Stat.doneItemUnlockTut]==0 && UberManager.stats[(int)Stat.everSeenStorageTutorial]==1)
				{
					itemLockedTut.SetActive(false);
					UberManager.stats[(int)Stat.doneItemUnlockTut]=1.0f;
				}
			}
			//tweening
			TweenScale myTweenScale=null;
			myTweenScale=(storageTutMessage.GetComponent(typeof(TweenScale))as TweenScale);
			// The forward play scales the message from 0.1 up to 1; Hide's reverse play takes it
			// back to 0.1.
			myTweenScale.from=new Vector3(0.1f,0.1f,0.1f);
			myTweenScale.to=new Vector3(1,1,1);
			
			dimmer.SetActive(true);
			storageTutMessage.SetActive(true);
			
			(storageTutMessage.GetComponent(typeof(UIPlayTween))as UIPlayTween).Play(true);
			(dimmer.GetComponent(typeof(UIPlayTween))as UIPlayTween).Play(true);
		}
	}
	
	public virtual void  HideItemTutMessage (){
		// While the message shrinks away it is still active; its tween then plays in reverse.
		if(storageTutMessage.activeSelf && (storageTutMessage.GetComponent(typeof(TweenScale))as TweenScale).direction==AnimationOrTween.Direction.Forward)
		{
			// Gives back the control count taken by ShowItemTutMessage.
			Statics.canControl++;
			GameObject dimmer=transform.Find("Panel_Storage/Dimmer").gameObject;
			
			if(storageTutMessage.activeSelf)
			{
				(storageTutMessage.GetComponent(typeof(UIPlayTween))as UIPlayTween).Play(false);
				(dimmer.GetComponent(typeof(UIPlayTween))as UIPlayTween).Play(false);
			}
		}
	}
}
