/*
 * On enable, writes the price for monsterNo into this UILabel once prices exist. It shows the gem
 * price when gemPrice is set; otherwise it shows the free-version price under fv or the regular
 * price.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_MonsterPrice : MonoBehaviour
{
	public int monsterNo;
	
	public bool gemPrice;
	
	public virtual void OnEnable()
	{
		if (UberManager.monsterPrices.Count > 0)
		{
			if (!this.gemPrice)
			{
				// The "### ###" format groups the last three digits with a space, e.g. 12500 is
				// shown as "12 500".
				if (!UberManager.fv)
				{
					((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.monsterPrices[monsterNo].ToString("### ###");
				}
				else
				{
					((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.monsterFreePrices[monsterNo].ToString("### ###");
				}
			}
			else
			{
				((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.monsterGemPrices[monsterNo].ToString("### ###");
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
