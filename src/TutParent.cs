using System;

/// <summary>
/// An enum denoting names for the user tuture parent values.
/// </summary>
[Serializable]
public enum TutParent {
	// Monster values
	Mouth,
	Head,
	Arm_L,
	Arm_R,
	Eye_L,
	Eye_R,
	Foot_L,
	Foot_R,
	Toe_R,
	Toe_L,
	Fat_R,
	Fat_L,
	/// <summary>
	/// None sits mid-list with implicit values, so add new parents only at the end.
	/// </summary>
	None,
	Tongue,
	Trunk,
	MouthStretch,
	MouthCloser,
	TrunkFootL,
	TrunkFootR,
	HeadRot,

	// Polyp specific values
	Polyp,
	EyeLStretch,
	EyeRStretch,
	Polyp_C,
	Polyp_R,
	Belly,
}
