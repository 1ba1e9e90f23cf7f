/*
 * What a purchase buys: nothing, a special item, a skin or colour.
 */
using UnityEngine;
[System.Serializable]
public enum BuyItemType{ None, SpecialItem, CustomSkin, CustomColor };
