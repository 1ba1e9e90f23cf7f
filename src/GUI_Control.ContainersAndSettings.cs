/*
 * Handles the menu side of the game GUI. SwitchContainers animates the move from one menu
 * container to another, keeps the logo and background in step with the target container, and
 * records the path taken in menuIndexSequence so that a backward switch can return to the previous
 * entry. Around it sit storage label and shake effects, point conversions between the main camera
 * and the GUI camera, sound toggles, monster selection and purchase, resolution-based asset
 * choice, and the rating prompt. A switch lowers Statics.GUI_Controllable and Statics.canControl
 * and raises them only at its end, so it has to run to completion.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class GUI_Control : MonoBehaviour
{
    /// <summary>
    /// Coroutine that must be started with StartCoroutine. A direction of 1 is a forward switch and
    /// pushes the target onto menuIndexSequence; any other value is a backward switch and pops the
    /// last entry. Outgoing containers are deactivated only after a real-time wait. If the
    /// coroutine is stopped early, both control counters stay lowered and switchingToContainerIndex
    /// stays set.
    /// </summary>
    public virtual IEnumerator SwitchContainers(int nextContainerIndex, int direction)
    {
        // Other code can read this while the switch runs. It is reset to -1 once the switch
        // finishes.
        switchingToContainerIndex = nextContainerIndex;

        // Both counters are decremented here and incremented by the same amount at the end, so
        // input stays blocked for the whole animation.
        Statics.GUI_Controllable-=1;
        Statics.canControl-=1;
        GameObject currentContainer = menuContainers[currentContainerIndex];
        GameObject nextContainer = menuContainers[nextContainerIndex];
        // The target is activated and re-centred before any tween plays, so its tweens start from
        // a known position.
        nextContainer.SetActive(true);
        nextContainer.transform.localPosition = Vector3.zero;
        // The wait length comes from the outgoing container's TweenPosition only. For example, a
        // duration of 0.5 gives a wait of 0.6 seconds.
        float timer = ((TweenPosition)currentContainer.GetComponent(typeof(TweenPosition))).duration+0.1f;
        bool displayBackground = ((GUI_Container)nextContainer.GetComponent(typeof(GUI_Container))).displayBackground;
        bool displayLogo = ((GUI_Container)nextContainer.GetComponent(typeof(GUI_Container))).displayLogo;
        List<UIPlayTween> currentContTweeners = ((GUI_Container)currentContainer.GetComponent(typeof(GUI_Container))).additionalContainers;
        List<UIPlayTween> nextContTweeners = ((GUI_Container)nextContainer.GetComponent(typeof(GUI_Container))).additionalContainers;
        List<UIPlayTween> currentTweeners = new List<UIPlayTween>();
        List<UIPlayTween> nextTweeners = new List<UIPlayTween>();
        // When a container switches to itself, its own UIPlayTween is not replayed and only its
        // additional containers are considered.
        if(currentContainer != nextContainer){
            currentTweeners.Add(((UIPlayTween)currentContainer.GetComponent(typeof(UIPlayTween))));
            nextTweeners.Add(((UIPlayTween)nextContainer.GetComponent(typeof(UIPlayTween))));
        }
        int maxCount = Mathf.Max(currentContTweeners.Count, nextContTweeners.Count);
        int tweenerIdx = 0;

        // Additional containers shared by both sides are left out of both lists, so panels common
        // to the old and new menu stay where they are. For example, current [A, B] and next [B, C]
        // add A to currentTweeners and C to nextTweeners, and B is not touched.
        for(tweenerIdx = 0; tweenerIdx < maxCount; tweenerIdx++){
            if(currentContTweeners.Count > tweenerIdx && !nextContTweeners.Contains(currentContTweeners[tweenerIdx])) currentTweeners.Add(currentContTweeners[tweenerIdx]);
            if(nextContTweeners.Count > tweenerIdx && !currentContTweeners.Contains(nextContTweeners[tweenerIdx])) nextTweeners.Add(nextContTweeners[tweenerIdx]);
        }
        // Recomputed because each list now holds its main tweener plus the unshared extras, and
        // the two lists may differ in length.
        maxCount = Mathf.Max(currentTweeners.Count, nextTweeners.Count);

        // The target's removePreviousContainer decides, on a forward switch, whether outgoing
        // panels animate out. On both directions it also decides whether they are deactivated
        // after the wait.
        bool removePrevious = ((GUI_Container)nextContainer.GetComponent(typeof(GUI_Container))).removePreviousContainer;
        for(tweenerIdx = 0; tweenerIdx < maxCount; tweenerIdx++){
            // Forward: outgoing tweeners play group 0 without children. Incoming ones are
            // activated, centred and enabled, then play group 5 including children. In this UI
            // library, tweenGroup limits Play to the tweeners set to that group.
            if(direction == 1){
                if(currentTweeners.Count > tweenerIdx){
                    if(removePrevious){
                    currentTweeners[tweenerIdx].tweenGroup = 0;
                    currentTweeners[tweenerIdx].includeChildren = false;
                    currentTweeners[tweenerIdx].disableWhenFinished =AnimationOrTween.DisableCondition.DoNotDisable;
                    currentTweeners[tweenerIdx].Play(true);
                    }
                }
                if(nextTweeners.Count > tweenerIdx){
                    // Incoming panels are made active before Play, because an inactive object's
                    // tweeners would not run.
                    nextTweeners[tweenerIdx].gameObject.SetActive(true);
                    nextTweeners[tweenerIdx].gameObject.transform.localPosition = Vector3.zero;
                    nextTweeners[tweenerIdx].enabled = true;
                    nextTweeners[tweenerIdx].tweenGroup = 5;
                    nextTweeners[tweenerIdx].includeChildren = true;
                    nextTweeners[tweenerIdx].disableWhenFinished =AnimationOrTween.DisableCondition.DoNotDisable;
                    nextTweeners[tweenerIdx].Play(true);
                }
            }else{
                // Backward reads the flag from the container being left, not from the target. Only
                // when it is set are the earlier panels brought back, using group 1 without
                // children.
                bool bringInNext = ((GUI_Container)currentContainer.GetComponent(typeof(GUI_Container))).removePreviousContainer;
                if(currentTweeners.Count > tweenerIdx){
                    // On a backward switch, outgoing panels always play group 6 including
                    // children, whatever the flags are.
                    currentTweeners[tweenerIdx].tweenGroup = 6;
                    currentTweeners[tweenerIdx].includeChildren = true;
                    currentTweeners[tweenerIdx].disableWhenFinished =AnimationOrTween.DisableCondition.DoNotDisable;
                    currentTweeners[tweenerIdx].Play(true);
                }
                if(nextTweeners.Count > tweenerIdx){
                    if(bringInNext){
                        nextTweeners[tweenerIdx].gameObject.SetActive(true);
                        nextTweeners[tweenerIdx].gameObject.transform.localPosition = Vector3.zero;
                        nextTweeners[tweenerIdx].enabled = true;
                        nextTweeners[tweenerIdx].tweenGroup = 1;
                        nextTweeners[tweenerIdx].includeChildren = false;
                        nextTweeners[tweenerIdx].disableWhenFinished =AnimationOrTween.DisableCondition.DoNotDisable;
                        nextTweeners[tweenerIdx].Play(true);
                    }
                }
            }
            // The logo and background code sits inside the loop, so it runs once per tweener
            // index. If both tweener lists are empty, it does not run at all.
            GameObject bkgndLogo = ((GUI_Background)menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).logo;
            // The logo's UITweener is cast to TweenAlpha, so the logo is expected to carry an
            // alpha tween as its tweener.
            TweenAlpha logoTween = ((TweenAlpha)bkgndLogo.GetComponent(typeof(UITweener)));
            UIWidget logoWidget = ((UIWidget)bkgndLogo.GetComponent(typeof(UIWidget)));
            // Shows the logo: it fades from its current alpha to 1, and is activated first if
            // hidden. For example, alpha 0.4 fades from 0.4 to 1, while an alpha of exactly 1
            // starts no tween.
            if(displayLogo){
                if(bkgndLogo.activeInHierarchy){
                    if(logoWidget.color.a != 1){
                        logoTween.from = logoWidget.color.a;
                        logoTween.to = 1;
                        logoTween.ResetToBeginning();
                        logoTween.PlayForward();
                    }
                }else{
                    bkgndLogo.SetActive(true);
                    if(logoWidget.color.a != 1){    
                        logoTween.from = logoWidget.color.a;
                        logoTween.to = 1;
                        logoTween.ResetToBeginning();
                        logoTween.PlayForward();
                    }
                }
            }else{
                // Hides the logo: a visible logo fades from its current alpha to 0 and stays
                // active.
                if(bkgndLogo.activeInHierarchy){
                    if(logoWidget.color.a != 0){    
                        logoTween.from = logoWidget.color.a;
                        logoTween.to = 0;
                        logoTween.ResetToBeginning();
                        logoTween.PlayForward();
                    }
                }else{
                    // A logo that is already inactive in the hierarchy is simply kept inactive,
                    // with no fade.
                    bkgndLogo.SetActive(false);
                }
            }
            // The background plays forward only when it should show and is inactive, and in
            // reverse only when it should hide and is active. An unchanged state triggers neither
            // tween.
            if(displayBackground && !backgroundContainer.activeSelf){
                ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).tweenGroup = 0;
                ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).includeChildren = false;
                ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).disableWhenFinished =AnimationOrTween.DisableCondition.DoNotDisable;
                ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).Play(true);
            }else{
                if(!displayBackground && backgroundContainer.activeSelf){
                    ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).tweenGroup = 0;
                    ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).includeChildren = false;
                    ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).disableWhenFinished =AnimationOrTween.DisableCondition.DoNotDisable;
                    ((UIPlayTween)backgroundContainer.GetComponent(typeof(UIPlayTween))).Play(false);
                }
            }
        }

        // Counts down with RealTime.deltaTime, which is unscaled time, so the wait also ends while
        // the game is paused with a time scale of 0.
        while(timer > 0){
            timer-=RealTime.deltaTime;
            yield return null;
        }

        // The Unity null checks skip tweeners whose objects were destroyed during the wait.
        foreach(UIPlayTween currentContainerDsbl in currentTweeners){
            if(currentContainerDsbl){
                if(removePrevious && currentContainerDsbl.gameObject){
                    currentContainerDsbl.gameObject.SetActive(false);
                }
            }
        }

        // The background is deactivated only here, after its reverse tween has had the wait to
        // play.
        if(!displayBackground){
            backgroundContainer.SetActive(false);
        }
        currentContainerIndex = nextContainerIndex;
        // Back to -1, which marks that no switch is in progress.
        switchingToContainerIndex = -1;
        if(direction == 1){
            menuIndexSequence.Add(currentContainerIndex);
        }else{
            // Removes the last entry without a count check, so a backward switch expects at least
            // one entry in the list.
            menuIndexSequence.RemoveAt(menuIndexSequence.Count-1);
        }

        // Restores the two decrements made at the start of the switch.
        Statics.GUI_Controllable+=1;
        Statics.canControl+=1;
    }

    /// <summary>
    /// The finished and main-menu labels show the total count of caught species; the in-game label
    /// shows the count for the current playthrough. Each label's GUI_StorageLabel refreshes its
    /// limit animations after its text has been set.
    /// </summary>
    public virtual void UpdateStorageLabels()
    {
        storageLblAtFinished.text = UberManager.caughtSpecies.Count.ToString();
        storageLblAtMainMenu.text = UberManager.caughtSpecies.Count.ToString();
        storageLblAtInGame.text = UberManager.caughtInPlaythroughNo.ToString();
        ((GUI_StorageLabel)storageLblAtFinished.gameObject.GetComponent(typeof(GUI_StorageLabel))).UpdateLimitAnimations();
        ((GUI_StorageLabel)storageLblAtMainMenu.gameObject.GetComponent(typeof(GUI_StorageLabel))).UpdateLimitAnimations();
        ((GUI_StorageLabel)storageLblAtInGame.gameObject.GetComponent(typeof(GUI_StorageLabel))).UpdateLimitAnimations();
    }

    /// <summary>
    /// Plays tween group 3 on whichever storage indicator is visible. The icon takes priority and
    /// also fires the particles; otherwise the finished-screen storage is used. If neither is
    /// active, nothing happens.
    /// </summary>
    public virtual void ShakeStorage()
    {
        UITweener currentGuiObjTween = null;
        if(storageIcon.activeInHierarchy){
            currentGuiObjTween = ((TweenColor)storageIcon.GetComponent(typeof(TweenColor)));
            // Setting the TweenColor's group to 3 makes it one of the tweeners that the
            // UIPlayTween on the same object runs.
            currentGuiObjTween.tweenGroup = 3;
            ((UIPlayTween)storageIcon.GetComponent(typeof(UIPlayTween))).Play(true);
            storageParticles.Play();
        }else{
            if(storageAtFinished.gameObject.activeInHierarchy){
                currentGuiObjTween = ((TweenColor)storageAtFinished.GetComponent(typeof(TweenColor)));
                currentGuiObjTween.tweenGroup = 3;
                ((UIPlayTween)storageAtFinished.GetComponent(typeof(UIPlayTween))).Play(true);
            }
        }
    }

    /// <summary>
    /// Same selection as ShakeStorage, including the particles on the icon, but it plays tween
    /// group 1 instead of 3.
    /// </summary>
    public virtual void ShakeRejectStorage()
    {
        UITweener currentGuiObjTween = null;
        if(storageIcon.activeInHierarchy){
            currentGuiObjTween = ((TweenColor)storageIcon.GetComponent(typeof(TweenColor)));
            currentGuiObjTween.tweenGroup = 1;
            ((UIPlayTween)storageIcon.GetComponent(typeof(UIPlayTween))).Play(true);
            storageParticles.Play();
        }else{
            if(storageAtFinished.gameObject.activeInHierarchy){
                currentGuiObjTween = ((TweenColor)storageAtFinished.gameObject.GetComponent(typeof(TweenColor)));
                currentGuiObjTween.tweenGroup = 1;
                ((UIPlayTween)storageAtFinished.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
            }
        }
    }

    /// <summary>
    /// Returns the screen-pixel position of a point given in the GUI camera's world space.
    /// </summary>
    public static Vector3 GuiObjectToNgui(Vector3 point)
    {
        return nGuiCam.WorldToScreenPoint(point);
    }

    //Translates 3D world coordinates into 2D Gui coordinates
    public static Vector3 WorldToNgui(Vector3 point)
    {
        // Projects through the main camera into screen space, then unprojects through the GUI
        // camera with the same depth value.
        Vector3 refVec = Camera.main.WorldToScreenPoint(point);
        return nGuiCam.ScreenToWorldPoint(refVec);
    }

    public static Vector3 NguiToWorld(Vector3 point, float distanceMod)
    {
        // Projects a GUI point to the screen, then replaces its depth with the CameraControl
        // distance divided by distanceMod. For example, a distance of 10 and a distanceMod of 2
        // place the point 5 units in front of the main camera.
        Vector3 refAngles = nGuiCam.WorldToScreenPoint(point);
        refAngles.z = ((CameraControl)Camera.main.gameObject.GetComponent(typeof(CameraControl))).distance/distanceMod;
        
        return Camera.main.ScreenToWorldPoint(refAngles);
    }

    /// <summary>
    /// Toggles the music: a stat of 0 (on) turns it off, any other value turns it on.
    /// </summary>
    public virtual void Music()
    {
        if(UberManager.stats[(int)Stat.musicOn] == 0){
            UberManager.TurnMusic(false);
        }else{
            UberManager.TurnMusic(true);
        }
    }

    /// <summary>
    /// Uses the same rule as Music, applied to the sfx stat: 0 turns sound effects off and any
    /// other value turns them on.
    /// </summary>
    public virtual void Sfx()
    {
        if(UberManager.stats[(int)Stat.sfxOn] == 0){
            UberManager.TurnSfx(false);
        }else{
            UberManager.TurnSfx(true);
        }
    }

    /// <summary>
    /// Monster 1 always starts the game at once. Any other monster also starts at once when its
    /// price is 0 or less. Otherwise the player either gets a purchase question through SetRusr,
    /// with "BuyMonster" and "Back" as actions, or sees the no-coins panel with the shortfall.
    /// UberManager.fv chooses between the coins-only price table and the coins-plus-gems tables.
    /// </summary>
    public virtual void Monster(int monsterNo)
    {
        if(monsterNo == 1){
            UberManager.loadedMonster = 1;
            StartCoroutine(StartGame());
        }else{
            if(!UberManager.fv){
                // BuyMonster zeroes this price, so a bought monster always takes this direct path
                // afterwards.
                if(UberManager.monsterPrices[monsterNo] <= 0){
                    UberManager.loadedMonster = monsterNo;
                    StartCoroutine(StartGame());
                }else{
                    if((UberManager.monsterPrices[monsterNo] <= UberManager.stats[(int)Stat.coins])){
                        // The Chinese layout drops one blank line and ends with a full-width
                        // question mark.
                        if(UberManager.language != "Chinese"){
                            // The "### ###" format inserts a space between groups of digits. For
                            // example, 12500 prints as "12 500".
                            SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + "\n" + UberManager.monsterPrices[monsterNo].ToString("### ###") + "\n" + GUI_LabelReader.labels[(int)LabelText.Coins] + "?", "BuyMonster", monsterNo, "Back");
                        }else{
                            SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + UberManager.monsterPrices[monsterNo].ToString("### ###") + "\n" + GUI_LabelReader.labels[(int)LabelText.Coins] + "？", "BuyMonster", monsterNo, "Back");
                        }
                    }else{
                        // The label is set and its text rendered before the "#" placeholder is
                        // replaced with the coins still missing. For example, a price of 3000 with
                        // 1200 coins shows "1 800".
                        if(UberManager.monsterPrices[monsterNo] > UberManager.stats[(int)Stat.coins]){
                            ShowNoCoins();
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoCoins;
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                            StartCoroutine(((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterPrices[monsterNo] - UberManager.stats[(int)Stat.coins]).ToString("### ###"), true));
                        }
                    }
                }
            }else{
                if(UberManager.monsterFreePrices[monsterNo] <= 0){
                    UberManager.loadedMonster = monsterNo;
                    StartCoroutine(StartGame());
                }else{
                    // In this branch both the coin and the gem price must be covered before the
                    // purchase question appears. The branches below pick NoCoins, NoCoinsAndGems
                    // or NoGems according to which amount falls short.
                    if(((UberManager.monsterFreePrices[monsterNo] <= UberManager.stats[(int)Stat.coins])) && ((UberManager.monsterGemPrices[monsterNo] <= UberManager.stats[(int)Stat.gems]))){
                        if(UberManager.language != "Chinese"){
                            SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + "\n" + UberManager.monsterFreePrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Coins] + " " + GUI_LabelReader.labels[(int)LabelText.And] + "\n" + " " + UberManager.monsterGemPrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Gems] + "?", "BuyMonster", monsterNo, "Back");
                        }else{
                            SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + UberManager.monsterFreePrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Coins] + " " + GUI_LabelReader.labels[(int)LabelText.And] + "\n" + " " + UberManager.monsterGemPrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Gems] + "？", "BuyMonster", monsterNo, "Back");
                        }
                    }else{
                        if((UberManager.monsterFreePrices[monsterNo] > UberManager.stats[(int)Stat.coins]) && (UberManager.monsterGemPrices[monsterNo] <= UberManager.stats[(int)Stat.gems])){
                            ShowNoCoins();
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoCoins;
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                            StartCoroutine(((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterFreePrices[monsterNo] - UberManager.stats[(int)Stat.coins]).ToString("### ###"), true));
                        }else{
                        if((UberManager.monsterFreePrices[monsterNo] > UberManager.stats[(int)Stat.coins])  && (UberManager.monsterGemPrices[monsterNo] > UberManager.stats[(int)Stat.gems])){
                            ShowNoCoins();
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoCoinsAndGems;
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                            StartCoroutine(((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterFreePrices[monsterNo] - UberManager.stats[(int)Stat.coins]).ToString("### ###"), true));
                            // Both shortfalls are filled in: "#" takes the missing coins and "*"
                            // takes the missing gems.
                            StartCoroutine(((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("*", (UberManager.monsterGemPrices[monsterNo] - UberManager.stats[(int)Stat.gems]).ToString("### ###"), true));
                        }else{
                            if(((UberManager.monsterFreePrices[monsterNo] <= UberManager.stats[(int)Stat.coins])) && ((UberManager.monsterGemPrices[monsterNo] > UberManager.stats[(int)Stat.gems]))){
                            ShowNoCoins();
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoGems;
                            ((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                            // NoGems reuses the "#" placeholder, this time for the gem shortfall.
                            StartCoroutine(((GUI_Label)noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterGemPrices[monsterNo] - UberManager.stats[(int)Stat.gems]).ToString("### ###"), true));
                            }
                        }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Charges the price as negative awards: coins only, or coins and gems when fv is set. It then
    /// zeroes both price tables, sets the unlock stat for monsters 2 to 6, saves the stats, and
    /// calls Monster, which now starts the game directly.
    /// </summary>
    public virtual void BuyMonster(int monsterNo)
    {
        Debug.Log("Buying Monster: " + monsterNo);
        
        if(!UberManager.fv){
            AwardCoins(-UberManager.monsterPrices[monsterNo]);
        }else{
            AwardCoins(-UberManager.monsterFreePrices[monsterNo]);
            AwardGems(-UberManager.monsterGemPrices[monsterNo]);
        }

        // This must happen before the call to Monster below; otherwise Monster would ask for the
        // purchase again or show the shortfall.
        UberManager.monsterPrices[monsterNo] = 0;
        UberManager.monsterFreePrices[monsterNo] = 0;
        if(monsterNo == 2){
            UberManager.stats[(int)Stat.monster_2_unlocked] = 1f;
        }
        if(monsterNo == 3){
            UberManager.stats[(int)Stat.monster_3_unlocked] = 1f;
        }
        if(monsterNo == 4){
            UberManager.stats[(int)Stat.monster_4_unlocked] = 1f;
        }
        if(monsterNo == 5){
            UberManager.stats[(int)Stat.monster_5_unlocked] = 1f;
        }
        if(monsterNo == 6){
            UberManager.stats[(int)Stat.monster_6_unlocked] = 1f;
        }
        // Saved before the game starts, so the unlock and the spent coins are stored together.
        UberManager.SaveStats();
        Monster(monsterNo);
    }

    /// <summary>
    /// Picks HD or SD atlas, background and storage textures by comparing screen height with
    /// HDresLimit. The logo is chosen separately, by screen width against 700. For example, a
    /// 1280x720 screen with an HDresLimit above 720 gets SD assets but the HD logo.
    /// </summary>
    public virtual void SetAtlas()
    {
        int imagesHeight = Screen.height;
        int imagesWidth = Screen.width;
        GameObject myAtlasChoice = null;
        // Reset first, then set to "HD" or "SD". The monster-select buttons read this value at the
        // end.
        resDef = string.Empty;
        Texture2D myBackground = null;
        Texture2D myLogo = null;
        
        if(imagesHeight >= HDresLimit){
            resDef = "HD";
            myAtlasChoice = Resources.Load("Atlas_HD") as GameObject;
            myBackground = (Texture2D)Resources.Load("background_image_HD");
            guiStorageBackgroundTexture = (Texture2D)Resources.Load("storage_background_image_HD");
            // Each call instantiates a new sprite manager prefab of the chosen resolution.
            Instantiate(Resources.Load("SpriteManager_HD") as GameObject, Vector3.zero, Quaternion.identity);
        }else{
            resDef = "SD";
            myAtlasChoice = Resources.Load("Atlas_SD") as GameObject;
            myBackground = (Texture2D)Resources.Load("background_image_SD");
            guiStorageBackgroundTexture = (Texture2D)Resources.Load("storage_background_image_SD");
            Instantiate(Resources.Load("SpriteManager_SD") as GameObject, Vector3.zero, Quaternion.identity);
        }

        if(imagesWidth >= 700){
            myLogo = (Texture2D)Resources.Load("monster_logo_HD");
        }else{
            myLogo = (Texture2D)Resources.Load("monster_logo_SD");
        }
        
        // Setting the reference atlas's replacement redirects every widget that draws from the
        // reference atlas to the chosen atlas.
        referenceAtlas.replacement = ((UIAtlas)myAtlasChoice.GetComponent(typeof(UIAtlas)));
        ((UITexture)((GUI_Background)menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).logo.GetComponent(typeof(UITexture))).mainTexture = myLogo;
        ((UITexture)((GUI_Background)menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).mainBackground.GetComponent(typeof(UITexture))).mainTexture = myBackground;
        ((UITexture)((GUI_Background)menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).storageBackground.GetComponent(typeof(UITexture))).mainTexture = guiStorageBackgroundTexture;
        ((UITexture)dimmer.transform.Find("Panel_Dimmer/Txtr_Logo").gameObject.GetComponent(typeof(UITexture))).mainTexture = myLogo;
        ((UITexture)dimmer.transform.Find("Panel_Dimmer/Txtr_Background").gameObject.GetComponent(typeof(UITexture))).mainTexture = myBackground;
        // Each monster-select button loads its own texture according to the resDef tag.
        for(int koik = 0, goik = monsterSelectBtns.Length; koik < goik; koik++){
            monsterSelectBtns[koik].SetMyTexture(resDef);
        }
    }

    /// <summary>
    /// Finds the object named "__UberManager" and applies its quality setting, clears
    /// Statics.customBaseTextureSet, and then runs the qualitySwitch component's own switch.
    /// </summary>
    public virtual void QualitySwitch()
    {
        ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).ArbitraryQuality();
        Statics.customBaseTextureSet = false;
        qualitySwitch.QualitySwitch();
    }

    /// <summary>
    /// Nm1 to Nm5 each find the object named "__UberManager" and call the matching SetNm method on
    /// its UberManager. They do nothing else.
    /// </summary>
    public virtual void Nm1()
    {
        ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm1();
    }

    public virtual void Nm2()
    {
        ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm2();
    }

    public virtual void Nm3()
    {
        ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm3();
    }

    public virtual void Nm4()
    {
        ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm4();
    }

    public virtual void Nm5()
    {
        ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm5();
    }

    /// <summary>
    /// Clears the five star lists and points UberManager.bugsLookAt at the GUI target. It then
    /// builds ten fixed BugSpecies, two per star list, and adds each one to UberManager's total as
    /// well as to its list. Only the first constructor argument varies, taking the values 1, 2 or
    /// 3.
    /// </summary>
    public virtual void AwardScriptedBonusSpecies()
    {
        Statics.bugsStar_1.Clear();
        Statics.bugsStar_2.Clear();
        Statics.bugsStar_3.Clear();
        Statics.bugsStar_4.Clear();
        Statics.bugsStar_5.Clear();
        UberManager.bugsLookAt = guiBugsLookAt;
        BugSpecies bug;
        
        bug = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_1.Add(bug);
        bug = new BugSpecies(2, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_1.Add(bug);

        bug = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_2.Add(bug);
        bug = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_2.Add(bug);

        bug = new BugSpecies(1, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_3.Add(bug);
        bug = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_3.Add(bug);

        bug = new BugSpecies(2, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_4.Add(bug);
        bug = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_4.Add(bug);
        
        bug = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_5.Add(bug);
        bug = new BugSpecies(1, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bug);
        Statics.bugsStar_5.Add(bug);
    }

    /// <summary>
    /// Hands the request to the rating plugin's PromptIfNetworkAvailable.
    /// </summary>
    public virtual void RateButton()
    {
        UniRate.Instance.PromptIfNetworkAvailable();
    }

    /// <summary>
    /// Shows the Rate container only when no rating prompt is pending and buildInfo enables rating.
    /// The current container must also be none of Storage, InGame, Monsters, Loading, QualityCheck,
    /// rSUR or Pause.
    /// </summary>
    public virtual IEnumerator PromptedForRating()
    {
        print("PROMPTING FOR RATING");
        if(!Statics.promptedRating && currentContainerIndex != (int)Containers.Storage && currentContainerIndex != (int)Containers.InGame && currentContainerIndex != (int)Containers.Monsters &&
            currentContainerIndex != (int)Containers.Loading && currentContainerIndex != (int)Containers.QualityCheck && currentContainerIndex != (int)Containers.rSUR && currentContainerIndex != (int)Containers.Pause &&
            UberManager.buildInfo.rate){
            // Set before the switch starts, so a second call during the animation does nothing.
            Statics.promptedRating = true;
            // The caller's coroutine resumes only after the forward switch to Rate has finished.
            yield return StartCoroutine(SwitchContainers((int)Containers.Rate, 1));
        }
    }

    /// <summary>
    /// Sends the remind-later message to the plugin, clears promptedRating so PromptedForRating can
    /// show the dialog again, and switches back to the entry before Rate.
    /// </summary>
    public virtual void CancelRate()
    {
        UniRate.Instance.SendMessage("UniRateUserWantRemind");
        Statics.promptedRating = false;
        // The second-to-last entry is the container that was open before Rate was pushed. With
        // fewer than two entries, this index is out of range.
        StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2], -1));
    }

    public virtual void DoRate()
    {
        StartCoroutine(ThanksAndRate());
    }

    /// <summary>
    /// Blocks GUI control during the thank-you message and a two-second wait. It then sends the
    /// rate message and returns to the previous container, as CancelRate does.
    /// </summary>
    public virtual IEnumerator ThanksAndRate()
    {
        Statics.GUI_Controllable-=1;
        SoundManager.PlaySFX(SoundManager.Load("Neeko_Yeah"), 0.85f, 1.0f);
        ((GUI_RateDialog)((GUI_Container)menuContainers[(int)Containers.Rate].GetComponent(typeof(GUI_Container))).myPanels[0].GetComponent(typeof(GUI_RateDialog))).SayThanks();
        // WaitForSeconds counts scaled time, unlike the real-time wait in SwitchContainers, so
        // this pause lasts longer or stops as the time scale changes.
        yield return new WaitForSeconds(2f);
        UniRate.Instance.SendMessage("UniRateUserWantToRate");
        Statics.promptedRating = false;
        StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2], -1));
        // By this point SwitchContainers has already run up to its first yield and made its own
        // decrement, so control stays blocked until that switch ends.
        Statics.GUI_Controllable+=1;
    }
}
