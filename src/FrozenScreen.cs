/*
 * Places four corner transforms at the main camera's screen corners, four units in front of the
 * camera, when Start runs, and gives each the shared localScale. SetMaterialTo puts one material
 * on the first child renderer of each corner.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class FrozenScreen : MonoBehaviour
{
	public Vector3 localScale;
	public Transform topLeft;
	public Transform bottomLeft;
	public Transform topRight;
	public Transform bottomRight;
	
	void Start ()
	{
		SetTransforms();
	}
	
	void Update ()
	{

	}
	
	public void SetMaterialTo (Material toMtl, Color tintColor)
	{
		// Writes the tint, with alpha forced to 0, into the passed material itself, so every
		// renderer sharing that material sees the change.
		toMtl.SetColor ("_TintColor", new Color(tintColor.r, tintColor.g, tintColor.b, 0));
		topLeft.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
		bottomLeft.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
		topRight.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
		bottomRight.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
	}
	
	public void SetTransforms ()
	{
		float sw = Screen.width;
		float sh = Screen.height;
		
		// Screen z is the distance from the camera, so all four corners lie on a plane 4 units
		// ahead; call again after the screen size changes.
		Vector3 bl = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 4));
		Vector3 br = Camera.main.ScreenToWorldPoint(new Vector3(sw, 0, 4));
		Vector3 tl = Camera.main.ScreenToWorldPoint(new Vector3(0, sh, 4));
		Vector3 tr = Camera.main.ScreenToWorldPoint(new Vector3(sw, sh, 4));
		
		topLeft.transform.position = tl;
		bottomLeft.transform.position = bl;
		topRight.transform.position = tr;
		bottomRight.transform.position = br;
		
		topLeft.transform.localScale = localScale;
		bottomLeft.transform.localScale = localScale;
		topRight.transform.localScale = localScale;
		bottomRight.transform.localScale = localScale;
	}
}
