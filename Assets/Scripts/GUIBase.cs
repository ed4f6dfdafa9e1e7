/*
 * Base class for GUI screens. Start fetches the manager singleton and the screen size, then calls
 * the virtual StartUp hook. GUIUpdate is the per-OnGUI hook that the manager invokes.
 * DefaultScreenMat needs windowRect, which DefaultUIInit copies from the manager, so that call
 * must come first.
 */
using UnityEngine;

public class GUIBase : MonoBehaviour {
	protected int activeScreenWidth;
	protected int activeScreenHeight;
    protected Rect windowRect;
    protected ARUFO_GUIManager mARUFO_GUIManager;
	#region virfunc
	public virtual void GUIUpdate()
	{
	}
	
	protected void DefaultUIInit()
    {         
        windowRect = mARUFO_GUIManager.windowRect;
    }

    protected Matrix4x4 DefaultScreenMat()
    {        
        // For a 960x1600 screen and a 480x800 window, ratio is 2 and the offsets are 480 and 800.
        // The matrix shifts by (-480,-800), scales by 2, then shifts by (960,1600). So (0,0) maps
        // to (0,0) and (480,800) maps to (960,1600), and the window fills the screen.
        float ratio = Mathf.Min(activeScreenWidth / windowRect.width, activeScreenHeight / windowRect.height);

        float xOffset = (activeScreenWidth - windowRect.width) * 0.5f * ratio;
        float yOffset = (activeScreenHeight - windowRect.height) * 0.5f * ratio;
        float screenX = activeScreenWidth * 0.5f;            
        float screenY = activeScreenHeight * 0.5f;
        return Matrix4x4.TRS(new Vector3(screenX + xOffset, screenY + yOffset),
                                 Quaternion.identity,
                                 Vector3.one) *
                   Matrix4x4.Scale(new Vector3(ratio, ratio, ratio)) *
                   Matrix4x4.TRS(new Vector3(-screenX, -screenY),
                                 Quaternion.identity,
                                 Vector3.one);
    }
	

	protected virtual void StartUp()
	{
		
	}
	#endregion
	#region Unity3d func
	void Start () {
		mARUFO_GUIManager = ARUFO_GUIManager.instance;   
        activeScreenWidth = Screen.width;
        activeScreenHeight = Screen.height;
		StartUp();
	}
	#endregion
}
