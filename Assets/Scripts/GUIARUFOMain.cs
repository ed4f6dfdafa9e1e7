/*
 * Drives the claw game's touch controls. Each frame while running, Update shows or hides the
 * refill button, turns joystick deflection beyond 0.3 on either axis into catcher moves, and
 * raycasts touches from UICamera against the buttons, matching by object name. A touch that begins
 * on a button fires its action, and a touch held still over one shows its pressed texture. A small
 * state delegate run from GUIUpdate, which the manager calls from OnGUI, handles setup and
 * quitting: StartUp queues initState, and the quit button queues exitState, which halts Update and
 * queues initState again.
 */
using UnityEngine;

public class GUIARUFOMain : GUIBase {	
	#region var
	private delegate void GUIState();
	
	//ui
	public Camera UICamera;
	
	public Transform CatchButton;
	public Transform RefillButton;
	public Transform CoinButton;
	public Transform QuitButton;
	
	public Texture2D CatchButtonUp;
	public Texture2D CatchButtonDown;
	
	public Texture2D RefillButtonUp;
	public Texture2D RefillButtonDown;
	
	public Texture2D CoinButtonUp;
	public Texture2D CoinButtonDown;

	public GUIText UIStatus;
	public GUIText UIStatus2;
	
	/// <summary>
	/// A refill press sets this to true and DisablePresent sets it to false when a present is
	/// caught; Update copies it onto RefillButton's active state.
	/// </summary>
	public bool isRefillButtonHidden = true;
	
	/// <summary>
	/// initState clears this after it runs and exitState chains it to initState, so each queued
	/// state executes only once.
	/// </summary>
	private GUIState mGUIState;
	private bool isRunning = true;
	
	private string insertCoinMsg = "^ Please Insert Coin";
	#endregion
    #region Func
	void OnRefillBtnPressed()
	{
		Debug.Log("refill press");
		// A press is ignored while the catcher reports isActivated, and the button stays visible.
		if(mARUFO_GUIManager.UFO_Catcher.isActivated == false)
			{
				Debug.Log("refill");
				mARUFO_GUIManager.mPresentManager.refill();		
				isRefillButtonHidden = true;	
			}
	}
	
	void OnCoinBtnPressed()
	{
		mARUFO_GUIManager.UFO_Catcher.insertCoin();
		UIStatus.text = "Ready ! ";
		UIStatus2.text = string.Empty;
		mARUFO_GUIManager.adsControll.EnableAds();
	}
	
	/// <summary>
	/// StartUp assigns this to the catcher's OnRelease, so the prompt returns to insertCoinMsg
	/// whenever the catcher invokes it.
	/// </summary>
	void OnRelease()
	{
		UIStatus.text = insertCoinMsg;
	}
	
	void OnCatchBtnPressed()
	{
		mARUFO_GUIManager.UFO_Catcher.doCatch();
	}
	
	
	void Update () {
		
		if(isRunning)
		{	
			// Calls SetActiveRecursively only when the active flag differs from the wanted state.
			if(isRefillButtonHidden)
			{
				if(RefillButton.gameObject.active == true)
				RefillButton.gameObject.SetActiveRecursively(false);
			}else
			{
				if(RefillButton.gameObject.active == false)
				RefillButton.gameObject.SetActiveRecursively(true);
			}
			
			// Positive x calls MoveLeft and negative x calls MoveRight. Each axis is checked
			// separately, so a diagonal such as (0.5, -0.5) calls MoveLeft and MoveDown in the
			// same frame.
			if(mARUFO_GUIManager.CatcherJoystick.position.x > 0.3f)
			{
				mARUFO_GUIManager.UFO_Catcher.MoveLeft();
			}
			if(mARUFO_GUIManager.CatcherJoystick.position.x < -0.3f)
			{
				mARUFO_GUIManager.UFO_Catcher.MoveRight();
			}
			if(mARUFO_GUIManager.CatcherJoystick.position.y > 0.3f)
			{
				mARUFO_GUIManager.UFO_Catcher.MoveUp();
			}
			if(mARUFO_GUIManager.CatcherJoystick.position.y < -0.3f)
			{
				mARUFO_GUIManager.UFO_Catcher.MoveDown();
			}
			
			
			
			// Reset once each frame, before the touches, so only a button still held (Stationary)
			// by any finger shows its pressed texture below.
			CatchButton.renderer.material.mainTexture = CatchButtonUp;
			RefillButton.renderer.material.mainTexture = RefillButtonUp;
			CoinButton.renderer.material.mainTexture = CoinButtonUp;
			
			foreach(Touch myTouch in Input.touches)
			{
        		if(myTouch.phase == TouchPhase.Began)
				{   
					RaycastHit hit;
					if (Physics.Raycast( UICamera.ScreenPointToRay (new Vector3(myTouch.position.x,myTouch.position.y ,0 )) , out hit))
					{
						// Buttons are matched by the hit transform's name, and every check is a
						// separate if, so a name shared by several buttons fires each of them.
						if(hit.transform.name == CatchButton.name)
						{
							OnCatchBtnPressed();
						}
						if(hit.transform.name == RefillButton.name)
						{
							OnRefillBtnPressed();
						}
						
						if(hit.transform.name == CoinButton.name)
						{
							OnCoinBtnPressed();
						}
						
						if(hit.transform.name == QuitButton.name)
						{
							// exitState runs on the next OnGUI call; it only matters where
							// Application.Quit does not end the app at once, such as in the
							// editor.
							mGUIState = exitState;
							Application.Quit();
						}
						
					} 					
				}			
				
				if(myTouch.phase == TouchPhase.Stationary)
				{  			  
					 RaycastHit hit;
						if (Physics.Raycast( UICamera.ScreenPointToRay (new Vector3(myTouch.position.x,myTouch.position.y ,0 )) , out hit))
						{
								
							
							if(hit.transform.name == CatchButton.name)
							{
									CatchButton.renderer.material.mainTexture = CatchButtonDown;
							}
														
							if(hit.transform.name == RefillButton.name)
							{
									RefillButton.renderer.material.mainTexture = RefillButtonDown;
							}
														
							if(hit.transform.name == CoinButton.name)
							{
								CoinButton.renderer.material.mainTexture = CoinButtonDown;
							}
						
						}
				}					
			}	
		}
	}
	#endregion
	
	/// <summary>
	/// Restores the prompt text and released textures, then clears mGUIState so the state runs
	/// once.
	/// </summary>
	void initState()
	{	
		
		isRunning = true;
		UIStatus.text = insertCoinMsg;
		UIStatus2.text = string.Empty;
		CatchButton.renderer.material.mainTexture = CatchButtonUp;
		RefillButton.renderer.material.mainTexture = RefillButtonUp;
		CoinButton.renderer.material.mainTexture = CoinButtonUp;
		mGUIState = null;
	}

	/// <summary>
	/// Stops Update's input handling until the next GUIUpdate calls initState, which sets isRunning
	/// back to true.
	/// </summary>
	void exitState()
	{
		isRunning = false;
		mGUIState = initState;
	}
	
	#region OverridingVirFunc
	public override void GUIUpdate()
	{
		if(mGUIState != null)
		{
			mGUIState();
		}
	}

    /// <summary>
    /// Called from GUIBase.Start after mARUFO_GUIManager is assigned, so the manager's catcher and
    /// joystick can be reached here.
    /// </summary>
    protected override void StartUp()
    {        
		mGUIState = initState;
		
		mARUFO_GUIManager.UFO_Catcher.OnRelease = OnRelease;
		mARUFO_GUIManager.CatcherJoystick.deadZone = 0.4f;
		
    }
	#endregion

}
