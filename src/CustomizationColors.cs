using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CustomizationColors : MonoBehaviour {
	
	//the NIGHTMARE EYES TEXTURE CHANGER 
	//per-group customizations, 3rd group always targets the frog normal mouth standard color,
	// the 4th group is EYES ONLY.
	// make sure to assign the custom colors in the inspector to one of the groups
	
	public CustomColor[] customColors_;
	/// <summary>
	/// Group arrays set in the inspector; the third group targets the frog mouth standard color and
	/// the Eye group is for eyes only.
	/// </summary>
	public CustomColor[] customColors_2_;
	public CustomColor[] customColors_3_;
	public CustomColor[] customColors_Eye_;
	
	/// <summary>
	/// Static runtime lists, filled from the inspector arrays in Awake.
	/// </summary>
	[NonSerialized]
	public static List<CustomColor> customColors = new List<CustomColor>();
	[NonSerialized] 
	public static List<CustomColor> customColors_2 = new List<CustomColor>();
	[NonSerialized]
	public static List<CustomColor> customColors_3 = new List<CustomColor>();
	[NonSerialized]
	public static List<CustomColor> customColors_Eye = new List<CustomColor>();
	
	public void Awake()
	{
		customColors.AddRange(customColors_);
		customColors_2.AddRange(customColors_2_);
		customColors_3.AddRange(customColors_3_);
		customColors_Eye.AddRange(customColors_Eye_);
	}
	
	void Main() {}
}
