/*
 * Declares a serializable enum whose values name text labels, covering loading and quit prompts,
 * coin and gem messages, video, sharing and tutorial text.
 */
using UnityEngine;
/// <summary>
/// Members take their zero-based position, so inserting or reordering them renumbers every later
/// member.
/// </summary>
[System.Serializable]
public enum LabelText{ Loading, QuitGame, QualityCheck, Awesome, Great, Failed, BuyMonster, Coins, Quality, High, Low, Clear, NoCombinations, NoCoins, TryLater, RateMessage, Thanx, ChoosePhoto, NoCoinsAndGems, NoGems, And, Gems, WatchVideo, NoVideoAvailable, Free, GotGems, InAppInfo, GetGems, Seconds, bugs, Best, New, chiliPepper, firecracker, rainingCloud, xRay, thunderCloud, bugsFreeze, discoBall, NotEnoughGemsGetMore, NotEnoughCoins, CollectBugs, ClearBugs, BuyForGems, BuyForCoins, Tutorial, ShareVideo, RecordVideo, ShareFriends, WinGems, ThisSkin, ThisColor, NotEnoughGems, NoInternetConnection, VideoShared, LikeFB };
