using UnityEngine;

// This class holds the colors a bug can have. It is basically a collection of bools that can be parsed easily.
[System.Serializable]
public class BugColors {
	public bool orange;
	public bool purple;
	public bool blue;
	public bool red;
	public bool green;
	
	
	public BugColors(bool orange_Def,bool purple_Def,bool blue_Def,bool red_Def,bool green_Def){
		this.orange=orange_Def;
		this.purple=purple_Def;
		this.blue=blue_Def;
		this.red=red_Def;
		this.green=green_Def;
	}
}
