/// <summary>
/// Plain data pair holding a neighbour flag and a direction value.
/// </summary>
[System.Serializable]
public class NeighbourInfo : object
{
	public bool isNeighbour;
	public float direction;
	public NeighbourInfo(bool isN_ , float dir)
	{
		isNeighbour = isN_;
		direction = dir;
	}
	
}
