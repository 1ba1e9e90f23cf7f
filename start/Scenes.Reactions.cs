// Level 2, the monster's reactions to touch beyond the round's layout (Scenes.Round.cs): the belly
// a tickle lands on, the ease the eyes and the camera turn to their targets with, the sounds of a
// stretch, a slap and each laugh, and the dance.
using UnityEngine;

public static partial class Scenes
{
	static void Reactions(MonsterController m)
	{
		m.belly.gameObject.layer = (int)Layers.Birdhouse;
		BoxCollider belly = m.belly.GetComponent<BoxCollider>();
		belly.size = new Vector3(6f, 6f, 1f);
		belly.center = new Vector3(0f, 0f, -1f);	// behind the arms and the mouth
		m.smoothCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		MonsterAudio sounds = m.GetComponent<MonsterAudio>();
		sounds.stretch = new AudioClip { name = "stretch" };
		sounds.slap = new AudioClip { name = "slap" };
		m.laugh_S.laughAudio = new AudioClip { name = "laugh_S" };
		m.laugh_M.laughAudio = new AudioClip { name = "laugh_M" };
		m.laugh_L.laughAudio = new AudioClip { name = "laugh_L" };
		m.laugh_XL.laughAudio = new AudioClip { name = "laugh_XL" };
		m.GetComponent<MonsterDance>().danceAnimations = new[] { new AnimationClip { name = "dance", wrapMode = WrapMode.Loop } };
	}
}
