/*
 * Holds a static reference to the scene's GUI manager and forwards Unity's OnGUI calls to
 * whichever GUIBase screen is current. changeState stores the screen and caches its GUIUpdate as a
 * delegate, so OnGUI does nothing while no screen is set. Awake publishes the instance that
 * GUIBase.Start later reads, and Start makes GUIARUFOMain the first screen.
 */
using UnityEngine;

delegate void HGUIUpdateHandler();

public class ARUFO_GUIManager : MonoBehaviour {
		#region var
        private HGUIUpdateHandler currentGUIUpdate;
        private GUIBase mCurGUIState = null;
		
		public Rect windowRect = new Rect (0, 0, 480, 800); 
		
		public GUIBase GUIARUFOMain;	
		public UFO_Catcher_Controller UFO_Catcher;
		public PresentManager mPresentManager;
		public Joystick CatcherJoystick;
		public AdsController adsControll;
		
		private static ARUFO_GUIManager mARUFO_GUIManager;
		
		#endregion
			
		#region GetSet
        public GUIBase CurGUIState
        {
            get { return mCurGUIState; }
        }
		
		public static ARUFO_GUIManager instance
		{
			get {return mARUFO_GUIManager;}
		}
		#endregion
		
		#region Func
		void Awake()
		{
			// Set in Awake because GUIBase.Start reads instance, and Unity runs Awake on loaded
			// scene objects before any of their Start calls.
			mARUFO_GUIManager = this;
			
		}
	
        public void changeState(GUIBase newGUIState) 
        {
            if (newGUIState != null)
            {
                // GUIUpdate is virtual, so this delegate binds to the override, for example
                // GUIARUFOMain.GUIUpdate.
                currentGUIUpdate = newGUIState.GUIUpdate;
            }
            else
            {
                currentGUIUpdate = null;
            }
            this.mCurGUIState = newGUIState;

        }



        void OnGUI()
        {
            if (currentGUIUpdate != null) currentGUIUpdate();
        }
		
		#endregion
		

		// Use this for initialization
		void Start () {            
            changeState(GUIARUFOMain);			
		}
	
}
