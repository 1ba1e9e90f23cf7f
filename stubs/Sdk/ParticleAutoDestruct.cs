// Stand-in for the particle effects pack's auto-destruct script (not here), which the bugs'
// particle prefabs carry: a burst let go from its bug is told CheckIfAlive, and it is destroyed
// once it has stopped playing.
using System.Collections;
using UnityEngine;

public class ParticleAutoDestruct : MonoBehaviour
{
	public IEnumerator CheckIfAlive()
	{
		while (particleSystem.isPlaying)
			yield return null;
		Destroy(gameObject);
	}
}
