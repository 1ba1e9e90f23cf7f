/*
 * Downloads a cross-promotion text file and turns each promo block in it into a CrossPromoAd with
 * a downloaded image and a link. Start begins the chain only when the build enables cross promos
 * or more games. StartCheckingConnection fetches the URL, and CheckConnection waits on that
 * request to set internetAvailable. On success CheckPromos fetches and parses the file; otherwise
 * the check repeats every 120 seconds. Ads go into the static crossPromos list, which all
 * instances share, and into a parallel instance list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Globalization;

/// <summary>
/// A serializable holder for one promo's texture, its target link and a shown flag.
/// </summary>
[Serializable]
public class CrossPromoAd{
    public Texture2D promoImage;
    public string promoLink;
    public bool wasShown;

    public CrossPromoAd(Texture2D promoImageDef, string promoLinkDef, bool wasShownDef){
        promoImage = promoImageDef; 
        promoLink  = promoLinkDef;
        wasShown   = wasShownDef;
    }
}

public class GUI_CrossPromoReader : MonoBehaviour {

    public List<CrossPromoAd> crossPromos_;
    public static List<CrossPromoAd> crossPromos = new List<CrossPromoAd>();
    public bool testing;
    public string url;
    public TextAsset txtFile;

    private WWW wwwCheck;
    private bool internetAvailable;
    public static string currentAppUrl;
	
	public GUI_CrossPromoReader(){
        crossPromos_ = new List<CrossPromoAd>();
        url = "http://promo.example/news/news.txt";
	}
	
	public void Start(){
        if(UberManager.buildInfo.crossPromo || UberManager.buildInfo.moreGames)
            StartCoroutine(StartCheckingConnection());
	}
	
	public IEnumerator StartCheckingConnection(){
		wwwCheck = new WWW(url);
		yield return StartCoroutine(CheckConnection());
		if(internetAvailable)
			StartCoroutine(CheckPromos());
		else{
			yield return new WaitForSeconds(120);
			// The coroutine is restarted by name as a fresh coroutine, so retries continue until a
			// request succeeds.
			StartCoroutine("StartCheckingConnection");
		}
	}
	
	public IEnumerator CheckPromos(){
		WWW www = new WWW(url);
		yield return www;
        if(www.error != null){
            Debug.Log("error reading crosspromo from server: " + www.error);
            yield break;
		}
		string newsText = null;
        // In testing, the local CrossPromoTest resource replaces the server text, but only after
        // the server request itself has succeeded.
        if(testing){
			TextAsset newsFileData = (TextAsset)Resources.Load("CrossPromoTest");
            newsText = newsFileData.text;
            Debug.LogWarning("Loading CrossPromo Locally!");
        }else{
			newsText = www.text;
        }
		
		List<String> fileLines = null;
		fileLines = newsText.Split('\n').ToList();
		for (int lineIdx = 0; lineIdx < fileLines.Count; lineIdx++){
			string line = fileLines[lineIdx];
			if(line.IndexOf("<CrossPromo")>-1){
				
				// The promo number is the text after the last underscore on the marker line, so a
				// line ending in _2 gives 2.
				int breakPos = line.LastIndexOf("_");
				string thisPromoNoString = line.Substring(breakPos+1);
				int currentPromoNo = Mathf.RoundToInt(float.Parse(thisPromoNoString, CultureInfo.InvariantCulture.NumberFormat));
				
				WWW wwwImage = null;
				
				// A promo is added only while fewer ads are loaded than its number, so blocks must
				// be numbered 1, 2, 3 in order. If promo 1's image fails, the count stays 0 and
				// promo 2 is stored first.
				if(crossPromos.Count < currentPromoNo){
                    Texture2D promoImageDef = null;
					string promoLinkDef = null;
					
					string promoImageLink = null;
					// Fields sit at fixed offsets from the marker: the image URL is 8 lines down
					// for HD and 10 otherwise, and the link is 12 lines down. A file that ends
					// earlier throws.
					if(GUI_Control.resDef=="HD")
						promoImageLink = fileLines[lineIdx+8];
					else
						promoImageLink = fileLines[lineIdx+10];
				
					 promoLinkDef = fileLines[lineIdx+12];
					wwwImage = new WWW(promoImageLink);
					yield return wwwImage;
					if(wwwImage.error != null){
                        Debug.LogError("www load image error at URL: " + promoImageLink);
                        Debug.LogError(wwwImage.error);
					}else{
						// The 4x4 texture is only a placeholder, because LoadImageIntoTexture
						// resizes it to the downloaded image.
						promoImageDef = new Texture2D(4, 4, TextureFormat.RGB24, false);
						wwwImage.LoadImageIntoTexture(promoImageDef);
						crossPromos.Add(new CrossPromoAd(promoImageDef, promoLinkDef, false));
						// Each list gets a separate object, so a wasShown flag set on one is not
						// reflected in the other.
						crossPromos_.Add(new CrossPromoAd(promoImageDef, promoLinkDef, false));
					}
				}
			}
		}
	}
	
	public IEnumerator CheckConnection(){
		yield return wwwCheck;
		if (wwwCheck.error!=null)
			internetAvailable = false;
		else
			internetAvailable = true;
	}
	
	public void Main(){}
}
