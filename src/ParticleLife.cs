using UnityEngine;
using System.Collections;

// On the bugs' particle prefabs. A burst let go from its bug is told CheckIfAlive, and it is
// destroyed once it has stopped playing.
[System.Serializable]
public class ParticleLife : MonoBehaviour
{
	public IEnumerator CheckIfAlive()
	{
		while (particleSystem.isPlaying)
			yield return null;
		Destroy(gameObject);
	}
}
