/*
 * While AR is off, a touch between 20% and 55% down from the top of the screen parents ArCamera
 * under FocusObj and spins FocusObj about the up axis by the touch's horizontal drag. With no
 * touch, FocusObj's yaw eases toward 0, 90, 180 or 270 degrees depending on its 90-degree band.
 * While isArOn, which ManHandle sets, FocusObj is held at identity rotation.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour {
	public GameObject ArCamera;
	public GameObject FocusObj;	
	public bool isArOn = false;
	
	private float swipeSpeed = 0.6f;
	public float backToOrgSpeed = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	bool isApproximateAngle(float angle, float target)
	{
		if( (angle < target + 0.5f) && (angle > target - 0.5f))
		{
			return true;
		}
		return false;
	}
	
	// Update is called once per frame
	void LateUpdate () {
	if( !isArOn)
	{
		if(Input.touches.Length >0)
		{
			// Measured from the top: on a 1000-pixel-high screen, a touch at y 600 gives 0.4 and
			// is inside the band, while y 300 gives 0.7 and is outside.
			float yp = (1-(Input.touches[0].position.y /Screen.height));
			if(yp > 0.2f && yp < 0.55f)
			{
				ArCamera.transform.parent = FocusObj.transform;

				FocusObj.transform.RotateAround(Vector3.up,Input.touches[0].deltaPosition.x*Time.deltaTime*swipeSpeed);
					
					
				}
		}else
		{
			Vector3 orgAngle = FocusObj.transform.eulerAngles;
			
			
			
			if(orgAngle.y > 360)
			{
				orgAngle.y -= 360;
			}
			
			if(orgAngle.y < 0 )
			{
				orgAngle.y += 360;				
			}
			
			if( !((orgAngle.y < 0.5) && (orgAngle.y > 359.5) && isApproximateAngle(orgAngle.y,90) && isApproximateAngle(orgAngle.y,180) && isApproximateAngle(orgAngle.y,270)) )
			{
				// For example, a yaw of 100 lies in the 45 to 135 band and eases toward 90. With
				// backToOrgSpeed 1 at 60 fps, each frame closes about 1/60 of the gap.
				if(orgAngle.y < 45 || orgAngle.y > (360-45))
				{
					orgAngle.y = Mathf.LerpAngle(orgAngle.y,0,Time.deltaTime*backToOrgSpeed);
				}
				
				if(orgAngle.y > 45 && orgAngle.y < (90+45))
				{
					orgAngle.y=Mathf.LerpAngle(orgAngle.y,90,Time.deltaTime*backToOrgSpeed);
				}
				
				if(orgAngle.y > (90+45) && orgAngle.y < (180+45))
				{
					orgAngle.y=Mathf.LerpAngle(orgAngle.y,180,Time.deltaTime*backToOrgSpeed);
				}
				
				if(orgAngle.y > (180+45) && orgAngle.y < (270+45))
				{	
					orgAngle.y=Mathf.LerpAngle(orgAngle.y,270,Time.deltaTime*backToOrgSpeed);
				}
			}
			
			// Writes back the full euler set, and only y was changed.
			FocusObj.transform.eulerAngles = orgAngle;
		}
	}else
	{
		FocusObj.transform.rotation = Quaternion.identity;
	}
	}
}
