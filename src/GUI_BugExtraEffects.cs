/*
 * Spawns one of three explosion effect prefabs at a world position, shifted 0.2 units along
 * negative z with no rotation. The spawned objects are not kept or destroyed by this component.
 */
using System;

[Serializable]
public class GUI_BugExtraEffects : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject smallBombPrt;
	public UnityEngine.GameObject bigBombPrt;
	public UnityEngine.GameObject lineBombPrt;
	
	public GUI_BugExtraEffects()
	{
	}
	
	public virtual void SmallBombExplode(UnityEngine.Vector3 explodedAt)
	{
		// Subtracting forward times 0.2 lowers z, so a bomb at (1, 2, 0) spawns its effect at (1,
		// 2, -0.2).
		UnityEngine.Object.Instantiate(this.smallBombPrt, explodedAt - UnityEngine.Vector3
			.forward * 0.2f, UnityEngine.Quaternion.identity);
	}
	
	public virtual void BigBombExplode(UnityEngine.Vector3 explodedAt)
	{
		UnityEngine.Object.Instantiate(this.bigBombPrt, explodedAt - UnityEngine.Vector3.forward *
		                               
		                               	0.2f, UnityEngine.Quaternion.identity);
	}
	
	public virtual void LineBombExplode(UnityEngine.Vector3 explodedAt)
	{
		UnityEngine.Object.Instantiate(this.lineBombPrt, explodedAt - UnityEngine.Vector3.forward *
		                               0.2f, UnityEngine.Quaternion.identity);
	}
	
	/// <summary>
	/// Start and Update are empty.
	/// </summary>
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
