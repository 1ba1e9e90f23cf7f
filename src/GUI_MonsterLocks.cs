/*
 * When enabled and the price list has entries, shows the price for monsterNo while it is above
 * zero, plus the gem price in the fv build, and hides the unlocked image. A price of zero or less
 * hides both prices and shows the unlocked image.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_MonsterLocks : MonoBehaviour
{
	public int monsterNo;
	
	public GameObject monsterPriceGo;
	
	public GameObject monsterGemPriceGo;
	
	public GameObject monsterUnlockedImgGo;
	
	public virtual void OnEnable()
	{
		// With an empty price list, nothing is changed and the scene's visibility stays.
		if (UberManager.monsterPrices.Count > 0)
		{
			if (UberManager.monsterPrices[monsterNo] > 0)
			{
				this.monsterPriceGo.SetActive(true);
				if (UberManager.fv)
				{
					this.monsterGemPriceGo.SetActive(true);
				}
				this.monsterUnlockedImgGo.SetActive(false);
			}
			else
			{
				this.monsterPriceGo.SetActive(false);
				this.monsterGemPriceGo.SetActive(false);
				this.monsterUnlockedImgGo.SetActive(true);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
