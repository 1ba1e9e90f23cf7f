/*
 * Shows one owned item. On enable, unless UberManager.initialization is set, it finds the count
 * label, puts the itemIndex sprite on this object, then writes the owned amount. SetVars has to
 * run first, since both amount methods write to the label it finds.
 */
using UnityEngine;

[System.Serializable]
public class GUI_HeldItem_Store : MonoBehaviour
{
	
	public int itemIndex;
	public GameObject myHeldLblBkgnd;
	public UILabel myHeldLbl;

	public virtual void OnEnable()
	{
		if (UberManager.initialization == false)
		{
			SetVars();
		  	SetItemAmt();
		}
	}
	
	public virtual void SetVars()
	{ 
		myHeldLblBkgnd = transform.Find("Sprt_ItemAmtBkgnd").gameObject;
		myHeldLbl = (UILabel) transform.Find("Sprt_ItemAmtBkgnd/Lbl_ItemAmt").gameObject.GetComponent(typeof(UILabel));
		((UI2DSprite) gameObject.GetComponent(typeof(UI2DSprite))).sprite2D = MySpriteManager.itemSprites[itemIndex];
	}
	public virtual void SetItemAmt()
	{
		// The amount is the y of the owned entry, rounded, e.g. 2.6 shows as 3.
		int currInt = Mathf.RoundToInt(UberManager.ownedItems[itemIndex].y);
		myHeldLbl.text = currInt.ToString();
	}
	
	public virtual void IncreaseBoughtItem()
	{
		((UIPlayTween) gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
		int currInt = Mathf.RoundToInt(UberManager.ownedItems[itemIndex].y);
		myHeldLbl.text = currInt.ToString();
	}
	
}
