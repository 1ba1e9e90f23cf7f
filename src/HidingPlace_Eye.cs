/// <summary>
/// Places this object between the eye and eyelid transforms, then adds a local offset, once at
/// start and again each frame while the shared eyeStretched flag is set.
/// </summary>
[System.Serializable]
public class HidingPlace_Eye : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform eyelidNode;
	public UnityEngine.Transform eye;
	public float bias;
	public UnityEngine.Vector3 positionAdjustment;
	public HidingPlace_Eye()
	{
	}
	
	public virtual void Start()
	{
		// Lerp clamps bias to 0..1, so 0 puts it at the eye and 1 at the eyelid.
		transform.position = UnityEngine.Vector3.Lerp(eye.transform.position, eyelidNode.transform.position, bias);
		transform.localPosition = (transform.localPosition + positionAdjustment);
	}
	
	public virtual void Update()
	{
		if (Statics.eyeStretched)
		{
			transform.position = UnityEngine.Vector3.Lerp(eye.transform.position, eyelidNode.transform.position, bias);
			transform.localPosition = (transform.localPosition + positionAdjustment);
		}
	}
	
}
