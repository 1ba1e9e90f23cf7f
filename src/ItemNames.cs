/*
 * Declares a serializable enum with two item values, HotPepper and Pistol.
 */
using UnityEngine;
[System.Serializable]
public enum ItemNames{HotPepper, Pistol};
