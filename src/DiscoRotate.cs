/*
 * Spins the object about its z axis by speed degrees per second, 3 by default.
 */
using UnityEngine;
using System;

[Serializable]
public class DiscoRotate : MonoBehaviour {
    	
		public float speed;
		
		public DiscoRotate()
		{
			speed = 3;
		}
		
       public void Update ()
       {
          // Example: at speed 3, one full turn takes 120 seconds.
          transform.eulerAngles = 
		  		new Vector3 (
		  		transform.eulerAngles.x,
		  		transform.eulerAngles.y,
		  		transform.eulerAngles.z + Time.deltaTime * speed);
			}
		void Main() {}
}
