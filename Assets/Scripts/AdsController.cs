using UnityEngine;
using System.Collections;

public class AdsController : MonoBehaviour{

    public Texture2D SOLLAREXLogo;
    bool drawSOLLAREXLogo;

    private string PlayerClassName = "com.unity3d.player.UnityPlayer"; //Namespace and Class name of the Unity player activity
										  // NAME OF PUBLISHER ID HERE     
    private string publisherID = "YOUR_PUBLISHER_ID";  //to recieve ad banners, add the "publisher ID" supplied by the ad network

    void Start() {
		InitAd();
		// Hide the banner right after init so no ad shows until EnableAds is called.
		DisableAds();
	}

    IEnumerator SplashOFGRB() //coroutine - wait 3 seconds, hide the logo, then show ads
    {
        yield return new WaitForSeconds(3);
        // Clear the flag before showing ads so the logo stops drawing as the banner appears.
        drawSOLLAREXLogo = false;
		EnableAds();
    }

    void Update() {
    }

    void OnGUI() {
        if (drawSOLLAREXLogo) {
            // While the flag is set, this covers the whole screen on every GUI pass.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SOLLAREXLogo);
        }
    }

    void InitAd() {

        AndroidJavaClass jc = new AndroidJavaClass(PlayerClassName);
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The Java activity must define InitAd, ShowAd and HideAd, and each name passed to Call
        // must match its method exactly.
        currentActivity.Call("InitAd", publisherID);
        Debug.Log("After init");
    }

    public void EnableAds() {
        AndroidJavaClass jc = new AndroidJavaClass(PlayerClassName); // initialise the Unity-specified java activity
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("ShowAd");
    }
    public void DisableAds() {
        AndroidJavaClass jc = new AndroidJavaClass(PlayerClassName); // initialise the Unity-specified java activity
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("HideAd");
    }

}
