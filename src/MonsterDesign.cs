/*
 * An empty component whose Start and Update hooks do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterDesign : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
