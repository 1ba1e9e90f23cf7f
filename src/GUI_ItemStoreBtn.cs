/*
 * SpecialItemDef bundles an item index, an amount and three prices. GUI_ItemStoreBtn fills its
 * child widgets from its own fields on enable, and on click it sends a new SpecialItemDef built
 * from those fields to GUI_Control.TryBuySpecialItem. The price shown depends on UberManager.fv:
 * with it set, the coin price is shown when above 0 and gems otherwise; without it, coins are
 * shown.
 */
using UnityEngine;


/// <summary>
/// Plain data passed from the store button to GUI_Control and on to the confirm dialog.
/// </summary>
[System.Serializable]
public class SpecialItemDef{
	
	public int itemIndex;
	public int amount;
	public int itemPriceGems;
	public int itemPriceCoins;
	public int itemFvCoinPrice;
	
	public SpecialItemDef(int itemIndexDef, int amountDef, int itemPriceGemsDef, int itemPriceCoinsDef, int itemFvCoinPriceDef){
		
		itemIndex = itemIndexDef;
		amount = amountDef;
		itemPriceGems = itemPriceGemsDef;
		itemPriceCoins = itemPriceCoinsDef;
	    itemFvCoinPrice = itemFvCoinPriceDef;
	}
}

[System.Serializable]
public class GUI_ItemStoreBtn : MonoBehaviour{
	
	public int itemIndex = 0;
	public int amount = 0;
	public int priceGems = 0;
	public int priceCoins = 0;
	public int fvCoinPrice = 0;

	
	public void OnEnable () {
		
		// Setup is skipped during UberManager.initialization.
		if(!UberManager.initialization){
			SetupButton();
		}
			
	}
	
	public void SetupButton () {
		
		// These child paths must exist, because Transform.Find returns null and the .gameObject
		// access would then throw.
		GameObject itemIcon = transform.Find("Sprt_ItemIcon").gameObject;
		GameObject itemLabel = transform.Find("Lbl_ItemName").gameObject;
		
		UISprite priceCurrencySprt = transform.Find("Sprt_PriceCurrency").gameObject.GetComponent<UISprite>();
		GameObject priceLabel = transform.Find("Sprt_PriceCurrency/Lbl_Price").gameObject;
		GameObject itemAmtLabel = transform.Find("Sprt_ItemIcon/Sprt_ItemAmtBkgnd/Lbl_ItemAmt").gameObject;
		
		if(UberManager.fv){
			if(fvCoinPrice > 0){
				priceLabel.GetComponent<UILabel>().fontSize = 20;
				priceLabel.GetComponent<UILabel>().text = fvCoinPrice.ToString();
				priceCurrencySprt.spriteName = "atlas_coin_01";
				
				// The currency icon sits at local y 4.0 for coins and 7.3 for gems.
				float ySprtPos = 4.0f;
				Vector3 newSprtPos = priceCurrencySprt.transform.localPosition;
				newSprtPos.y = ySprtPos;
				priceCurrencySprt.transform.localPosition = newSprtPos;
			}
			else{
				priceLabel.GetComponent<UILabel>().fontSize = 22;
				priceLabel.GetComponent<UILabel>().text = priceGems.ToString();
				priceCurrencySprt.spriteName = "menu_button_gem_small";
				
				float ySprtPos = 7.3f;
				Vector3 newSprtPos = priceCurrencySprt.transform.localPosition;
				newSprtPos.y = ySprtPos;
				priceCurrencySprt.transform.localPosition = newSprtPos;
			}
		}
		else{
			priceLabel.GetComponent<UILabel>().fontSize = 20;
			priceLabel.GetComponent<UILabel>().text = priceCoins.ToString();
			priceCurrencySprt.spriteName = "atlas_coin_01";	

			float ySprtPos = 4.0f;
			Vector3 newSprtPos = priceCurrencySprt.transform.localPosition;
			newSprtPos.y = ySprtPos;
			priceCurrencySprt.transform.localPosition = newSprtPos;
		}
		
		itemAmtLabel.GetComponent<UILabel>().text = "+" + amount;
		itemIcon.GetComponent<UI2DSprite>().sprite2D = MySpriteManager.itemSprites[itemIndex];
		// Item names follow chiliPepper in label order, so itemIndex 2 reads the label two entries
		// after it.
		itemLabel.GetComponent<UILabel>().text = GUI_LabelReader.labels[(int)LabelText.chiliPepper+itemIndex];
		
	}
	
	public void OnClick(){
		
		UIPlayTween tween = gameObject.GetComponent<UIPlayTween>();
		if(tween){
			tween.trigger = AnimationOrTween.Trigger.OnDoubleClick;
			tween.Play(true);
		}
		
		GameObject.Find("UI Root").GetComponent<GUI_Control>().TryBuySpecialItem(new SpecialItemDef(itemIndex, amount, priceGems, priceCoins, fvCoinPrice));
		
	}
}
