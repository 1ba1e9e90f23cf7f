/*
 * Plain data holder that pairs a grid cell's bug and coin objects with its grid coordinates.
 */
using System;

[Serializable]
public class GUI_BugCell : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject myBug;
	public UnityEngine.GameObject myCoin;
	public UnityEngine.Vector2 myCoords;
	
	public GUI_BugCell()
	{
	}
	
	public virtual void Main()
	{
	}
}
