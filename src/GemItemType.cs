/*
 * Kinds of gem store button: rewarded video, in-app product, recording share.
 */
using UnityEngine;
[System.Serializable]
public enum GemItemType{ RewardedVideo, InAppProduct, ShareKamcord };
