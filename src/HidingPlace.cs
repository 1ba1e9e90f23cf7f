/// <summary>
/// Unity component that stores one GameObject reference and has no behaviour of its own.
/// </summary>
[System.Serializable]
public class HidingPlace : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject myBug;
	public HidingPlace()
	{
	}
	
}
