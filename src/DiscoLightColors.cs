/*
 * Holds a list of colors set in the inspector; the constructor starts it empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class DiscoLightColors : MonoBehaviour {
	public List<Color> discoColors;
	
	public DiscoLightColors() {
		discoColors = new List<Color>();
	}
	
	void Main() {}
}
