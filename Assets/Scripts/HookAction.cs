using UnityEngine;

public class HookAction : MonoBehaviour {
	public UFO_Catcher_Controller uFO_Catcher_Controller;
	
	
	private Transform mTransform;
	// Use this for initialization
	void Start () {
		mTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Pins the hook to its parent every frame, undoing any drift from physics.
		mTransform.localPosition = Vector3.zero;
		mTransform.localRotation = Quaternion.identity;
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Collisions go through the controller's trigger handler.
		uFO_Catcher_Controller.OnTriggerEnter(collision.collider);
		

	}
}
