using UnityEngine;

public class DisablePresent : MonoBehaviour {	
	public PresentManager mPresentManager;
	public ARUFO_GUIManager AR_UFO_UI;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// Every collider that enters counts as a caught present. It is destroyed and added to the
	/// count the next refill respawns.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {        
		Destroy(other.gameObject);
		mPresentManager.AvaliablePresentCount += 1;
		// Reaching totalPresentCount means a full set was caught since the last refill.
		if(mPresentManager.AvaliablePresentCount >= mPresentManager.totalPresentCount)
		{
			((GUIARUFOMain)AR_UFO_UI.GUIARUFOMain).UIStatus2.text = "You made it!";
		}else
		{
			((GUIARUFOMain)AR_UFO_UI.GUIARUFOMain).UIStatus2.text = "You Got A Present!";
		}
		AR_UFO_UI.adsControll.DisableAds();
		((GUIARUFOMain)AR_UFO_UI.GUIARUFOMain).isRefillButtonHidden = false;
		
    }
	
}
