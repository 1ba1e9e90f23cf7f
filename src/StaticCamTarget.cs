/*
 * Plain inspector data for a camera target: distance, speed, rotation angles and x limits of ±360,
 * with no behaviour of its own.
 */
using UnityEngine;

using System;


[Serializable]
public class StaticCamTarget : MonoBehaviour
{
	public float speed;
	public float camDistance = 30f;
	public float verticalRotation;
	public bool doHorizontalRotation;
	public float horizontalRotation;
	public bool initialLimiting = true;
	public float xMinLimit = -360;
	public float xMaxLimit = 360;
}
