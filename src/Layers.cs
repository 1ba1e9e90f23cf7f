/*
 * Maps names to layer numbers 8 to 26, with several names sharing one number, such as FootSearch
 * and Podest_Inv at 18.
 */
using UnityEngine;
/// <summary>
/// Since numbers repeat, turning one back into a name may give either member.
/// </summary>
[System.Serializable]
public enum Layers{ Mouth = 8, InputPln = 9, Eyes = 10, Eyelids = 11, Podest = 12, AnimNode = 13, Head = 14, Polyps = 15, LocalInput = 16, InputBlocker = 17, FootSearch = 18, Toes = 19, HidingPlaces = 20, Bugs = 21, MouthCloser = 22, NGUI = 23, GuiBugs = 24, FeetReturner = 25, Belly = 26, Podest_Inv = 18, ChestCollider = 21, Eye_Search = 25, Head_Search = 14, TongueCollider = 22, Birdhouse = 26};
