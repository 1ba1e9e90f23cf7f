using UnityEngine;
// Values index GUI_Control.menuContainers. MainMenu is 1 (GUI_Control.Awake); InGame and Pause,
// where the recording buttons show, are 5 and 6 (GUI_KamcordBtnEnabler).
[System.Serializable]
public enum Containers{ Background = 0, MainMenu = 1, Settings = 2, Monsters = 3, Loading = 4, InGame = 5, Pause = 6, Finished = 7, Storage = 8, ItemStore = 9, GemStore = 10, Rate = 11, QualityCheck = 12, rSUR = 13, CrossPromo = 14, MoreGames = 15, KamcordGemsAward = 16};
