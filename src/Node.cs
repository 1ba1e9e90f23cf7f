/*
 * Drives one stretchable node of a character rig. Callers record its rest pose with
 * SetOriginalPos, displace it with MoveNode or the Nudge coroutine, and spring it back with
 * ReleaseStretch or ReleaseEyeStretch. The nodeStretched and releasing flags link these calls to
 * LateUpdate, which re-aims a stretched node each frame at a target or toward its parent, unless a
 * release is running. Each coroutine loop quits early when Statics.stopWhiles is set and then
 * skips its final snap to rest. An optional first child can be pinned to its starting world
 * position.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Node : MonoBehaviour
{

    public string type;

    public Vector3 originalPos;

    public Quaternion originalRot;

    public Vector3 originalLocalPos;

    public Vector3 originalLocalRot;

    public bool nodeStretched;

    public Eye myEye;

    public Transform myLookAt;

    public bool lookAtParentPos;

    public System.Object debugging;

    public Vector3 lookDirection = -Vector3.up;

    public bool hidingPlaceLockedPos;

    private bool releasing;

    private Transform childHidingPlace;

    private Vector3 childHidingPlacePos;

    public Material debugMat1;

    public Material debugMat2;

    public Material debugMat3;

    /// <summary>
    /// Caches the first child and its world position only when hidingPlaceLockedPos is set, so that
    /// flag needs at least one child. LateUpdate writes the cached position back each frame, so the
    /// child stays put while the node moves.
    /// </summary>
    public virtual void Start()
    {
        if (hidingPlaceLockedPos)
        {
            childHidingPlace = transform.GetChild(0);
            childHidingPlacePos = childHidingPlace.transform.position;
        }
    }

    public virtual void LateUpdate()
    {
        // An explicit look target takes priority over facing the parent, and both apply only while
        // the node is stretched.
        if (myLookAt && nodeStretched)
        {
            transform.LookAt(myLookAt, myLookAt.up);
        }
        else if (lookAtParentPos && nodeStretched && !releasing)
        {
            Vector3 direction = transform.parent.position - transform.position;
            // lookDirection serves as the up hint for the parent-facing rotation.
            Quaternion desiredRotation = Quaternion.LookRotation(direction, lookDirection.normalized);
            // Distance to the parent is the Slerp factor, and Unity clamps it to 0..1. At 0.25
            // units the node turns a quarter of the way from originalRot toward the parent; at 1
            // unit or more it faces the parent fully.
            Quaternion rotationResult = Quaternion.Slerp(originalRot, desiredRotation, direction.magnitude);
            transform.rotation = rotationResult;
        }

        if (hidingPlaceLockedPos)
        {
            // Reapplied after the node itself may have moved this frame, undoing the motion the
            // child inherits.
            childHidingPlace.transform.position = childHidingPlacePos;
        }
    }

    /// <summary>
    /// Offsets the node by direction * multiplier from a base point and, for some layers, twists it
    /// by rotateAmt * multiplier degrees about one local axis. Mouth nodes offset from the parent's
    /// position and turn about Y. Other layers offset from their recorded local rest point
    /// converted to world space. Eyes turn about Z. Toes and other layers keep their rotation.
    /// Example: rotateAmt 10 and multiplier 2 subtract 20 degrees from the rest angle.
    /// </summary>
    public virtual void MoveNode(Vector3 direction, float multiplier, float rotateAmt) //override function
    {
        if (RuntimeServices.ToBool(debugging))
        {
            renderer.material = debugMat2;
        }

        if (!nodeStretched)
        {
            // Marks the node stretched so LateUpdate starts aiming it and ReleaseStretch will
            // animate it back.
            nodeStretched = true;
        }

        if (gameObject.layer == (int)Layers.Mouth)
        {
            transform.position = transform.parent.position + direction * multiplier;
        }
        else
        {
            transform.position = transform.parent.TransformPoint(originalLocalPos) + direction * multiplier;
        }

        if (gameObject.layer == (int)Layers.Mouth)
        {
            transform.localEulerAngles = originalLocalRot - new Vector3(0, 1, 0) * (rotateAmt * multiplier);
        }
        else if (gameObject.layer == (int)Layers.Eyes)
        {
            transform.localEulerAngles = originalLocalRot - new Vector3(0, 0, 1) * (rotateAmt * multiplier);
        }
        else if (gameObject.layer == (int)Layers.Toes)
        {
        }
    }

    /// <summary>
    /// Must run before any move or release, because every return to rest reads this snapshot. Both
    /// world and local forms are kept.
    /// </summary>
    public virtual void SetOriginalPos() //override function
    {
        originalPos = transform.position;
        originalRot = transform.rotation;
        originalLocalRot = transform.localEulerAngles;
        originalLocalPos = transform.localPosition;
    }

    /// <summary>
    /// Pushes the node away, then hands off to ReleaseStretch. canExitPolyps is decremented for the
    /// push and incremented at the end on both loop exits. The collider is disabled here and turned
    /// back on only when ReleaseStretch finishes.
    /// </summary>
    public virtual IEnumerator Nudge(float nudgeSpeed, float backSpeed, AnimationCurve backSpringCurve, Vector3 direction) //override function
    {

        Statics.canExitPolyps--;

        collider.enabled = false;

        nodeStretched = true;

        Vector3 initialPosition = transform.position;

        Vector3 toPosition = new Vector3();

        // A zero direction means a random push: half a unit back along forward, plus up to one
        // unit sideways and vertically. Otherwise the node moves against the given direction.
        if (direction == Vector3.zero)
        {
            float randomHorizontalX = UnityEngine.Random.Range(-1f, 1f);
            float randomHorizontalY = UnityEngine.Random.Range(-1f, 1f);
            toPosition = transform.position - transform.forward * 0.5f + transform.right * randomHorizontalX + transform.up * randomHorizontalY;
        }
        else
        {
            toPosition = transform.position - direction;
        }
        float lerp = 0;

        while (lerp < 1 && !Statics.stopWhiles)
        {
            // With nudgeSpeed 4 the push takes about a quarter second. Slerp clamps lerp past 1,
            // so the last step lands on toPosition.
            lerp += Time.deltaTime * nudgeSpeed;
            transform.position = Vector3.Slerp(initialPosition, toPosition, lerp);
            yield return null;
        }

        if (!Statics.stopWhiles)
        {
            StartCoroutine(ReleaseStretch(backSpeed, backSpringCurve));
        }

        Statics.canExitPolyps++;
    }

    /// <summary>
    /// Springs a stretched node back to its local rest pose over about 1/speed seconds, shaped by
    /// springCurve. Setting releasing stops LateUpdate's parent-facing aim during the return. If
    /// the node is at rest or not stretched, only the flag toggles.
    /// </summary>
    public virtual IEnumerator ReleaseStretch(float speed, AnimationCurve springCurve) //override function
    {
        releasing = true;

        if (transform.localPosition != originalLocalPos && nodeStretched)
        {
            collider.enabled = false;

            if (RuntimeServices.ToBool(debugging))
            {
                renderer.material = debugMat3;
            }

            if (gameObject.layer == (int)Layers.Polyps)
            {
                float randomPitch = UnityEngine.Random.Range(1.1f, 1.3f);
                // Integer Range excludes its maximum, so polyps pick clips 1 to 4 and toes pick
                // clips 1 to 9.
                int randomPoing = UnityEngine.Random.Range(1, 5);
                SoundManager.PlaySFX(SoundManager.Load("poing_0" + randomPoing), 1, randomPitch);
            }
            else if (gameObject.layer == (int)Layers.Toes)
            {
                float randomPitchT = UnityEngine.Random.Range(0.8f, 1.2f);
                int randomTap = UnityEngine.Random.Range(1, 10);
                SoundManager.PlaySFX(SoundManager.Load("Tup_0" + randomTap), 1, randomPitchT);
            }

            Vector3 currentPosition = transform.position;
            Quaternion currentRotation = transform.rotation;
            Vector3 currentLocalPosition = transform.localPosition;

            Vector3 directionVector = originalPos - currentPosition;
            Vector3 directionLocalVector = originalLocalPos - currentLocalPosition;


            float amount = 0;

            while (amount < 1 && !Statics.stopWhiles)
            {
                amount += Time.deltaTime * speed;
                // The curve value scales the whole offset, so curve values above 1 overshoot the
                // rest point and give a bounce. Working in local space keeps the return relative
                // to a moving parent.
                transform.localPosition = currentLocalPosition + directionLocalVector * springCurve.Evaluate(amount);

                // Parent-aiming nodes get their rotation only from the final snap below.
                if (!lookAtParentPos)
                {
                    Quaternion rot = Quaternion.Slerp(currentRotation, originalRot, springCurve.Evaluate(amount));
                    transform.rotation = rot;
                }

                yield return null;
            }

            if (!Statics.stopWhiles)
            {
                // Snaps to the exact rest pose so a curve whose end value is not 1 leaves no
                // offset.
                transform.localPosition = originalLocalPos;
                transform.localEulerAngles = originalLocalRot;

                nodeStretched = false;

                if (gameObject.layer == (int)Layers.Polyps)
                {
                    if (transform.childCount > 0)
                    {
                        if (transform.GetChild(0).gameObject.GetComponent(typeof(HidingPlace)))
                        {
                            // A polyp whose first child is a HidingPlace reports the nudge to the
                            // gameplay HideAndSeek component once it has settled.
                            StartCoroutine(((HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek))).PolypNudged(transform.GetChild(0).gameObject));
                        }
                    }
                }
                collider.enabled = true;

            }
        }
        releasing = false;
    }

    /// <summary>
    /// Returns an eye node to rest in a straight line over about 1/speed seconds, then clears both
    /// the global and the eye's own stretched flag. Euler angles lerp from their current value each
    /// frame with factor amount * 3, clamped to 1, so the rotation arrives in about a third of the
    /// time. A node already at its rest position just has its pose and flags reset.
    /// </summary>
    public virtual IEnumerator ReleaseEyeStretch(float speed) //override function
    {
        if (transform.localPosition != originalLocalPos)
        {
            Vector3 currentPosition = transform.position;
            Vector3 currentLocalPosition = transform.localPosition;

            Vector3 directionVector = originalPos - currentPosition;
            Vector3 directionLocalVector = originalLocalPos - currentLocalPosition;


            float amount = 0;

            while (amount < 1 && !Statics.stopWhiles)
            {
                amount += Time.deltaTime * speed;
                transform.localPosition = currentLocalPosition + (directionLocalVector * Mathf.Clamp(amount, 0, 1)); ;

                Vector3 localRot = Vector3.Lerp(transform.localEulerAngles, originalLocalRot, amount * 3);
                transform.localEulerAngles = localRot;

                yield return null;
            }
            // When stopWhiles ends the loop, both stretched flags stay set.
            if (!Statics.stopWhiles)
            {
                transform.localPosition = originalLocalPos;
                transform.localEulerAngles = originalLocalRot;

                Statics.eyeStretched = false;
                myEye.eyeStretched = false;
            }
        }
        else
        {
            transform.localPosition = originalLocalPos;
            transform.localEulerAngles = originalLocalRot;

            Statics.eyeStretched = false;
            myEye.eyeStretched = false;

        }
    }

    public virtual void Main()
    {
    }
}
