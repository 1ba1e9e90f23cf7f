/*
 * Sets up bare GameObjects without booting the game to check three pieces on their own: a polyp
 * bug's jump, the choice of animation parent for eye bugs, and an eye moving its limiter.
 */
using UnityEngine;
using Xunit;

public class SlipTests : HostTest
{
	[Fact]
	public void APolypBugsJumpFollowsItsZCurveInDepth()
	{
		GameObject bug = new GameObject("Bug", typeof(Bug), typeof(PolypBug));
		bug.GetComponent<Bug>().bugBody = new GameObject("Body");
		GameObject from = new GameObject("From");
		GameObject to = new GameObject("To", typeof(HidingPlace));
		to.transform.position = new Vector3(0f, 0f, 4f);
		// Flat x and y curves with a linear z curve make any movement show up only in depth,
		// toward the target at z 4.
		AnimationCurve still = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 0f));
		AnimationCurve linear = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
		PolypBug jumper = bug.GetComponent<PolypBug>();
		jumper.StartCoroutine(jumper.JumpFromTo(from, to, 2f, still, still, linear, 1f));
		Engine.RunSeconds(0.25f);
		// A quarter second in, z must be at least 0.5 and at most 2, and x must stay at 0.
		Assert.InRange(bug.transform.position.z, 0.5f, 2f);
		Assert.Equal(0f, bug.transform.position.x, 3);
	}

	[Fact]
	public void EyeBugsFlyFromTheEyesAnimationParents()
	{
		HideAndSeek hideAndSeek = new GameObject("__Gameplay").AddComponent<HideAndSeek>();
		hideAndSeek.mouthBugAnimParents = new[] { new GameObject("MouthPath", typeof(Animation)).transform };
		hideAndSeek.eyeBugAnimParents = new[] { new GameObject("EyePath", typeof(Animation)).transform };
		// Given both parents, the "Eyes" request must pick the eye path and not the mouth path.
		Assert.Equal("EyePath", hideAndSeek.ChooseAnimParent("Eyes").name);
	}

	[Fact]
	public void AStretchedEyeMovesTheEyeLimiterOfTheInputController()
	{
		Eye eye = null;
		GameObject limiter = new GameObject("Limit_Eyes_L");
		Engine.Load(() =>
		{
			InputController input = new GameObject("UI Root").AddComponent<InputController>();
			input.enabled = false;
			input.limit_Eyes = limiter;
			eye = new GameObject("Eye_L").AddComponent<Eye>();
			eye.transform.position = new Vector3(2f, 3f, 0f);
		});
		Engine.Frame();
		eye.MoveEyelids(Vector3.zero, 1f, 0f, new Vector2(0f, 1f));
		// The limiter takes the eye's position (2, 3, 0) and a uniform scale of the eye's
		// upperLimiterScale.
		Assert.Equal(new Vector3(2f, 3f, 0f), limiter.transform.position);
		Assert.Equal(Vector3.one * eye.upperLimiterScale, limiter.transform.localScale);
	}
}
