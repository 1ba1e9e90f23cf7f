using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CustomizationSkins : MonoBehaviour {
	
	//NIGHTMARE EYES TEXTURE CHANGER
	//the text TXT instructions say you have to assign all the skins to the eyes exactly, some unknown impact that would have
	//that's why we literally assigned the controller script to the eye that we're going to change in the prefab, otherwise abominations happen
	//(-like all eyes changing)
	//as general rule of thumb, must also assign the the bonus godhand to the dedicated eye colors changer list
	
	public CustomSkin[] customSkins_;
	
	
	/// <summary>
	/// Filled from customSkins_ in Awake. The skin controller is assigned to the eye being
	/// changed so other eyes stay as they are.
	/// </summary>
	[NonSerialized]
	public static List<CustomSkin> customSkins = new List<CustomSkin>();
	
	public void Awake()
	{
		customSkins.AddRange(customSkins_);
	}
	
	void Main() {}
}
