/*
 * Draws a solid sphere of radius 1 at this object's position in the editor, tinted with
 * gizmoColor.
 */
using System;
using System.Resources;
using UnityEngine;

using Object = UnityEngine.Object;
using Array = System.Array;

[Serializable]
public class Gizmo : MonoBehaviour {
	public Color gizmoColor;
	
	public Gizmo () {
		return;
	}
	
	public virtual void OnDrawGizmos () {
		Gizmos.color = this.gizmoColor;
		Gizmos.DrawSphere(transform.position, 1f);
	}
	
	public virtual void Main () {
		return;
	}
	
}
