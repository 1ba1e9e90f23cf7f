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
	/// Static runtime lists kept apart from the inspector arrays and not filled in this class.
	/// </summary>
	[NonSerialized]
	public static List<CustomColor> customColors = new List<CustomColor>();
	[NonSerialized] 
	public static List<CustomColor> customColors_2 = new List<CustomColor>();
	[NonSerialized]
	public static List<CustomColor> customColors_3 = new List<CustomColor>();
	[NonSerialized]
	public static List<CustomColor> customColors_Eye = new List<CustomColor>();
	
	void Main() {}
}
