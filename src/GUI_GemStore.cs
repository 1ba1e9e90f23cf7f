/*
 * Runs the gem store screen. It shows the in-app info label only outside the Chinese build and
 * asks an AdManager object to check ad availability each time the store opens. It also pops up two
 * dialogs over a dimmer: one reports gems received, and one explains the video-share reward. Each
 * popup scales from 0.1 to full size when shown and plays its tweens in reverse to hide. The hide
 * methods act only while their popup is active.
 */
using UnityEngine;
using System;

public class GUI_GemStore : MonoBehaviour {
	
	public Transform itemsGrid;
	public GameObject itemPrefab;
	public GameObject kcShareDialog;
	
	private bool populated;
	
	public GUI_GemStore(){
	}
	
	public void Start(){
		GameObject hideIap = this.transform.Find("Panel_GemStore/ItemGrid/Lbl_InAppInfo").gameObject;
		if(UberManager.buildInfo.chineseVersion)
			hideIap.GetComponent<UILabel>().enabled = false;
		else
			hideIap.GetComponent<UILabel>().enabled = true;
	}
	
	public void OnEnable(){
		// The request goes out by SendMessage name, and nothing is checked when no object called
		// AdManager exists.
		if(GameObject.Find("AdManager")){
			GameObject.Find("AdManager").SendMessage("CheckAvailability");
		}
	}
	
	public void OnDisable(){
	}
	
	public void ShowGotGems(int gemsAmt){
		GameObject gotGems = this.transform.Find("Panel_GemStore/Sprt_GotGems").gameObject;
		GameObject dimmer = this.transform.Find("Panel_GemStore/Dimmer").gameObject;
		GameObject gotGemsLabel = this.transform.Find("Panel_GemStore/Sprt_GotGems/Lbl_GotGems").gameObject;
		
		((GUI_Label)gotGemsLabel.GetComponent(typeof(GUI_Label))).label = LabelText.GotGems;
		((GUI_Label)gotGemsLabel.GetComponent(typeof(GUI_Label))).SetText();
		
		// Fills the # placeholder of the localised text with the amount, grouped by a space, so
		// 1500 shows as 1 500.
		StartCoroutine(((GUI_Label)gotGemsLabel.GetComponent(typeof(GUI_Label))).Replace("#", gemsAmt.ToString("### ###"), true));
		
		TweenScale ts = null;
		ts = ((TweenScale)gotGems.GetComponent(typeof(TweenScale)));
		// The tween range is set before activation, so the popup grows from a tenth of its size to
		// full.
		ts.from = new Vector3(0.1f, 0.1f, 0.1f);
		ts.to = new Vector3(1, 1, 1);
		
		dimmer.SetActive(true);
		gotGems.SetActive(true);
		
		((UIPlayTween)gotGems.GetComponent(typeof(UIPlayTween))).Play(true);
		((UIPlayTween)dimmer.GetComponent(typeof(UIPlayTween))).Play(true);
	}
	
    public void HideGotGems(){
		GameObject gotGems = this.transform.Find("Panel_GemStore/Sprt_GotGems").gameObject;
		GameObject dimmer = this.transform.Find("Panel_GemStore/Dimmer").gameObject;
		if(gotGems.activeSelf){
		((UIPlayTween)gotGems.GetComponent(typeof(UIPlayTween))).Play(false);
		((UIPlayTween)dimmer.GetComponent(typeof(UIPlayTween))).Play(false);
		}
	}
		
    public void PopulateGrid(){
        // Adds 13 copies (i runs from 2 to 14) under itemsGrid. Scale is reset after parenting
        // because assigning a parent keeps the world scale.
        for(int i = 2; i<15; i++){
            GameObject item =  (GameObject)GameObject.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
            item.transform.parent = itemsGrid;
            item.transform.localScale = Vector3.one;
        }
        populated = true;
    }
    
    /// <summary>
    /// Receives the award sent by a gem item button's ShowKamcordShareInstructions event. The Yes
    /// button is set to send no argument.
    /// </summary>
    public void ShowKamcordShareInstructions(int gemsAwarded){
		GameObject dimmer = this.transform.Find("Panel_GemStore/Dimmer").gameObject;
        GameObject yesButton = this.kcShareDialog.transform.Find("Btn_Yes").gameObject;
        yesButton.SetActive(true);
        ((GUI_ButtonEvent)yesButton.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
        GUI_Label msgLbl = (GUI_Label)this.kcShareDialog.transform.Find("Sprt_WinGems/Lbl_WinGems").gameObject.GetComponent(typeof(GUI_Label));

        ((GUI_Label)msgLbl.GetComponent(typeof(GUI_Label))).label = LabelText.WinGems;
        ((GUI_Label)msgLbl.GetComponent(typeof(GUI_Label))).SetText();
        // The # in the WinGems text is replaced by the plain award number, without grouping.
        StartCoroutine(((GUI_Label)msgLbl.GetComponent(typeof(GUI_Label))).Replace("#", gemsAwarded.ToString(), false));
        
        TweenScale ts = null;
		ts = ((TweenScale)kcShareDialog.GetComponent(typeof(TweenScale)));
		ts.from = new Vector3(0.1f, 0.1f, 0.1f);
		ts.to = new Vector3(1, 1, 1);
		
		dimmer.SetActive(true);
		kcShareDialog.SetActive(true);
		
		UIPlayTween dialogAnim = (UIPlayTween)kcShareDialog.GetComponent(typeof(UIPlayTween));
		UIPlayTween overlayAnim = (UIPlayTween)dimmer.GetComponent(typeof(UIPlayTween));
		
		dialogAnim.Play(true);
		overlayAnim.Play(true);
    }
	
	/// <summary>
	/// Both tweens play backwards only if the dialog is showing.
	/// </summary>
	public void HideKamcordShareInstructions(){
		GameObject dimmer = this.transform.Find("Panel_GemStore/Dimmer").gameObject;
		if(kcShareDialog.activeSelf){
			UIPlayTween dialogAnim = (UIPlayTween)kcShareDialog.GetComponent(typeof(UIPlayTween));
			UIPlayTween overlayAnim = (UIPlayTween)dimmer.GetComponent(typeof(UIPlayTween));
			
			dialogAnim.Play(false);
			overlayAnim.Play(false);
		}
	}
	
    public void Main(){}
}
