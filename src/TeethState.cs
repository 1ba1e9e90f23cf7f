/*
 * Per-tooth switches for SetMonsterTeeth; MonsterDef turns all eight on, fangs left off.
 */
using UnityEngine;
using System;

[Serializable]
public class TeethState
{
	public bool upper_1;
	public bool upper_2;
	public bool upper_3;
	public bool upper_4;
	public bool lower_1;
	public bool lower_2;
	public bool lower_3;
	public bool lower_4;
	public bool fangs;
}
