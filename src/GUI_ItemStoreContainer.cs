/*
 * Runs the item store's modal message over a dimmer. ShowRusr sets up a purchase confirmation, and
 * ShowNoGems and ShowNoCoins set up shortage notices. Each one fills the label, configures the Yes
 * and No buttons, scales the message in from 0.1 and plays both tweens forward. HideItemMessage
 * plays those tweens backward, and BoughtItem forwards a purchase to the held item with that
 * index.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Linq;

[System.Serializable]
public class GUI_ItemStoreContainer : MonoBehaviour{


	/// <summary>
	/// Indexed by item index.
	/// </summary>
	public GameObject[] heldItems;
	public GameObject message; 	
	

	public void BoughtItem(int itemIdx){
		heldItems[itemIdx].GetComponent<GUI_HeldItem_Store>().IncreaseBoughtItem();
	}
	
	public void ShowRusr(SpecialItemDef itemDef){
		GameObject dimmer = transform.Find("Panel_ItemStore/Dimmer").gameObject;
		
		GameObject msgLabel = message.transform.Find("Lbl_Message").gameObject;		
		GameObject yesButton = message.transform.Find("Btn_Yes").gameObject;
		GameObject noButton = message.transform.Find("Btn_No").gameObject;		

		yesButton.SetActive(true);
		// Yes gets argument 0 here and in ShowNoCoins, but 1 in ShowNoGems.
		yesButton.GetComponent<GUI_ButtonEvent>().argument = 0;
		GUI_ItemConfirmPchsButton pchsControl = yesButton.GetComponent<GUI_ItemConfirmPchsButton>();
		pchsControl.itemDef = itemDef;
		// With these two fields set, a click on Yes makes GUI_ItemConfirmPchsButton call
		// BuySpecialItem with this item.
		pchsControl.buying = BuyItemType.SpecialItem;		
		noButton.SetActive(true);
		
		// Same chiliPepper-based label lookup as the store button.
		string itemName = GUI_LabelReader.labels[(int)LabelText.chiliPepper+itemDef.itemIndex];
		
		if(UberManager.fv){
			if(itemDef.itemFvCoinPrice > 0){
			
			// SetText must run before the Replace calls, which put the item name in place of "*"
			// and the price in place of "#".
			msgLabel.GetComponent<GUI_Label>().label = LabelText.BuyForCoins;
			msgLabel.GetComponent<GUI_Label>().SetText();
			StartCoroutine(msgLabel.GetComponent<GUI_Label>().Replace("*", itemName, true));
			StartCoroutine(msgLabel.GetComponent<GUI_Label>().Replace("#", itemDef.itemFvCoinPrice.ToString(), true));
		}
		else{
			
			msgLabel.GetComponent<GUI_Label>().label = LabelText.BuyForGems;
			msgLabel.GetComponent<GUI_Label>().SetText();
			StartCoroutine(msgLabel.GetComponent<GUI_Label>().Replace("*", itemName, true));
			StartCoroutine(msgLabel.GetComponent<GUI_Label>().Replace("#", itemDef.itemPriceGems.ToString(), true));
		}
		}
		else{
			
			msgLabel.GetComponent<GUI_Label>().label = LabelText.BuyForCoins;
			msgLabel.GetComponent<GUI_Label>().SetText();
			StartCoroutine(msgLabel.GetComponent<GUI_Label>().Replace("*", itemName, true));
			StartCoroutine(msgLabel.GetComponent<GUI_Label>().Replace("#", itemDef.itemPriceCoins.ToString(), true));	
		}

		
		TweenScale tweenScl = null;
		// The message grows from a tenth of its size to full size.
		tweenScl = (TweenScale)message.GetComponent<TweenScale>();
		tweenScl.from = new Vector3(0.1f, 0.1f, 0.1f);
		tweenScl.to = new Vector3(1, 1, 1);
		
		// Both objects are activated before their tweens play.
		dimmer.SetActive(true);
		message.SetActive(true);
		
		message.GetComponent<UIPlayTween>().Play(true);
		dimmer.GetComponent<UIPlayTween>().Play(true);
		
	}
	
	public void ShowNoGems(){
		GameObject dimmer = transform.Find("Panel_ItemStore/Dimmer").gameObject;
		
		GameObject msgLabel = message.transform.Find("Lbl_Message").gameObject;		
		GameObject yesButton = message.transform.Find("Btn_Yes").gameObject;
		GameObject noButton = message.transform.Find("Btn_No").gameObject;		

		yesButton.SetActive(true);
		yesButton.GetComponent<GUI_ButtonEvent>().argument = 1;
		GUI_ItemConfirmPchsButton pchsControl = yesButton.GetComponent<GUI_ItemConfirmPchsButton>();
		// With BuyItemType.None, Yes triggers no purchase here.
		pchsControl.buying = BuyItemType.None;		
		noButton.SetActive(true);
		
		msgLabel.GetComponent<GUI_Label>().label = LabelText.NotEnoughGemsGetMore;
		msgLabel.GetComponent<GUI_Label>().SetText();
		
		TweenScale tweenScl = null;
		tweenScl = (TweenScale)message.GetComponent<TweenScale>();
		tweenScl.from = new Vector3(0.1f, 0.1f, 0.1f);
		tweenScl.to = new Vector3(1, 1, 1);
		
		dimmer.SetActive(true);
		message.SetActive(true);
		
		message.GetComponent<UIPlayTween>().Play(true);
		dimmer.GetComponent<UIPlayTween>().Play(true);	

	}
	
	public void ShowNoCoins(){
		GameObject dimmer = transform.Find("Panel_ItemStore/Dimmer").gameObject;
		
		GameObject msgLabel = message.transform.Find("Lbl_Message").gameObject;		
		GameObject yesButton = message.transform.Find("Btn_Yes").gameObject;
		GameObject noButton = message.transform.Find("Btn_No").gameObject;		

		yesButton.SetActive(true);
		yesButton.GetComponent<GUI_ButtonEvent>().argument = 0;
		GUI_ItemConfirmPchsButton pchsControl = yesButton.GetComponent<GUI_ItemConfirmPchsButton>();
		pchsControl.buying = BuyItemType.None;		
		// Only Yes is offered for the coin shortage.
		noButton.SetActive(false);
		
		msgLabel.GetComponent<GUI_Label>().label = LabelText.NotEnoughCoins;
		msgLabel.GetComponent<GUI_Label>().SetText();
		
		TweenScale tweenScl = null;
		tweenScl = (TweenScale)message.GetComponent<TweenScale>();
		tweenScl.from = new Vector3(0.1f, 0.1f, 0.1f);
		tweenScl.to = new Vector3(1, 1, 1);
		
		dimmer.SetActive(true);
		message.SetActive(true);
		
		message.GetComponent<UIPlayTween>().Play(true);
		dimmer.GetComponent<UIPlayTween>().Play(true);		
	}
	
	public void HideItemMessage(){
		
		GameObject dimmer = transform.Find("Panel_ItemStore/Dimmer").gameObject;
		
		// Nothing plays if the message is not active.
		if(message.activeSelf){
			message.GetComponent<UIPlayTween>().Play(false);
			dimmer.GetComponent<UIPlayTween>().Play(false);
		}
	}  
}
