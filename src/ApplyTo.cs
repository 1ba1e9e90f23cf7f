/*
 * Declares a serializable enum of four values: three numbered color slots and eyes.
 */
using UnityEngine;
[System.Serializable]
public enum ApplyTo{ Color_1, Color_2, Color_3, Eyes }
