/*
 * Drives the in-game menu buttons and the customization menu built from tweened panels: the skin
 * carousel, four color carousels (1, 2, 3 and Eye) and a confirm-purchase popup. OnEnable places
 * the help and kamcordButton buttons for the loaded monster. ToggleCustomizationMenu and the
 * SwitchTo coroutines show one carousel at a time, slide a selection indicator to its button, and
 * lower Statics.GUI_Controllable for the 0.5 s transition before raising it again. ShowRusr picks
 * a price and currency for the popup, and BoughtColor/BoughtSkin mark items bought and refresh the
 * visible carousel. Tutorial hints are driven by flags in UberManager.stats.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_IngameBtnsSetter : MonoBehaviour {
	
	//customization btns
	public GameObject helpBtn;
	public GameObject kamcordButton;
	public UITweener topLeftHolderTwn;
	public UITweener topRightHolderTwn;
	public UITweener coinsTwn;
	public UITweener bottomLeftHolderTwn;
	public UITweener itemCarouselTween;
	public UITweener skinCarouselTwn;
	public UITweener color_1_CarouselTwn;
	public UITweener color_2_CarouselTwn;
	public UITweener color_3_CarouselTwn;
	public UITweener color_Eye_CarouselTwn;
	public TweenPosition selectionIndicator;
	public GameObject skinSelectionIndicator;
	public GameObject skinTutSelect;
	public GameObject[] colorSelectTuts;
	public GameObject customizeBtn;
	public GameObject storageBtn;
	public GameObject skinsBtn;
	public GameObject colors_1_Btn;
	public GameObject colors_2_Btn;
	public GameObject colors_3_Btn;
	public GameObject colors_Eye_Btn;
	public GameObject coinsLabel;
	public GameObject gemsLabel;
	public GameObject message;
	
	/// <summary>
	/// Layout positions from the first enable. They are reused on later enables because the
	/// kamcordButton can be moved onto the help button's slot.
	/// </summary>
	private Vector3 initialHelpPos;
	private Vector3 initialKamcordPos;
	private bool initialsSet;
	[System.NonSerialized]
	public static bool guiHidden;
	/// <summary>
	/// Scratch reference reused by the SetColor_*_Btn methods. It holds nothing between calls.
	/// </summary>
	private GUI_Carousel relevantCarousel;
	private bool didUncontrol;
	
	public void OnEnable(){

		// Capture only once. The storage branch below moves kamcordButton to initialHelpPos, so
		// capturing again would record the moved position as the original.
		if (!initialsSet){
			initialHelpPos = helpBtn.transform.localPosition;
			initialKamcordPos = kamcordButton.transform.localPosition;
			initialsSet = true;
		}
		Debug.Log ("loaded monster: " + UberManager.loadedMonster);
		
		// Monster 1 keeps both buttons at their captured spots. Any other value hides help and
		// moves kamcordButton into help's old spot.
		if (UberManager.loadedMonster == 1){ //validation monster
			helpBtn.SetActive(true);
			helpBtn.transform.localPosition = initialHelpPos;
			kamcordButton.transform.localPosition = initialKamcordPos;
		}else{                                //storage monster
			helpBtn.SetActive(false);
			kamcordButton.transform.localPosition = initialHelpPos;
		}
		
		// Outside initialization, the bottom-left holder is shown only when all three tutorial
		// stats are nonzero. Any single zero hides it.
		if (!UberManager.initialization){

			if (UberManager.stats[(int)Stat.everSeenTutorial] == 0 ||
			    UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0 ||
			    UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
				bottomLeftHolderTwn.gameObject.SetActive(false);
			else
				bottomLeftHolderTwn.gameObject.SetActive(true);
			
			storageBtn.SetActive(true);
		}
		
		// The customize button always re-enables showing its main sprite, matching the not-in-menu
		// state.
		customizeBtn.GetComponent<UISprite>().spriteName = "btn_customize_main"; 
		skinSelectionIndicator.SetActive(false);
		
	}
	
	/// <summary>
	/// Toggles between a hidden, paused state and the normal state. Each tween's direction is read
	/// from Statics.inCustomizationMenu before the flag is overwritten.
	/// </summary>
	public void HideGUI(){

		if (!guiHidden){
			itemCarouselTween.gameObject.SetActive(false);
			topLeftHolderTwn.Play(!Statics.inCustomizationMenu);
			topRightHolderTwn.Play(!Statics.inCustomizationMenu);
			bottomLeftHolderTwn.gameObject.SetActive(false);
			itemCarouselTween.Play(!Statics.inCustomizationMenu);
			storageBtn.SetActive(false);
			Statics.inCustomizationMenu = true;
			// A timeScale of 0 freezes scaled time, so WaitForSeconds in the coroutines below does
			// not finish until it is set back to 1.
			Time.timeScale = 0;
			guiHidden = true;
		}
		else{
			itemCarouselTween.gameObject.SetActive(true);
			topLeftHolderTwn.Play(!Statics.inCustomizationMenu);
			topRightHolderTwn.Play(!Statics.inCustomizationMenu);
			bottomLeftHolderTwn.gameObject.SetActive(true);
			itemCarouselTween.Play(!Statics.inCustomizationMenu);
			storageBtn.SetActive(true);
			Statics.inCustomizationMenu = false;
			Time.timeScale = 1;
			guiHidden = false;
		}
		
	}
	
	#region HIERARCHY_CONTROL FUNCTIONS
	
	/// <summary>
	/// Opens or closes the customization menu, depending on Statics.inCustomizationMenu. The flag
	/// is flipped only after every tween has been started.
	/// </summary>
	public IEnumerator ToggleCustomizationMenu(){

		if (!Statics.inCustomizationMenu){

			// Opening: the menu is always reset to the skin page, with the color carousels
			// inactive and the indicator aimed at the skins button.
			customizeBtn.GetComponent<UISprite>().spriteName = "menu_button_no_small"; 
			SetCustomizationTutorials();
			
			coinsTwn.gameObject.SetActive(true);
			
			// With fv set, both coins and gems show. Otherwise only coins show.
			if (UberManager.fv){
				coinsLabel.SetActive(true);
				gemsLabel.SetActive(true);
			}else{
				coinsLabel.SetActive(true);
				gemsLabel.SetActive(false);	
			}
			
			skinCarouselTwn.gameObject.SetActive(true);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			
			skinsBtn.SetActive(true);
			colors_1_Btn.SetActive(true);
			colors_2_Btn.SetActive(true);
			colors_3_Btn.SetActive(true);
			colors_Eye_Btn.SetActive(true);
			selectionIndicator.gameObject.SetActive(true);
			
			// The indicator tweens from wherever it currently sits to the target button's y.
			// Resetting to the beginning makes the next Play start from the new 'from' value.
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = skinsBtn.transform.localPosition.y;
			selectionIndicator.ResetToBeginning();
		}else{
			customizeBtn.GetComponent<UISprite>().spriteName = "btn_customize_main";
			itemCarouselTween.gameObject.SetActive(true);
			// Closing: reverts the preview to the last owned customizations through the
			// GUI_Control on "UI Root". Yielding one frame lets that coroutine start before the
			// tweens run.
			StartCoroutine( GameObject.Find("UI Root").GetComponent<GUI_Control>().ResetToLastOwnedCustomizations() );
			yield return null;
		}
		
		// The flag is not flipped yet, so opening plays forward (!false) and closing plays in
		// reverse. Carousels are animated only if they are active.
		topLeftHolderTwn.Play(!Statics.inCustomizationMenu);
		topRightHolderTwn.Play(!Statics.inCustomizationMenu);
		bottomLeftHolderTwn.Play(!Statics.inCustomizationMenu);
		itemCarouselTween.Play(!Statics.inCustomizationMenu);
		if (coinsTwn.gameObject.activeSelf)
			coinsTwn.Play(!Statics.inCustomizationMenu);
		if (skinCarouselTwn.gameObject.activeSelf)
			skinCarouselTwn.Play(!Statics.inCustomizationMenu);
		if (color_1_CarouselTwn.gameObject.activeSelf)
			color_1_CarouselTwn.Play(!Statics.inCustomizationMenu);
		if (color_2_CarouselTwn.gameObject.activeSelf)
			color_2_CarouselTwn.Play(!Statics.inCustomizationMenu);
		if (color_3_CarouselTwn.gameObject.activeSelf)
			color_3_CarouselTwn.Play(!Statics.inCustomizationMenu);
		if (color_Eye_CarouselTwn.gameObject.activeSelf)
			color_Eye_CarouselTwn.Play(!Statics.inCustomizationMenu);
		selectionIndicator.Play(true);
		
		// Input is locked for the 0.5 s tween window. The counter is raised again only when this
		// coroutine resumes after the wait.
		Statics.inCustomizationMenu = !Statics.inCustomizationMenu;
		Statics.GUI_Controllable --;
		yield return new WaitForSeconds(0.5f);
		Statics.GUI_Controllable ++;
		
		// After the transition, opening hides the item carousel. Closing deactivates every
		// customization button, carousel and the coins panel once their reverse tweens have had
		// time to finish.
		if (Statics.inCustomizationMenu)
			itemCarouselTween.gameObject.SetActive(false);
		else{
			skinsBtn.SetActive(false);
			colors_1_Btn.SetActive(false);
			colors_2_Btn.SetActive(false);
			colors_3_Btn.SetActive(false);
			colors_Eye_Btn.SetActive(false);
			selectionIndicator.gameObject.SetActive(false);
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			coinsTwn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing if the skin page is already showing. Example: with color 2 showing, the skin
	/// carousel is activated and plays in, color 2 plays out, and after 0.5 s color 2 is
	/// deactivated.
	/// </summary>
	public IEnumerator SwitchToSkinCustomization(){
		if (!skinCarouselTwn.gameObject.activeSelf){
			
			StartCoroutine( GameObject.Find("UI Root").GetComponent<GUI_Control>().ResetToLastOwnedCustomizations() );
			yield return null;
			
			skinCarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = skinsBtn.transform.localPosition.y;
			selectionIndicator.ResetToBeginning();
			
			// Always true here, since the carousel was activated just above. The other carousels
			// play in reverse only if currently shown.
			if (skinCarouselTwn.gameObject.activeSelf)
				skinCarouselTwn.Play(true);
			if (color_1_CarouselTwn.gameObject.activeSelf)
				color_1_CarouselTwn.Play(false);
			if (color_2_CarouselTwn.gameObject.activeSelf)
				color_2_CarouselTwn.Play(false);
			if (color_3_CarouselTwn.gameObject.activeSelf)
				color_3_CarouselTwn.Play(false);
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
				color_Eye_CarouselTwn.Play(false);
			selectionIndicator.Play(true);
			
			// Same 0.5 s input lock as ToggleCustomizationMenu. The later deactivation removes
			// whichever color carousel slid out.
			Statics.GUI_Controllable --;

			yield return new WaitForSeconds(0.5f);
			
			Statics.GUI_Controllable ++;
			
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same pattern as SwitchToSkinCustomization, targeting color group 1. It first marks the color
	/// tutorial as done through DidSwitchToColor(1).
	/// </summary>
	public IEnumerator SwitchToColor_1_Customization(){
		if (!color_1_CarouselTwn.gameObject.activeSelf){

			DidSwitchToColor(1);
			StartCoroutine( GameObject.Find("UI Root").GetComponent<GUI_Control>().ResetToLastOwnedCustomizations() );
			yield return null;
			
			color_1_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = colors_1_Btn.transform.localPosition.y;
			selectionIndicator.ResetToBeginning();
			
			if (skinCarouselTwn.gameObject.activeSelf)
				skinCarouselTwn.Play(false);
			if (color_1_CarouselTwn.gameObject.activeSelf)
				color_1_CarouselTwn.Play(true);
			if (color_2_CarouselTwn.gameObject.activeSelf)
				color_2_CarouselTwn.Play(false);
			if (color_3_CarouselTwn.gameObject.activeSelf)
				color_3_CarouselTwn.Play(false);
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
				color_Eye_CarouselTwn.Play(false);
			selectionIndicator.Play(true);
			
			Statics.GUI_Controllable --;

			yield return new WaitForSeconds(0.5f);
			
			Statics.GUI_Controllable ++;

			// Every carousel except color 1 ends deactivated, whichever one was showing before.
			skinCarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Color group 2 version of the switch. It marks tutorial hint index 1 through
	/// DidSwitchToColor(2).
	/// </summary>
	public IEnumerator SwitchToColor_2_Customization(){
		if (!color_2_CarouselTwn.gameObject.activeSelf){

			DidSwitchToColor(2);
			StartCoroutine( GameObject.Find("UI Root").GetComponent<GUI_Control>().ResetToLastOwnedCustomizations() );
			yield return null;
			
			color_2_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = colors_2_Btn.transform.localPosition.y;
			selectionIndicator.ResetToBeginning();
			
			if (skinCarouselTwn.gameObject.activeSelf)
				skinCarouselTwn.Play(false);
			if (color_1_CarouselTwn.gameObject.activeSelf)
				color_1_CarouselTwn.Play(false);
			if (color_2_CarouselTwn.gameObject.activeSelf)
				color_2_CarouselTwn.Play(true);
			if (color_3_CarouselTwn.gameObject.activeSelf)
				color_3_CarouselTwn.Play(false);
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
				color_Eye_CarouselTwn.Play(false);
			selectionIndicator.Play(true);
			
			Statics.GUI_Controllable --;

			yield return new WaitForSeconds(0.5f);
			
			Statics.GUI_Controllable ++;
			
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Color group 3 version of the switch. It marks tutorial hint index 2 through
	/// DidSwitchToColor(3).
	/// </summary>
	public IEnumerator SwitchToColor_3_Customization(){
		if (!color_3_CarouselTwn.gameObject.activeSelf){

			DidSwitchToColor(3);
			StartCoroutine( GameObject.Find("UI Root").GetComponent<GUI_Control>().ResetToLastOwnedCustomizations() );
			yield return null;
			
			color_3_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = colors_3_Btn.transform.localPosition.y;
			selectionIndicator.ResetToBeginning();
			
			if (skinCarouselTwn.gameObject.activeSelf)
				skinCarouselTwn.Play(false);
			if (color_1_CarouselTwn.gameObject.activeSelf)
				color_1_CarouselTwn.Play(false);
			if (color_2_CarouselTwn.gameObject.activeSelf)
				color_2_CarouselTwn.Play(false);
			if (color_3_CarouselTwn.gameObject.activeSelf)
				color_3_CarouselTwn.Play(true);
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
				color_Eye_CarouselTwn.Play(false);
			selectionIndicator.Play(true);
			
			Statics.GUI_Controllable --;

			yield return new WaitForSeconds(0.5f);
			
			Statics.GUI_Controllable ++;
			
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Eye color version of the switch, passed to DidSwitchToColor as group 4, which is hint index
	/// 3.
	/// </summary>
	public IEnumerator SwitchToColor_Eye_Customization(){
		if (!color_Eye_CarouselTwn.gameObject.activeSelf){

			DidSwitchToColor(4);
			StartCoroutine( GameObject.Find("UI Root").GetComponent<GUI_Control>().ResetToLastOwnedCustomizations() );
			yield return null;
			
			color_Eye_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = colors_Eye_Btn.transform.localPosition.y;
			selectionIndicator.ResetToBeginning();
			
			if (skinCarouselTwn.gameObject.activeSelf)
				skinCarouselTwn.Play(false);
			if (color_1_CarouselTwn.gameObject.activeSelf)
				color_1_CarouselTwn.Play(false);
			if (color_2_CarouselTwn.gameObject.activeSelf)
				color_2_CarouselTwn.Play(false);
			if (color_3_CarouselTwn.gameObject.activeSelf)
				color_3_CarouselTwn.Play(false);
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
				color_Eye_CarouselTwn.Play(true);
			selectionIndicator.Play(true);
			
			Statics.GUI_Controllable --;

			yield return new WaitForSeconds(0.5f);
			
			Statics.GUI_Controllable ++;
			
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Updates the color 1 button. When setToFocusedClr is false, it tints the swatch with toColor
	/// and shows the no-color marker if disabled. Otherwise it re-focuses the carousel's focused
	/// button, leaving toColor unused. The event and sound are set from isEnabled either way.
	/// </summary>
	public void SetColor_1_Btn(bool isEnabled, Color toColor, bool setToFocusedClr){
		if (!setToFocusedClr){
			colors_1_Btn.transform.Find("SprtColor_01").gameObject.GetComponent<UIWidget>().color = toColor;
			colors_1_Btn.transform.Find("SprtNoColor_01").gameObject.SetActive(!isEnabled);
		}else{
			relevantCarousel = (GUI_Carousel) color_1_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}

		if (!isEnabled){
			// Disabled: the event string is cleared and the click sound is swapped. Enabled: the
			// event names the matching switch coroutine in this class.
			colors_1_Btn.GetComponent<GUI_ButtonEvent>().@event = string.Empty;
			colors_1_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("Tup_09");
		}else{
			colors_1_Btn.GetComponent<GUI_ButtonEvent>().@event = "SwitchToColor_1_Customization";
			colors_1_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
	}
	
	/// <summary>
	/// Same work as SetColor_1_Btn for group 2, with the event and sound set before the visuals.
	/// </summary>
	public void SetColor_2_Btn(bool isEnabled, Color toColor, bool setToFocusedClr){
		if (!isEnabled){
			colors_2_Btn.GetComponent<GUI_ButtonEvent>().@event = string.Empty;
			colors_2_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("Tup_09");
		}else{
			colors_2_Btn.GetComponent<GUI_ButtonEvent>().@event = "SwitchToColor_2_Customization";
			colors_2_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
		
		if (!setToFocusedClr){
			colors_2_Btn.transform.Find("SprtColor_02").gameObject.GetComponent<UIWidget>().color = toColor;
			colors_2_Btn.transform.Find("SprtNoColor_02").gameObject.SetActive(!isEnabled);
		}else{
			relevantCarousel = (GUI_Carousel) color_2_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
	}
	
	/// <summary>
	/// Group 3 counterpart, using the SprtColor_03 and SprtNoColor_03 children.
	/// </summary>
	public void SetColor_3_Btn(bool isEnabled, Color toColor, bool setToFocusedClr){
		if (!isEnabled){
			colors_3_Btn.GetComponent<GUI_ButtonEvent>().@event = string.Empty;
			colors_3_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("Tup_09");
		}else{
			colors_3_Btn.GetComponent<GUI_ButtonEvent>().@event = "SwitchToColor_3_Customization";
			colors_3_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
		
		if (!setToFocusedClr){
			colors_3_Btn.transform.Find("SprtColor_03").gameObject.GetComponent<UIWidget>().color = toColor;
			colors_3_Btn.transform.Find("SprtNoColor_03").gameObject.SetActive(!isEnabled);
		}else{
			relevantCarousel = (GUI_Carousel) color_3_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
	}
	/// <summary>
	/// Eye counterpart, using the SprtColor_Eye and SprtNoColor_Eye children.
	/// </summary>
	public void SetColor_Eye_Btn(bool isEnabled, Color toColor, bool setToFocusedClr){
		
		if (!isEnabled){
			colors_Eye_Btn.GetComponent<GUI_ButtonEvent>().@event = string.Empty;
			colors_Eye_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("Tup_09");
		}else{
			colors_Eye_Btn.GetComponent<GUI_ButtonEvent>().@event = "SwitchToColor_Eye_Customization";
			colors_Eye_Btn.GetComponent<UIPlaySound>().audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
		
		if (!setToFocusedClr){
			colors_Eye_Btn.transform.Find("SprtColor_Eye").gameObject.GetComponent<UIWidget>().color = toColor;
			colors_Eye_Btn.transform.Find("SprtNoColor_Eye").gameObject.SetActive(!isEnabled);
		}else{
			relevantCarousel = (GUI_Carousel) color_Eye_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
	}

	/// <summary>
	/// Fills and opens the purchase popup. Skin is checked first, so if both flags are true the
	/// color is ignored. If neither flag is set, the price stays 0 in coins.
	/// </summary>
	public void ShowRusr(bool buyingSkin, bool buyingColor, CustomSkin skinDef, CustomColor colorDef) {
		
		GameObject lblMessage = message.transform.Find("Lbl_Message").gameObject;
		GameObject btnYes = message.transform.Find("Btn_Yes").gameObject;
		
		int price = 0;
		bool moneyTypeIsCoins = false;
		
		// With fv set, an fvCoinPrice above 0 means pay in coins. Otherwise gemPrice is charged in
		// gems. Without fv, coinPrice in coins is always used.
		if (buyingSkin){
			if (UberManager.fv){
				if (skinDef.fvCoinPrice > 0){
					price = skinDef.fvCoinPrice;
					moneyTypeIsCoins = true;
				}else{
					price = skinDef.gemPrice;
					moneyTypeIsCoins = false;
				}
			}else{
				price = skinDef.coinPrice;
				moneyTypeIsCoins = true;
			}
		}else if (buyingColor){
			if (UberManager.fv){
				if (colorDef.fvCoinPrice > 0){
					price = colorDef.fvCoinPrice;
					moneyTypeIsCoins = true;
				}else{
					price = colorDef.gemPrice;
					moneyTypeIsCoins = false;
				}
			}else{
				price = colorDef.coinPrice;
				moneyTypeIsCoins = true;	
			}
		}

		// Yes is shown and its argument reset before the affordability check, which may hide it
		// again.
		btnYes.SetActive(true);
		btnYes.GetComponent<GUI_ButtonEvent>().argument = 0;
		GUI_ItemConfirmPchsButton rusrBtnYes = (GUI_ItemConfirmPchsButton) btnYes.GetComponent(typeof(GUI_ItemConfirmPchsButton));
		
		if (!moneyTypeIsCoins){
			// Affordable means price <= balance, so an exact balance qualifies. Example: fv set,
			// fvCoinPrice 0, gemPrice 15, gems 10: 15 > 10, so NotEnoughGems shows, Yes is hidden
			// and buying is set to None.
			if (price <= UberManager.stats[(int)Stat.gems]){
				
				// SetText loads the template first. The started Replace coroutines then substitute
				// "*" with the item noun and "#" with the price.
				lblMessage.GetComponent<GUI_Label>().label = LabelText.BuyForGems;
				lblMessage.GetComponent<GUI_Label>().SetText();
				
				if (buyingSkin){
					
					rusrBtnYes.buying = BuyItemType.CustomSkin;
					rusrBtnYes.skinDef = skinDef;

					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("*", GUI_LabelReader.labels[(int)LabelText.ThisSkin], false) );
					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("#", price.ToString(), false) );
					
				}else if (buyingColor){
					
					rusrBtnYes.buying = BuyItemType.CustomColor;
					rusrBtnYes.colorDef = colorDef;
					
					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("*", GUI_LabelReader.labels[(int)LabelText.ThisColor], false) );
					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("#", price.ToString(), false) );
				}
			} else{
				
				btnYes.SetActive(false);
				
				lblMessage.GetComponent<GUI_Label>().label = LabelText.NotEnoughGems; 
				lblMessage.GetComponent<GUI_Label>().SetText();
				
				rusrBtnYes.buying = BuyItemType.None;
			} 
		}else{
			// Coin path, mirroring the gem branch: the same label placeholders, and the same
			// skin/color assignment on the Yes button.
			if (price <= UberManager.stats[(int)Stat.coins]){
				
				lblMessage.GetComponent<GUI_Label>().label = LabelText.BuyForCoins;
				lblMessage.GetComponent<GUI_Label>().SetText();
				
				if (buyingSkin){
					
					rusrBtnYes.skinDef = skinDef;
					rusrBtnYes.buying = BuyItemType.CustomSkin;

					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("*", GUI_LabelReader.labels[(int)LabelText.ThisSkin], false) );
					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("#", price.ToString(), false) );

				}else if (buyingColor){
					
					rusrBtnYes.colorDef = colorDef;
					rusrBtnYes.buying = BuyItemType.CustomColor;
					
					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("*", GUI_LabelReader.labels[(int)LabelText.ThisColor], false) );
					StartCoroutine( lblMessage.GetComponent<GUI_Label>().Replace("#", price.ToString(), false) );
				}
				
			} else{

				btnYes.SetActive(false);
				
				lblMessage.GetComponent<GUI_Label>().label = LabelText.NotEnoughCoins; 
				lblMessage.GetComponent<GUI_Label>().SetText();
				
				rusrBtnYes.buying = BuyItemType.None;				
			}
		}

		// The popup grows from 0.1 to full scale. It is activated before its UIPlayTween plays
		// forward so the tween runs on a live object.
		TweenScale popUpTween = null;
		popUpTween = (TweenScale) message.GetComponent(typeof(TweenScale));
		popUpTween.from = new Vector3(0.1f, 0.1f, 0.1f);
		popUpTween.to = new Vector3(1f, 1f, 1f);
		message.SetActive(true);
		message.GetComponent<UIPlayTween>().Play(true);

	}
	
	/// <summary>
	/// Plays the popup tween in reverse, and only when the popup is showing.
	/// </summary>
	public void HideRusr(){
		if (message.activeSelf)
			message.GetComponent<UIPlayTween>().Play(false);
	}
	
	/// <summary>
	/// Marks the color bought in the array picked by colorGroup (1, 2, 3 or 4). Other group values
	/// change no data, but the refresh below still runs.
	/// </summary>
	public void BoughtColor(CustomColor colorDef){
		int thisIndex = colorDef.colorIndex;
		int thisGroup = colorDef.colorGroup;
		
		if (thisGroup == 1) CustomizationColors.customColors[thisIndex].isBought = true;
		else if (thisGroup == 2) CustomizationColors.customColors_2[thisIndex].isBought = true;
		else if (thisGroup == 3) CustomizationColors.customColors_3[thisIndex].isBought = true;
		else if (thisGroup == 4) CustomizationColors.customColors_Eye[thisIndex].isBought = true;
		
		// Every active color carousel is refreshed at orderedButtons[colorIndex]. The button order
		// must therefore match the color array index. During a 0.5 s switch two carousels can be
		// active, and both are refreshed.
		GUI_Carousel thisCarousel = null;
		if (color_1_CarouselTwn.gameObject.activeSelf){
			
			thisCarousel = (GUI_Carousel)color_1_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			thisCarousel.FocusBtn(thisCarousel.focusedBtn);
			((GUI_ColorBtn) thisCarousel.orderedButtons[thisIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
		
		if (color_2_CarouselTwn.gameObject.activeSelf){
			
			thisCarousel = (GUI_Carousel)color_2_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			thisCarousel.FocusBtn(thisCarousel.focusedBtn);
			((GUI_ColorBtn) thisCarousel.orderedButtons[thisIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
		
		if (color_3_CarouselTwn.gameObject.activeSelf){
			
			thisCarousel = (GUI_Carousel)color_3_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			thisCarousel.FocusBtn(thisCarousel.focusedBtn);
			((GUI_ColorBtn) thisCarousel.orderedButtons[thisIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
		
		if (color_Eye_CarouselTwn.gameObject.activeSelf){
			
			thisCarousel = (GUI_Carousel)color_Eye_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			thisCarousel.FocusBtn(thisCarousel.focusedBtn);
			((GUI_ColorBtn) thisCarousel.orderedButtons[thisIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
	}
	
	/// <summary>
	/// skinIndex is used only for the data array. The refreshed button is the carousel's focused
	/// one, so the bought skin is expected to be the focused button. Re-focusing happens only while
	/// the carousel is shown.
	/// </summary>
	public void BoughtSkin(int skinIndex){
		CustomizationSkins.customSkins[skinIndex].isBought = true;
		
		GUI_Carousel thisCarousel = null;
		thisCarousel = (GUI_Carousel)skinCarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
		if (skinCarouselTwn.gameObject.activeSelf)
			thisCarousel.FocusBtn(thisCarousel.focusedBtn);
		((GUI_SkinBtn) thisCarousel.focusedBtn.GetComponent(typeof(GUI_SkinBtn))).SetSkinBtn();
	}
	
	/// <summary>
	/// Chooses the tutorial hints when the menu opens. The saved skin is read at loadedMonster-1,
	/// so monster 1 reads index 0.
	/// </summary>
	public void SetCustomizationTutorials(){
		
		int cSkin = UberManager.customSavedSkins_Ints[UberManager.loadedMonster-1];
		
		// A saved skin of 0 means none is chosen yet: the skin indicator shows and the color hints
		// are hidden until a skin is picked.
		if (cSkin == 0){ //tell him to select a skin
			skinSelectionIndicator.SetActive(true);
			ActivateColorSelTuts(false);
		}else{
			skinSelectionIndicator.SetActive(false);
			CheckColorSelectTuts();
		}
		
		// The skin-select hint stays on until doneSkinSelectTut becomes nonzero, which
		// DidSelectSkin sets.
		if (UberManager.stats[(int) Stat.doneSkinSelectTut] == 0)
			skinTutSelect.SetActive(true);
		else
			skinTutSelect.SetActive(false);
	}
	
	/// <summary>
	/// Any index above 0 completes the skin tutorial and may reveal the color hints. Index 0 hides
	/// the color hints and leaves the skin indicator as it was.
	/// </summary>
	public void DidSelectSkin(int skinIdx){
		if (skinIdx > 0){
			skinSelectionIndicator.SetActive(false);
			UberManager.stats[(int) Stat.doneSkinSelectTut] = 1;
			skinTutSelect.SetActive(false);
			CheckColorSelectTuts();
		}
		else{
			ActivateColorSelTuts(false);
		}
	}
	
	/// <summary>
	/// Color hints show only while doneColorSelectTut is 0.
	/// </summary>
	public void CheckColorSelectTuts(){
		if (UberManager.stats[(int) Stat.doneColorSelectTut] == 0)
			ActivateColorSelTuts(true);
		else
			ActivateColorSelTuts(false);
	}
	
	/// <summary>
	/// Group 1–4 maps to hint index 0–3, and only that hint is hidden now. Setting the done flag
	/// makes the next CheckColorSelectTuts hide all of them.
	/// </summary>
	public void DidSwitchToColor(int colorGroup){
		colorSelectTuts[colorGroup-1].SetActive(false);
		UberManager.stats[(int) Stat.doneColorSelectTut] = 1;
	}
	
	/// <summary>
	/// Shows or hides every color hint at once.
	/// </summary>
	public void ActivateColorSelTuts(bool toActive){
		foreach(GameObject colorTut in colorSelectTuts)
			colorTut.SetActive(toActive);
	}
	
	#endregion
	
}
