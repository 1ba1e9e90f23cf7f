/*
 * Holds one purchasable skin: its index, object, three prices, bought flag and skin string.
 */
using UnityEngine;
using System;

[Serializable]
public class CustomSkin 
{
	//the NIGHTMARE EYES TEXTURE CHANGER 

	public int skinIndex;
	public GameObject skinObject;
	public int coinPrice;
	public int gemPrice;
	public int fvCoinPrice;
	public bool isBought;
	public string skin;
	
}
