// Stand-in for the Unity engine (not rebuilt): AnimationCurve with Hermite keyframe interpolation.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		/// <summary>
		/// Unity's curve also lets its keys and wrap modes be read and changed. Here the keys are
		/// fixed once the curve is built.
		/// </summary>
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = (Keyframe[])keys.Clone();
			Array.Sort(this.keys, (p, q) => p.time.CompareTo(q.time));
		}

		// Outside the keys the curve holds the end values (Unity's default ClampForever).
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			int i = 1;
			while (i < keys.Length && keys[i].time < time) i++;
			if (i == keys.Length) return keys[i - 1].value;
			Keyframe k0 = keys[i - 1], k1 = keys[i];
			float dt = k1.time - k0.time, t = (time - k0.time) / dt, m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
			if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0 + (3f * t2 - 2f * t3) * k1.value + (t3 - t2) * m1;
		}
	}
}
