/*
 * Drives one skin entry in a carousel. SetSkinBtn draws its swatch and price tag, SetSkin applies
 * the skin to the monster and updates the color buttons, and a click swipes the carousel on. Skin
 * index 0 is the default look, whose sprite is named by skin directly. Other indices use a
 * "swatch_" sprite and custom material textures.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;


[Serializable]
public class GUI_SkinBtn : MonoBehaviour
{
	public CustomSkin mySkinItem;
	
	public UISprite mySkinSprite;
	
	public GameObject myPriceParent;
	
	public GameObject myCoinIcon;
	
	public GameObject myGemIcon;
	
	public UILabel myPriceLbl;
	
	public GUI_IngameBtnsSetter myPanel;
	
	public virtual void SetSkinBtn()
	{
		if (this.mySkinItem.skinIndex == 0)
		{
			this.mySkinSprite.spriteName = this.mySkinItem.skin;
		}
		else
		{
			this.mySkinSprite.spriteName = "swatch_" + this.mySkinItem.skin;
		}
		// Ownership here is read from the shared customSkins entry at skinIndex, while SetSkin
		// reads mySkinItem.isBought.
		if (((CustomSkin)CustomizationSkins.customSkins[this.mySkinItem.skinIndex]).isBought)
		{
			this.myPriceParent.SetActive(false);
		}
		else
		{
			this.myPriceParent.SetActive(true);
			// In the fv build, a positive fvCoinPrice is shown with the coin icon; zero or less
			// falls back to gemPrice with the gem icon. Other builds always show coinPrice with
			// the coin icon.
			if (UberManager.fv)
			{
				if (this.mySkinItem.fvCoinPrice > 0)
				{
					this.myCoinIcon.SetActive(true);
					this.myGemIcon.SetActive(false);
					this.myPriceLbl.text = this.mySkinItem.fvCoinPrice.ToString();
				}
				else
				{
					this.myCoinIcon.SetActive(false);
					this.myGemIcon.SetActive(true);
					this.myPriceLbl.text = this.mySkinItem.gemPrice.ToString();
				}
			}
			else
			{
				this.myCoinIcon.SetActive(true);
				this.myGemIcon.SetActive(false);
				this.myPriceLbl.text = this.mySkinItem.coinPrice.ToString();
			}
		}
	}
	
	public virtual void SetSkin()
	{
		GameObject monsterController;
		monsterController = GameObject.Find("__MonsterController");
		// Without a "__MonsterController" object in the scene, the click does nothing at all.
		if (monsterController)
		{
			// The default skin restores the regular materials and disables all four color buttons
			// with white. A custom skin applies its texture, sets usingCustomSkin, and enables the
			// buttons with the stored current colors.
			if (this.mySkinItem.skinIndex == 0)
			{
				((MonsterController)monsterController.GetComponent(typeof(MonsterController))).ApplyProperMtls();
				Statics.usingCustomSkin = false;
				this.myPanel.SetColor_1_Btn(false, Color.white, false);
				this.myPanel.SetColor_2_Btn(false, Color.white, false);
				this.myPanel.SetColor_3_Btn(false, Color.white, false);
				this.myPanel.SetColor_Eye_Btn(false, Color.white, false);
				this.myPanel.DidSelectSkin(0);
			}
			else
			{
				((MonsterController)monsterController.GetComponent(typeof(MonsterController))).SetCustomMtlTexture(this.mySkinItem.skin, true);
				Statics.usingCustomSkin = true;
				this.myPanel.SetColor_1_Btn(true, UberManager.currentColor_1, false);
				this.myPanel.SetColor_2_Btn(true, UberManager.currentColor_2, false);
				this.myPanel.SetColor_3_Btn(true, UberManager.currentColor_3, false);
				this.myPanel.SetColor_Eye_Btn(true, UberManager.currentEyeClr, false);
				this.myPanel.DidSelectSkin(this.mySkinItem.skinIndex);
			}
			// An unowned skin has already been applied above but is not saved; the buy prompt
			// opens instead.
			if (this.mySkinItem.isBought)
			{
				// loadedMonster is 1-based, so monster 1 stores its skin at index 0.
				UberManager.customSavedSkins_Ints[UberManager.loadedMonster - 1] = this.mySkinItem.skinIndex;
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HideIngameMessage(0);
			}
			else
			{
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).AskToBuySkin(this.mySkinItem);
			}
		}
	}
	
	/// <summary>
	/// Expects a GUI_Carousel on this button's grandparent object.
	/// </summary>
	public virtual void OnClick()
	{
		((GUI_Carousel)this.transform.parent.parent.gameObject.GetComponent(typeof(GUI_Carousel))).SwipeToNext();
	}
	
	public virtual void Main()
	{
	}
}
