/*
 * Singleton MonoBehaviour that survives scene loads and keeps game-wide flags, settings and UI
 * references, mostly in static fields. Awake keeps only the first instance, removes loading-screen
 * objects and initializes ads and pooling; later copies destroy themselves. LateUpdate shows the
 * intro once, eases Time.timeScale toward a target that hints set to 0, drives LevelScript and
 * Instructor by hand while time is frozen, and ticks LevelManager. showBackScreen and
 * hideBackScreen freeze and restore time, camera, HUD and menus around the exit screen, and Toast
 * shows text for a number of fixed steps counted down in FixedUpdate.
 */
using UnityEngine;

public class Persistent : MonoBehaviour
{
	public static bool inBackScreen;
	public MooMenu backScreen;
	public GameObject gui_main;
	public static int toastTimer = -1;
	
    public GameObject introCube;
    public GameObject radar_quad;
    public GameObject velo_quad;
    public GameObject altimeter_quad;
    public AudioSource hitSource;

    public GameObject introMenu;

    /// <summary>
    /// Static, so it stays set across scene loads and identifies later copies as duplicates.
    /// </summary>
    static bool m_created;

    public static bool forceTutorial;
    public static bool debugButtons;
    public static bool fixedAirport;
    public static bool testing;
    public static bool disableHints;
    public static bool disableAds;
    public static bool disableIAS;
    public static bool debug_enable_levels;
    public static bool debug_disable_arrows;
    public static bool lockCamera;
    public static bool isShowingInterstitial;

    public static Persistent self;

    public static bool shownRateScreen;

    public GUIText toast1;
    public GUIText toast2;

    public static bool inEditor { get {
            return Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;
    } }

    public static int crash_reason;
    /// <summary>
    /// Values stored in crash_reason, numbered 0 to 4.
    /// </summary>
    public static int CRASH_REASON_TOOCLOSE = 0;
    public static int CRASH_REASON_CRASH = 1;
    public static int CRASH_REASON_ROUGH_LANDING = 2;
    public static int CRASH_REASON_OUT_OF_MISSILES = 3;
    public static int CRASH_REASON_OOB = 4;

    void Awake() {
        if (!m_created) {
            GameObject l = GameObject.Find("GUIText_Loading");
            if (l) Destroy(l.gameObject);

            GameObject t = GameObject.Find("GUITexture_Loading");
            if (t) Destroy(t.gameObject);
            
            GameObject c = GameObject.Find("CAM_Loading");
            if (c) Destroy(c.gameObject);
            

            m_created = true;
            DontDestroyOnLoad(gameObject);
            self = this;
            AdHandler.init( false);
            PoolManager.init();
            Resources.UnloadUnusedAssets();
        } else {
            // Any copy created by reloading a scene is destroyed, leaving self pointing at the
            // first instance.
            Destroy(gameObject);
        }
    }

    public static bool frustration = true;
	
	void OnApplicationFocus( bool focusStatus)
	{
	    // paused simply mirrors application focus.
	    if( focusStatus == false)
	    {
	        paused = true;
	    }
	    else
	    {
	        paused = false;
	    }
	}

    public static bool analogue = true;
    
    static float swooshTarg = 1.0f;
    public static float original_fixed_time;
    public static float original_update_time;

    public static bool paused;
    
    /// <summary>
    /// True as soon as a hint pause is requested, even while timeScale is still easing down to 0.
    /// </summary>
    public static bool isPausedForHint { get { return swooshTarg == 0; } }

    public static void doHintPause()
    {
        swooshTarg = 0;
        SoundHandler.pauseAll();
    }

    public static void undoHintPause()
    {
        swooshTarg = 1;
        SoundHandler.unPauseAll();
    }

    bool did_show_intro;

    void LateUpdate()
    {
    	if( !did_show_intro)
    	{
			did_show_intro = true;
    		inBackScreen = false;   	
    		// Tilt control defaults to on when the preference has never been saved.
    		ControlHandler.tilt_enabled = PlayerPrefs.GetInt("tilt_enabled", 1) > 0;
			Moo_Intro.show();
		}
		if( !inBackScreen)
		{
	        if (Time.timeScale != swooshTarg)
	        {
	            // Each frame closes a twentieth of the gap and snaps within 0.05; easing from 1 to
	            // 0 runs 0.95, 0.9025 and so on, snapping to 0 after about 59 frames.
	            Time.timeScale += (swooshTarg - Time.timeScale) / 20;
	            if( Mathf.Abs(Time.timeScale - swooshTarg) < 0.05f)
	            {
	                Time.timeScale = swooshTarg;
	            }
	        }

	        if (Time.timeScale == 0)
	        {
	            // Unity does not run FixedUpdate while timeScale is 0, so these two are driven
	            // from here every frame during a hint pause.
	            LevelScript.self.FixedUpdate();
	            Instructor.self.FixedUpdate();
	        }
		}
		// LevelManager ticks every frame, including while the back screen is shown.
		LevelManager.tick();
    }

    static bool escWasDown;
    static int ignoreEscapeCount = -1;

    public static void checkEscapeKeyForExitScreen()
    {
        // After the back screen opens, escape is ignored for the next 10 calls; the counter then
        // rests at -1.
        if (ignoreEscapeCount > -1) ignoreEscapeCount--;

        if (ignoreEscapeCount == -1 && self != null && !inBackScreen)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // The screen opens only on a release that follows a press seen here, so a release
                // without a recorded press is ignored.
                if (escWasDown)
                {
                    ignoreEscapeCount = 10;
                    escWasDown = false;
                    showBackScreen();
                }
                escWasDown = false;
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {

                escWasDown = true;
            }
        }
    }
    
    int fixedFrameCount;
    
    public static bool isMobile()
    {
        if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Shows the toast only when none is visible, but logs the error every time.
    /// </summary>
    public static void ToastIfEmpty( string inString)
    {
        if( toastTimer < 0)
            Toast(inString);
        Debug.LogError("ERROR: " + inString);
    }
    
    public static void Toast(string inString)
    {
        if (self != null)
        {
            self.toast1.text = inString;
            self.toast2.text = inString;
            self.toast1.gameObject.SetActive(true);
            self.toast2.gameObject.SetActive(true);
            // Counted down in FixedUpdate, which does not run at timeScale 0, so a toast stays up
            // while time is frozen; at Unity's default 0.02 s step 80 steps is 1.6 s.
            toastTimer = 80;
        }
    }

    bool shiftDown;

    void FixedUpdate()
    {
        if (toastTimer > -1)
        {
            toastTimer--;
            if (toastTimer == -1)
            {
                self.toast1.gameObject.SetActive(false);
                self.toast2.gameObject.SetActive(false);
            }
        }

        // && binds tighter than ||: chatter plays at fixed frame 10, and at frames 800, 1600 and
        // so on with an 80% chance each, only while a level is playing.
        if ((fixedFrameCount % 800) == 0 && fixedFrameCount != 0 && Random.value > 0.2f && fixedFrameCount > 2 || fixedFrameCount == 10)
        {

            if (LevelManager.playing)
            {
                SoundHandler.playChatter();
            }
        }
		if( !inBackScreen)
		{
	        // The counter freezes while the back screen is up, so chatter timing resumes where it
	        // stopped.
	        fixedFrameCount++;
	    }
    }

    void Update() {
        shiftDown = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
        // Editor-only debug keys: PageUp completes the level, Shift+PageDown wipes all saved
        // preferences, F1 sets the testing flag.
        if (inEditor)
        {
            if (Input.GetKeyDown(KeyCode.PageUp))
            {
                LevelManager.LevelComplete();
            }
            if (Input.GetKeyDown(KeyCode.PageDown) && shiftDown)
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
            }

            if (Input.GetKeyDown(KeyCode.F1))
            {
                testing = true;
            }
        }
    }

	public static void showBackScreen()
	{
		// Time is frozen at once, not eased; LateUpdate stops easing while inBackScreen is true.
		Time.timeScale = 0;
		inBackScreen = true;
		CameraFollow2D.self.GetComponent<Camera>().enabled = false;
		if( LevelManager.playing)
		{
			Motorcycle_Controller.pause();
			MooHud.hide(MooHud.self.radar_quad);
		}
		if( MooManager.self.currentMenu != null)
		{
			MooManager.self.currentMenu.gameObject.SetActive(false);
		}
		
		
		self.backScreen.set_popped_by_manager();
		self.backScreen.gameObject.SetActive(true);
		self.backScreen.popUp();
		self.gui_main.SetActive(false);
		AdHandler.hideAdvert();

        GoogleAnalytics.LogEvent("Exit Screen: Gameplays:"+LevelManager.numPlays);
	}
	
	public static void hideBackScreen()
	{
        // Time jumps straight back to 1, replacing whatever eased value, including a hint pause at
        // 0, was in effect.
        Time.timeScale = 1;
		inBackScreen = false;
		CameraFollow2D.self.GetComponent<Camera>().enabled = true;
		if( LevelManager.playing)
		{
			Motorcycle_Controller.unpause();
			MooHud.show(MooHud.self.radar_quad);
		}
		self.backScreen.gameObject.SetActive(false);
		if( MooManager.self.currentMenu != null)
		{
			MooManager.self.currentMenu.gameObject.SetActive(true);
		}
		self.gui_main.SetActive(true);

        GoogleAnalytics.LogEvent("ExitMenu: Level Continued: " + LevelManager.currentLevelID);
        // The menu that was hidden under the back screen is reactivated above, then asked to
        // refresh its ads.
        if (MooManager.self.currentMenu != null)
        {
            MooManager.self.currentMenu.updateAdMob();
        }
	}
}
