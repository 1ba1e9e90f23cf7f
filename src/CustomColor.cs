using UnityEngine;
using System;

[Serializable]
public class CustomColor 
{
	//the NIGHTMARE EYES color CHANGER 
	//Turns out these are global colors, works for eyes, monster, other possible applicables
	// notice there's a second list in customizationcolors to segregate the colors per unique group

	public int colorIndex;
	/// <summary>
	/// Colors are global across eyes, monster and similar targets; colorGroup places each in its
	/// group.
	/// </summary>
	public Color color;
	public int coinPrice;
	public int gemPrice;
	public int fvCoinPrice;
	public bool isBought;
	public int colorGroup;
	
}
