/*
 * SetLink copies this button's app URL into the shared GUI_CrossPromoReader.currentAppUrl.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_MoreGamesBtn : MonoBehaviour
{
	public string myAppUrl;
	
	public virtual void SetLink()
	{
		GUI_CrossPromoReader.currentAppUrl = this.myAppUrl;
	}
	
	public virtual void Main()
	{
	}
}
