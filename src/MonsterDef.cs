using UnityEngine;
using System;
using System.Collections.Generic;

// One monster as UberManager.SetLoadedMonster builds it; the fields not given to the constructor
// keep the values every monster shares.
[Serializable]
public class MonsterDef
{
	public string name;
	public string environment = "Default";	//"Christmas" lets it snow
	public string usedMesh;	//child of the monster holding its body mesh
	public bool hasTail;
	public List<EyesDef> eyes = new List<EyesDef>();	//one eye takes the one-eyed skull
	public TeethState teeth = new TeethState{ upper_1 = true, upper_2 = true, upper_3 = true, upper_4 = true, lower_1 = true, lower_2 = true, lower_3 = true, lower_4 = true };
	public PolypDynamics polypDynamics = new PolypDynamics();
	public Vector3 headLocalOffset;
	public float polypsGrowth = 1;
	public Mesh polypHatMesh;	//no mesh or material: no hats
	public float polypHatOffset;
	public Material polypHatMat;
	public float growth = 1;
	public float armsGrowth = 1;
	public float feetGrowth = 1;
	public float trunkGrowth = 1;
	public Color irisColor = Color.white;
	public float bugFlyingSpeedAndroid = 1;
	public List<int> bugTypes = new List<int>{ 1, 2, 3, 4, 5 };	//the five colours
	public string audioDef = "Neeko";	//voice clips are audioDef + "_Oi", "_Aaa", "_Eee", "_Yeah"
	public int coinPrice;
	public int freeCoinPrice;
	public int gemPrice;
	
	/// <summary>
	/// Any eye count but 1 gives a Left and a Right eye, so 0 or 3 still gives two.
	/// </summary>
	public MonsterDef(string nameDef, int eyesCountDef, bool hasTailDef, Color irisColorDef, int coinPriceDef, int freeCoinPriceDef, int gemPriceDef)
	{
		this.name = nameDef;
		// A name of monster_02 gives monster_02_mesh, one of the six body meshes MonsterWorld
		// builds.
		this.usedMesh = nameDef + "_mesh";
		this.hasTail = hasTailDef;
		foreach(string eyeSide in eyesCountDef == 1 ? new string[]{ "Center" } : new string[]{ "Left", "Right" })
			this.eyes.Add(new EyesDef{ eyeSide = eyeSide, eyeState = new EyeState(new Vector4(0, 0, 0, 0), true, true) });
		this.irisColor = irisColorDef;
		this.coinPrice = coinPriceDef;
		this.freeCoinPrice = freeCoinPriceDef;
		this.gemPrice = gemPriceDef;
	}
}
