using System;

/// <summary>
/// A general enum containing names for any persistent stat which is stored in saved game state, like a user profile, but is not
/// owned by a single object.
/// </summary>
[Serializable]
public enum Stat {
	/// <summary>
	/// Values are implicit and sequential, so inserting or reordering members shifts every later
	/// number and breaks any state saved by number.
	/// </summary>
	appVersionPlayed,
	numberOfStartups,
	adsInactive,
	quality,
	coins,
	gems,
	musicOn,
	sfxOn,
	monster_2_unlocked,
	monster_3_unlocked,
	monster_4_unlocked,
	monster_5_unlocked,
	monster_6_unlocked,
	everSeenTutorial, 
	everClickedTutorial,
	everSeenStorageTutorial,
	everSeenScriptedTutorial,
	everSeenMonsterCarouselTutorial,
	seenBugTut,
	placedTutorialBugs, 
	totalBugsHunted,
	totalOrangeBugsHunted,
	totalBlueBugsHunted,
	totalPurpleBugsHunted,
	totalRedBugsHunted,
	totalGreenBugsHunted,
	totalClearedTimes,
	monster_1_bScore,
	monster_2_bScore,
	monster_3_bScore,
	monster_4_bScore,
	monster_5_bScore,
	monster_6_bScore,

	doneItemSelectTut,
	doneItemUseTut,
	doneItemUnlockTut,
	doneItemGetTut,

	didGetKamcordGems,
	didSetStartngItems,
	didShareKamcord,

	didLikeFB,
	didGetFbLikeGems,

	doneSkinSelectTut,
	doneColorSelectTut,

	/// <summary>
	/// Must stay last: its value equals the count of stats above it, so add new stats directly
	/// above it.
	/// </summary>
	NumberOfElements,
}
