/*
 * Confirm button that forwards a purchase to GUI_Control on "UI Root", picking BuySpecialItem,
 * BuySkin or BuyColor from the buying field; with BuyItemType.None a click does nothing.
 */
using UnityEngine;


[System.Serializable]
public class GUI_ItemConfirmPchsButton : MonoBehaviour{
	
	public BuyItemType buying = BuyItemType.None;
	public SpecialItemDef itemDef;
	public CustomSkin skinDef;
	public CustomColor colorDef;
		
	public void OnClick(){
		// Clicks count only while GUI_Controllable is 0, and GUI_ItemSprite.ReturnItem lowers it
		// during an item's flight back.
		if(Statics.GUI_Controllable == 0){
			if(buying == BuyItemType.SpecialItem){
				GameObject.Find("UI Root").GetComponent<GUI_Control>().BuySpecialItem(itemDef);
			}
			else if(buying == BuyItemType.CustomSkin){
				GameObject.Find("UI Root").GetComponent<GUI_Control>().BuySkin(skinDef);			
			}
			else if(buying == BuyItemType.CustomColor){
				GameObject.Find("UI Root").GetComponent<GUI_Control>().BuyColor(colorDef);			
			}
		}
	}
}
