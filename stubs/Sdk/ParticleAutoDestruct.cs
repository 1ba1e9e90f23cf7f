// Stand-in for the auto-destruct script of the particle effects plug-in (not here), which the
// game's particle prefabs carry: "CheckIfAlive", sent once a burst is let go from its bug, removes
// the particle object when its system has stopped playing.
using System.Collections;
using UnityEngine;

public class ParticleAutoDestruct : MonoBehaviour
{
	public IEnumerator CheckIfAlive()
	{
		ParticleSystem particles = GetComponent<ParticleSystem>();
		while (particles.isPlaying)
			yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
