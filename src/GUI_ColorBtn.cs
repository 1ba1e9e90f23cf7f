/*
 * Drives one customization colour button. SetColorBtn paints the swatch and either hides the price
 * or shows a coin or gem price. SetColor applies the colour to one of four slots. For a bought
 * colour it saves the colour index for the loaded monster and hides the in-game message, and for
 * an unbought one it asks to buy. A click only swipes the parent carousel.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ColorBtn : MonoBehaviour {
	
	public int				   colorGroup;
	public CustomColor		   myColorItem;
	public UIWidget			   myColorSprite;
	public GameObject		   myPriceParent;
	public GameObject          myCoinIcon;
	public GameObject          myGemIcon;
	public UILabel			   myPriceLbl;
	public ApplyTo             applyTo;
	public GUI_IngameBtnsSetter          myPanel;
	
	public void SetColorBtn (){
		myColorSprite.color = myColorItem.color;
		System.Collections.Generic.List<CustomColor>    cc = null;
		// colorGroup must be 1 to 4. Any other value leaves cc null, and the lookup below throws.
		if(colorGroup == 1) cc = CustomizationColors.customColors;
		else if(colorGroup == 2) cc = CustomizationColors.customColors_2;
		else if(colorGroup == 3) cc = CustomizationColors.customColors_3;
		else if(colorGroup == 4) cc = CustomizationColors.customColors_Eye;
		// Ownership is read from the shared group list by colorIndex, not from
		// myColorItem.isBought as SetColor does.
		if(cc[myColorItem.colorIndex].isBought) {
			myPriceParent.SetActive(false);
		}
		else {
			myPriceParent.SetActive(true);
			// In fv mode the coin price is shown only when fvCoinPrice is positive, and otherwise
			// the gem price. Outside fv mode the regular coinPrice is always shown.
			if(UberManager.fv) {
				if(myColorItem.fvCoinPrice > 0) {
					myCoinIcon.SetActive(true);
					myGemIcon.SetActive(false); 
					myPriceLbl.text = myColorItem.fvCoinPrice.ToString();
				}
				else {
					myCoinIcon.SetActive(false);
					myGemIcon.SetActive(true); 
					myPriceLbl.text = myColorItem.gemPrice.ToString();	
				}
			}
			else {
				myCoinIcon.SetActive(true);
				myGemIcon.SetActive(false); 
				myPriceLbl.text = myColorItem.coinPrice.ToString();
			}
		}
	}
	
	public void SetColor () {
		// Looks up the manager by object name on every call, so an object named "__UberManager"
		// must exist in the scene.
		UberManager uberManager = (UberManager) GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
		if(applyTo == ApplyTo.Color_1) {
			// Each branch follows the same pattern, passing slot number 1, 2, 3 or 4 for Color_1,
			// Color_2, Color_3 or Eyes.
			uberManager.SetCustomColor(1, myColorItem.color,myColorItem.isBought);
			myPanel.SetColor_1_Btn(true, myColorItem.color, false);
			if(myColorItem.isBought) {
				// loadedMonster is 1-based here, so monster 1 saves to index 0.
				UberManager.customSavedColors_1_Ints[UberManager.loadedMonster - 1] = myColorItem.colorIndex;
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HideIngameMessage(0);
			}
			else
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).AskToBuyColor(myColorItem);
		}
		else if(applyTo == ApplyTo.Color_2) {
			uberManager.SetCustomColor(2, myColorItem.color,myColorItem.isBought);
			myPanel.SetColor_2_Btn(true, myColorItem.color, false);
			if(myColorItem.isBought) {
				UberManager.customSavedColors_2_Ints[UberManager.loadedMonster - 1] = myColorItem.colorIndex;
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HideIngameMessage(0);
			}
			else 
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).AskToBuyColor(myColorItem);
		}
		else if(applyTo == ApplyTo.Color_3) {
			uberManager.SetCustomColor(3, myColorItem.color,myColorItem.isBought);
			myPanel.SetColor_3_Btn(true, myColorItem.color, false);
			if(myColorItem.isBought) {
				UberManager.customSavedColors_3_Ints[UberManager.loadedMonster - 1] = myColorItem.colorIndex;
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HideIngameMessage(0);
			}
			else 
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).AskToBuyColor(myColorItem);
		}
		else if(applyTo == ApplyTo.Eyes) {
			uberManager.SetCustomColor(4, myColorItem.color,myColorItem.isBought);
			myPanel.SetColor_Eye_Btn(true, myColorItem.color, false);
			if(myColorItem.isBought) {
				UberManager.customSavedColors_Eyes_Ints[UberManager.loadedMonster - 1] = myColorItem.colorIndex;
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HideIngameMessage(0);
			}
			else
				((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).AskToBuyColor(myColorItem);
		}
	}
	
	/// <summary>
	/// Clicking does not apply the colour. It only advances the carousel on the grandparent.
	/// </summary>
	public void OnClick () {
		((GUI_Carousel) transform.parent.parent.gameObject.GetComponent(typeof(GUI_Carousel))).SwipeToNext();	
	}

}
