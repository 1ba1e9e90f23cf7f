/*
 * On every enable, shows the current monster's MenuSelect image, choosing the resource folder by
 * GUI_Control.resDef.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;


[Serializable]
public class GUI_MonsterFinishTexture : MonoBehaviour
{
	public virtual void OnEnable()
	{
		this.SetMyTexture();
	}
	
	public virtual void SetMyTexture()
	{
		Texture2D finishImg = null;
		if (UberManager.monster != null)
		{
			// HD reads from the SD button folder, while SD reads from the finish-image folder. Any
			// other resDef, or no monster, leaves finishImg null and clears the texture.
			if (GUI_Control.resDef == "HD")
			{
				finishImg = Resources.Load("MonsterButtons_SD/MenuSelect_" + UberManager.monster.name) as Texture2D;
			}
			else if (GUI_Control.resDef == "SD")
			{
				finishImg = Resources.Load("MonsterFinishImages_SD/MenuSelect_" + UberManager.monster.name) as Texture2D;
			}
		}
		((UITexture)this.gameObject.GetComponent(typeof(UITexture))).mainTexture = finishImg;
	}
	
	public virtual void Main()
	{
	}
}
