/*
 * Holds the UITexture for a cross-promotion image, and SetPromoAd swaps a given texture into it.
 */
using UnityEngine;

public class GUI_CrossPromo : MonoBehaviour {

	public UITexture promoTexture;
	
	public void SetPromoAd(Texture2D image){
		promoTexture.mainTexture = image;
	}
	
	public void Main(){}
}
