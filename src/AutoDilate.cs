using UnityEngine;
using System;

// Keeps the eye material's pupil at dilation plus the additiveDilation MonsterController.DilatePupil
// lerps; SetMonsterEyeMtl points monsterEyeMtl at the material in use.
[Serializable]
public class AutoDilate : MonoBehaviour
{
	public static Material monsterEyeMtl;
	public static float additiveDilation;
	public float dilation = 1.6f;
	
	public virtual void Update()
	{
		if (monsterEyeMtl)
			monsterEyeMtl.SetFloat("_Dilation", dilation + additiveDilation);
	}
}
