// The tutorials: the help panel of the in-game view with its help button, the tutorial views with
// the circles and icons that show the player what to touch, and (level 2) the body parts the
// circles follow.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A circle or icon of a tutorial view; a circle follows its body part.</summary>
	static GUI_TutorialCircle Circle(Transform view, TutParent part)
	{
		GUI_TutorialCircle circle = Get<GUI_TutorialCircle>(Path(view, "Circle_" + part, typeof(UISprite)));
		circle.tutParent = part;
		return circle;
	}

	/// <summary>The tutorial views live in the help panel (the in-game container's second panel),
	/// which the help button and the tutorials show and hide.</summary>
	static void Tutorials(GUI_Control gui, GUI_Container inGame)
	{
		GUI_AllTutorials tuts = gui.tutorialSwitch;
		tuts.transform.parent = inGame.myPanels[1].transform;
		Button(inGame.myPanels[0].transform, "Btn_Help", "Tutorial", typeof(GUI_HelpButton));
		Transform t = tuts.transform;
		foreach (TutParent part in new[] { TutParent.Mouth, TutParent.Head, TutParent.Belly, TutParent.Arm_L, TutParent.Arm_R, TutParent.Eye_L, TutParent.Eye_R, TutParent.Foot_L, TutParent.Foot_R, TutParent.Tongue, TutParent.Trunk })
			Circle(tuts.tutMain.transform, part);
		tuts.tutMouth = Path(t, "Tut_Mouth");
		Circle(tuts.tutMouth.transform, TutParent.MouthStretch);
		Circle(tuts.tutMouth.transform, TutParent.MouthCloser);
		tuts.tutHead = Path(t, "Tut_Head");
		foreach (TutParent part in new[] { TutParent.Polyp, TutParent.Polyp_R, TutParent.Polyp_C, TutParent.HeadRot })
			Circle(tuts.tutHead.transform, part);
		tuts.tutFootL = Path(t, "Tut_FootL");
		foreach (TutParent part in new[] { TutParent.Toe_L, TutParent.Fat_L, TutParent.TrunkFootL })
			Circle(tuts.tutFootL.transform, part);
		tuts.tutFootR = Path(t, "Tut_FootR");
		foreach (TutParent part in new[] { TutParent.Toe_R, TutParent.Fat_R, TutParent.TrunkFootR })
			Circle(tuts.tutFootR.transform, part);
		tuts.eyeTuts = new[] { "Left", "Right", "Center" }.Select(side => Path(t, "Tut_Eye_" + side)).ToArray();
		Circle(tuts.eyeTuts[0].transform, TutParent.EyeLStretch);
		Circle(tuts.eyeTuts[1].transform, TutParent.EyeRStretch);
		tuts.tutScriptedArm = Path(t, "Tut_ScriptedArm");
		tuts.tutScriptedHead = Path(t, "Tut_ScriptedHead");
		tuts.tutScriptedPolyps = Path(t, "Tut_ScriptedPolyps");
		tuts.DeactivateAll();
	}

	/// <summary>Level 2: the body parts the circles follow.</summary>
	static void TutorialParts(MonsterController m, TutorialManager tut)
	{
		tut.mouthCircleParent = m.lipsParent.Find("Lip_4/Offset/Node");
		tut.headCircleParent = m.head.Find("Podest");
		tut.bellyCircleParent = m.belly;
		tut.armLCircleParent = m.handColliders[0];
		tut.armRCircleParent = m.handColliders[1];
		tut.eyeLCircleParent = m.eyesParent.Find("Eye_Left");
		tut.eyeRCircleParent = m.eyesParent.Find("Eye_Right");
		tut.footLCircleParent = m.feet[0];
		tut.footRCircleParent = m.feet[1];
		tut.toeLCircleParent = m.feet[0].Find("Toe_1");
		tut.fatLCircleParent = m.feet[0].Find("Toe_3");
		tut.toeRCircleParent = m.feet[1].Find("Toe_3");
		tut.fatRCircleParent = m.feet[1].Find("Toe_1");
		tut.polypRCircleParent = m.head.Find("Polyps/PolypBase_6/Polyp");
		tut.polypCCircleParent = m.head.Find("Polyps/PolypBase_3/Polyp");
	}
}
