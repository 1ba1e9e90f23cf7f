/*
 * Moves this object to a head target derived from the monster's eye target, mirrored around a
 * fixed front reference point. SetVars must run before Update, because Update reads the references
 * it looks up.
 */
using System;
using System.Resources;
using UnityEngine;

using Object = UnityEngine.Object;
using Array = System.Array;

[Serializable]
public class HeadTarget : MonoBehaviour {
	private Transform eyeTarget;
	private Transform tgtStaticFront;
	private MonsterController monsterController;
	
	public HeadTarget () {
		return;
	}
	
	public virtual void SetVars () {
		this.monsterController = (MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController));
		this.tgtStaticFront = GameObject.Find("__MonsterController").transform.Find("Head-Eye_OffsetTarget");
		this.eyeTarget = this.monsterController.eyeTgt;
	}
	
	public virtual void Update () {
		Vector3 primPos;
		float primY;
		float primX;
		primPos = eyeTarget.position - tgtStaticFront.position;
		Vector3 mirroredPos;
		// Halves the eye offset from the front point and applies Statics.mirrorHeadRot before
		// adding it back.
		mirroredPos = tgtStaticFront.position + Statics.mirrorHeadRot * primPos / 2;
		primY = mirroredPos.y - tgtStaticFront.position.y;
		primX = -mirroredPos.x;
		// X is the negated mirrored X. Y is reflected about the front point's height, then shifted
		// by the controller's scaled and default head offsets.
		transform.position = new Vector3(primX, tgtStaticFront.position.y - primY + Statics.headTgtOffset * this.monsterController.headOffsetAmt + this.monsterController.headDefaultOffset, mirroredPos.z);
	}
	
	public virtual void Main () {
		return;
	}
	
}
