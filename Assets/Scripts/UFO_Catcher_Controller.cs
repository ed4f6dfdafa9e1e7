/*
 * Drives a claw catcher. insertCoin arms it and makes the claw colliders solid. The Move methods
 * shift a target position, CurPos, and Update eases the transform toward it. doCatch sets
 * isCatching and runs a coroutine chain: CatchDown, grab one nearby collected rigidbody, wait,
 * CatchUp, then ReturnAndRelease. That last step glides home, plays Release, drops what it holds,
 * restores trigger colliders and flags, and calls OnRelease. While isCatching, OnTriggerEnter adds
 * nearby rigidbodies to the collidedBear list that the coroutines read and clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public delegate void UFO_Catcher_ControllerOnReleaseHandle();
public class UFO_Catcher_Controller : MonoBehaviour {
    
	/// <summary>
	/// The x and z of UFOStartPos and UFOEndPos clamp CurPos. UFOOrgPos is the home position used
	/// at Start and after each release.
	/// </summary>
	public Transform UFOStartPos;
    public Transform UFOEndPos;
    public Transform UFOOrgPos;

    /// <summary>
    /// Set by insertCoin and cleared at the end of ReturnAndRelease. Movement and doCatch do
    /// nothing while it is false.
    /// </summary>
    public bool isActivated = false;
    public UFO_Catcher_ControllerOnReleaseHandle OnRelease;

    public Collider[] ClawColliders;

    public Transform CatcherObj;

    /// <summary>
    /// Used as a Lerp factor per second. Lerp clamps t to 1, so when MoveSpeed times deltaTime
    /// reaches 1 the transform snaps to its target.
    /// </summary>
    public float MoveSpeed = 1.0f;

    /// <summary>
    /// Distance per second of held input, because it is scaled by deltaTime. For example, 0.01
    /// times a 0.02 s frame moves 0.0002 units.
    /// </summary>
    public float MoveUnit = 0.01f;

    public float catchIdleTime = 0.5f;

    private Animation CatcherAnimation;

    private Transform mTransform;
    private Vector3 CurPos = new Vector3();

    private List<Rigidbody> collidedBear = new List<Rigidbody>();

    private bool isCatching = false;

    /// <summary>
    /// Compared against squared distances, so the real reach is the square root of 0.1, about
    /// 0.316.
    /// </summary>
    private float catcherBearDistLimit = 0.1f;


    void Start () {
        CatcherAnimation = GetComponent<Animation>();
        // Target and transform both start at home, so Update has nothing to ease toward until
        // input arrives.
        CurPos = UFOOrgPos.localPosition;
        mTransform = transform;
        mTransform.localPosition = UFOOrgPos.localPosition;
	}

    public void insertCoin() {
        // Extra coins are ignored during a catch or while a run is already active.
        if(isCatching || isActivated) {
            return;
        }
        CatcherAnimation.Play("up1");
        isActivated = true;

        foreach (Collider colliderPart in ClawColliders) {
            colliderPart.isTrigger = false;
        }


    }

    public void MoveUp() {
        if (isCatching || !isActivated) {
            return;
        }

        // MoveUp raises z and MoveDown lowers it. The clamp keeps the target inside the start and
        // end z range.
        CurPos.z += MoveUnit * Time.deltaTime;

        CurPos.z = Mathf.Clamp(CurPos.z, UFOStartPos.localPosition.z, UFOEndPos.localPosition.z);
    }

    public void MoveDown() {
        if (isCatching || !isActivated) {
            return;
        }
        CurPos.z -= MoveUnit * Time.deltaTime;
        CurPos.z = Mathf.Clamp(CurPos.z, UFOStartPos.localPosition.z, UFOEndPos.localPosition.z);
    }

    public void MoveLeft() {
        if (isCatching || !isActivated) {
            return;
        }
        // MoveLeft increases x and MoveRight decreases it, the opposite of the usual sign.
        CurPos.x += MoveUnit * Time.deltaTime;
        CurPos.x = Mathf.Clamp(CurPos.x, UFOStartPos.localPosition.x, UFOEndPos.localPosition.x);
    }

    public void MoveRight() {
        if (isCatching || !isActivated) {
            return;
        }
        CurPos.x -= MoveUnit * Time.deltaTime;
        CurPos.x = Mathf.Clamp(CurPos.x, UFOStartPos.localPosition.x, UFOEndPos.localPosition.x);
    }

    public void doCatch() {


        if (isCatching || !isActivated) {
            return;
        }
        // Set before the coroutine starts, so Update stops easing and every input method returns
        // early until the release finishes.
        isCatching = true;
        CatcherAnimation.Play("CatchDown");
        StartCoroutine(catchDownIdle());
    }

    IEnumerator catchDownIdle() {
        // Yielding 0 resumes the loop next frame, so this waits for the clip to finish.
        while (CatcherAnimation.IsPlaying("CatchDown")) {
            yield return 0;
        }

        // Only the first collected body within reach is taken. Making it kinematic and parenting
        // it to CatcherObj makes it ride with the claw.
        foreach (Rigidbody bear in collidedBear) {
            if ((CatcherObj.position - bear.position).sqrMagnitude <= catcherBearDistLimit) {
                bear.isKinematic = true;
                bear.transform.parent = CatcherObj;
                break;
            }
        }

        yield return new WaitForSeconds(catchIdleTime);

        CatcherAnimation.Play("CatchUp");
        while (CatcherAnimation.IsPlaying("CatchUp")) {
            yield return 0;
        }
        StartCoroutine(ReturnAndRelease());
    }


    public void OnTriggerEnter(Collider collision) {
        
        if (isCatching) {

            // Counts 0 and 1 still add, so at most two bodies are collected per catch.
            if (collidedBear.Count > 1) {
                return;
            }

            // Uses the closest point on the bounds rather than the centre, so a large object
            // counts when its surface is within reach.
            Vector3 closestPoint = collision.ClosestPointOnBounds(CatcherObj.position);

            if ((CatcherObj.position - closestPoint).sqrMagnitude > catcherBearDistLimit) {
                return;
            }

            Debug.Log(collision.gameObject.name);
            Rigidbody objectRigidbody = collision.gameObject.GetComponent<Rigidbody>();
            if (objectRigidbody) {
                collidedBear.Add(objectRigidbody);
            }
        }
    
    }

    IEnumerator ReturnAndRelease() {

        // Lerp approaches the target but never lands exactly on it, so the loop ends once the
        // squared gap is 0.001 or less (about 0.03 units).
        while (Vector3.SqrMagnitude(mTransform.localPosition - UFOOrgPos.localPosition) > 0.001f) {
            mTransform.localPosition = Vector3.Lerp(mTransform.localPosition, UFOOrgPos.localPosition, MoveSpeed * Time.deltaTime);
            yield return 0;
        }

        CatcherAnimation.Stop();
        CatcherAnimation.Play("Release");
        while (CatcherAnimation.IsPlaying("Release")) {
            yield return 0;
        }

        foreach (Rigidbody bear in collidedBear) {
            // Skips entries whose objects were destroyed during the catch.
            if (bear != null) {
                bear.isKinematic = false;
                bear.transform.parent = null;
            }
        }

        foreach (Collider clawParts in ClawColliders) {
            clawParts.isTrigger = true;
        }
        collidedBear.Clear();

        // The transform stops near home, not exactly on it, so syncing CurPos keeps the next run
        // from starting with a jump.
        CurPos = mTransform.localPosition;
        isCatching = false;
        isActivated = false;
        OnRelease();
    }

    void Update() {

        if(isCatching || !isActivated) {
            return;
        }

        // Each frame covers MoveSpeed times deltaTime of the remaining gap. At 1.0 and a 0.02 s
        // frame that is 2%, so motion slows as it nears the target.
        mTransform.localPosition = Vector3.Lerp(mTransform.localPosition, CurPos, MoveSpeed * Time.deltaTime);
    }


}
