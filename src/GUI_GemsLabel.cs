/*
 * Shows the player's gem count on this label whenever it is enabled or disabled, but only once
 * UberManager.stats is long enough to hold the gems entry. With the format ### ### ##0, 1234567
 * reads 1 234 567, and the final 0 keeps at least one digit.
 */
using UnityEngine;

public class GUI_GemsLabel : MonoBehaviour {
	
    public GUI_GemsLabel(){
    }

    public void OnEnable(){
        if(UberManager.stats.Count>(int)Stat.gems)
	        ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.stats[(int)Stat.gems].ToString("### ### ##0");
    }

    public void OnDisable(){
        if(UberManager.stats.Count>(int)Stat.gems)
 	       ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.stats[(int)Stat.gems].ToString("### ### ##0");
    }

    public void Main(){}
}
