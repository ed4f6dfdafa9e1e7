/*
 * Listens for AR tracking events from the TrackableBehaviour on the same object. It treats
 * DETECTED or TRACKED as found and any other status as lost. While lost, Update eases ManHandleObj
 * back to ManHandleObjOrgPos. Once within about 0.03 units and 1 degree, it stops and clears
 * swipeControl.isArOn, which gives rotation back to SwipeControl. On found, it sets isArOn and
 * detaches the main camera from its parent.
 */
using UnityEngine;

public class ManHandle : MonoBehaviour, ITrackableEventHandler {
	public Transform ManHandleObj;
	public Transform ManHandleObjOrgPos;
	public SwipeControl swipeControl;
	
	public float timeToReturn = 1;
	private bool returnToPos = false;
	
	private TrackableBehaviour mTrackableBehaviour;
	// Use this for initialization
	void Start () {
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
		
		// Starts in the lost state, so the object returns to its origin until a target is seen.
		OnTrackingLost();
	}

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }
	
	void OnTrackingFound()
	{
        Debug.Log("OnTrackingFound");
		returnToPos = false;
		
		swipeControl.isArOn = true;
		
		Camera.mainCamera.transform.parent = null;
		
	}
	
	void OnTrackingLost()
	{
			returnToPos = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if( returnToPos )
		{
			// The factor is timeToReturn*deltaTime, so at 1 and 60 fps each frame closes about
			// 1/60 of the remaining gap. The approach never lands exactly, which is why the
			// threshold check below ends it.
			ManHandleObj.position = Vector3.Lerp(ManHandleObj.position,ManHandleObjOrgPos.position,timeToReturn*Time.deltaTime);
			ManHandleObj.rotation = Quaternion.Lerp(ManHandleObj.rotation,ManHandleObjOrgPos.rotation,timeToReturn*Time.deltaTime);
			if((ManHandleObj.position - ManHandleObjOrgPos.position).sqrMagnitude < 0.001f &&
			Quaternion.Angle(ManHandleObj.rotation,ManHandleObjOrgPos.rotation) <1
			)
			{
				returnToPos = false;
				swipeControl.isArOn = false;
			}
		}	
	}
}
