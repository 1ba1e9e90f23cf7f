/*
 * Configures a gem store button from its type each time it is enabled. The types are a rewarded
 * video offer, an in-app product from UnibillManager, or a free share or Facebook-like reward. For
 * each it sets the labels and the event name and argument on its GUI_ButtonEvent. Buttons with
 * nothing to offer deactivate themselves, as do video and share buttons on the Chinese build. For
 * rewarded video, Update polls the reward amount and AdsonViewer.adson and reruns the setup when
 * either changes.
 */
using UnityEngine;

public class GUI_GemItemButton : MonoBehaviour {

    public GemItemType type;
    public int itemIndex;
    public int awardGems;
    /// <summary>
    /// Records whether the last video setup found a reward, so Update can tell when that changes.
    /// </summary>
    private bool adRewardsAvailable;
    private bool adsonLastTime;
	
	public GUI_GemItemButton(){
	}
	
    public void OnEnable(){
        SetupButton();
    }    
    
	public void SetupButton(){
        // Children are found by fixed path, so a missing child throws here.
        GameObject label = this.transform.Find("Lbl_GemItem").gameObject;
        GameObject price = this.transform.Find("Lbl_Price").gameObject;
        GameObject gemsLabel = this.transform.Find("Sprt_GemIcon/Lbl_GemsNo").gameObject;

        if(type == GemItemType.RewardedVideo){
            ((GUI_Label)price.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
            ((GUI_Label)price.GetComponent(typeof(GUI_Label))).SetText();
            // The price label is set to Free but stays hidden for video offers.
            price.SetActive(false);
			if(UberManager.buildInfo.chineseVersion)
            	gameObject.SetActive(false);
			else{
            // With a reward, clicks send ShowVideoForReward without an argument; with none, the
            // event name is emptied and the gem count reads 0.
            if(UberManager.gemVideoReward>0){
                adRewardsAvailable = true;
                ((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.WatchVideo;
                ((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
                ((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text = UberManager.gemVideoReward.ToString();
                ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = "ShowVideoForReward";
                ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
            }else{
                adRewardsAvailable = false;
                ((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.NoVideoAvailable;
                ((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
                ((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text = "0";
                ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = string.Empty;
                ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
            }
            price.SetActive(false);
			}
        }else if(type == GemItemType.InAppProduct){
            // Before Unibill is ready, the labels keep whatever they already showed. itemIndex
            // must be a valid index into UnibillManager.items.
            if(UnibillManager.unibillInitialized){
                ((UILabel)label.GetComponent(typeof(UILabel))).text = UnibillManager.items[itemIndex].name;
                ((UILabel)price.GetComponent(typeof(UILabel))).text = UnibillManager.items[itemIndex].localizedPriceString;
                // An awardGems of zero or less leaves the gem count blank. The BuyItem event then
                // receives itemIndex as its argument.
                if(awardGems > 0)
                    ((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text =awardGems.ToString();
				else
					((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text =string.Empty;
                ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = "BuyItem";
                ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = true;
                ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).argument = itemIndex;
            }
        }else if(type == GemItemType.ShareKamcord && !UberManager.initialization){
			UISprite ico = (UISprite)this.transform.Find("Sprt_ActionIcon").gameObject.GetComponent(typeof(UISprite));
			if(UberManager.buildInfo.chineseVersion)
            	gameObject.SetActive(false);
			else{
			if(Kamcord.IsEnabled()){
				ico.spriteName = "menu_button_share";
				// The share offer appears only until the player has claimed it. awardGems is
				// replaced by the configured award, whatever value the field held before.
				if(UberManager.stats[(int)Stat.didGetKamcordGems] == 0){
                	awardGems = UberManager.kamcordShareAward;
                	((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.ShareVideo;
                	((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
                	((GUI_Label)price.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
                	((GUI_Label)price.GetComponent(typeof(GUI_Label))).SetText();
                	price.SetActive(false);

				    if(awardGems > 0)
						((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text = awardGems.ToString();
			        else
			            ((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text = string.Empty;
				    ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = "ShowKamcordShareInstructions";
				    ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = true;
				    ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).argument = awardGems;
				}else{
					// Deactivating the button also stops its Update, and OnEnable will not run
					// again until something reactivates it.
					gameObject.SetActive(false);
				}
			}else{
				// Without Kamcord, the same slot becomes a Facebook-like offer, again shown only
				// until it has been claimed.
				ico.spriteName = "facebook-icon";
				if(UberManager.stats[(int)Stat.didLikeFB] == 0){
					awardGems = UberManager.fbLikeAward;
					((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.LikeFB;
					((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
					((GUI_Label)price.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
					((GUI_Label)price.GetComponent(typeof(GUI_Label))).SetText();
					price.SetActive(false);

					if(awardGems > 0)
				               ((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text = awardGems.ToString();
			            else
			               ((UILabel)gemsLabel.GetComponent(typeof(UILabel))).text = string.Empty;
				    ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = "LikeFbPage";
				    ((GUI_ButtonEvent)gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
				}else{
						gameObject.SetActive(false);
				}
			}
			}
        }
    }
    
    public void Update(){
        
        if(type == GemItemType.RewardedVideo){
            // Setup reruns only when availability flips. For example, if the reward goes from 0 to
            // 5 gems while adRewardsAvailable is false, setup reruns once, which sets the flag, so
            // the next frame does nothing.
            if(UberManager.gemVideoReward > 0 && !adRewardsAvailable)
                SetupButton();
            else if(UberManager.gemVideoReward == 0 && adRewardsAvailable)
                SetupButton();
            
            // adsonLastTime starts false, so the first frame with AdsonViewer.adson true also
            // triggers a setup.
            if(adsonLastTime != AdsonViewer.adson){
                adsonLastTime = AdsonViewer.adson;
                SetupButton();
            }
        }
    }
	
    public void Main(){}
}
