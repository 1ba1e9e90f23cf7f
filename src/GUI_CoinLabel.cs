/*
 * Shows the coin stat on this label each time the object is enabled or disabled, but only if the
 * stats list is long enough to hold it.
 */
using UnityEngine;

[System.Serializable]
public class GUI_CoinLabel : MonoBehaviour {

	public void OnEnable () {
		// The custom format groups digits with spaces, for example 1234567 becomes "1 234 567".
		if(UberManager.stats.Count > (int)Stat.coins) 
			((UILabel)gameObject.GetComponent(typeof(UILabel))).text = UberManager.stats[(int)Stat.coins].ToString("### ### ##0");
	}

	public void OnDisable () {
		if(UberManager.stats.Count > (int)Stat.coins) 
			((UILabel)gameObject.GetComponent(typeof(UILabel))).text = UberManager.stats[(int)Stat.coins].ToString("### ### ##0");
	}

}
