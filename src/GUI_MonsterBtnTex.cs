/*
 * Loads a texture named by myTextureName from the "MonsterButtons_" folder for the given
 * resolution and puts it on this UITexture. For example, resDef "SD" reads MonsterButtons_SD/
 * followed by myTextureName.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;


[Serializable]
public class GUI_MonsterBtnTex : MonoBehaviour
{
	public string myTextureName;
	
	public virtual void SetMyTexture(string resDef)
	{
		Texture2D texture = Resources.Load("MonsterButtons_" + resDef + "/" + this.myTextureName) as Texture2D;
		((UITexture)this.gameObject.GetComponent(typeof(UITexture))).mainTexture = texture;
	}
	
	public virtual void Main()
	{
	}
}
