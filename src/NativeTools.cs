/*
 * Static wrappers that call into Android Java from Unity: most methods build the Locky Java class
 * by name and invoke one static method on it, ignoring any int result. The methods guarded by
 * Persistent.isMobile do nothing (or return a fixed message) on other platforms, and all but
 * simClick call setContext first so Locky is handed the current Unity activity before the real
 * call. doToast and getDate post their work to the activity's UI thread through runOnUiThread.
 * getDate opens a DatePickerDialog seeded from the shared static selectedDate, and the
 * DateCallback proxy writes the chosen date back into that same field.
 */
using UnityEngine;
using System;

public class NativeTools
{
    /// <summary>
    /// Initialized to the current time when the class is first used; it seeds the date picker and
    /// is overwritten whenever the user confirms a date.
    /// </summary>
    static System.DateTime selectedDate = System.DateTime.Now;


    public static void goNative(string inString)
    {
        AndroidJavaClass cls_Locky = new AndroidJavaClass( "com.sickle.lockpack.Locky" );
        // The text is wrapped as an explicit java.lang.String object before being passed to
        // quickLog; unlike the other wrappers this one has no platform check and does not call
        // setContext.
        AndroidJavaObject objectA = new AndroidJavaObject( "java.lang.String", new object[] { inString } );
        cls_Locky.CallStatic<int>( "quickLog", new object[] {objectA});
    }
	
    public static string getPackages()
    {
        // On any platform other than Android or iPhone the Java side is never touched and a fixed
        // message is returned instead of a package list.
        if( Persistent.isMobile() == true)
        {
        	// setContext attaches the thread itself as well, so the following AttachCurrentThread
        	// repeats it.
        	setContext();
        	AndroidJNI.AttachCurrentThread();
	        AndroidJavaClass cls_Locky = new AndroidJavaClass( "com.sickle.lockpack.Locky" );
	
	        return cls_Locky.CallStatic<string>( "getPackages");
		}		
		return "Skipping package check...";
    }
        
    public static void runGarbageCollector()
    {
        if( Persistent.isMobile() == true)
        {
        	setContext();
        	AndroidJNI.AttachCurrentThread();
	        AndroidJavaClass cls_Locky = new AndroidJavaClass( "com.sickle.lockpack.Locky" );
	
	        cls_Locky.CallStatic<int>( "runGarbageCollector");
		}		
    }
	
    public static void setWakeLock()
    {
        if( Persistent.isMobile() == true)
        {
        	setContext();
        	AndroidJNI.AttachCurrentThread();
	        AndroidJavaClass cls_Locky = new AndroidJavaClass( "com.sickle.lockpack.Locky" );
	
	        cls_Locky.CallStatic<int>( "setWakeLock");
		}		
    }
    public static void clearWakeLock()
    {
        if( Persistent.isMobile() == true)
        {
        	setContext();
        	AndroidJNI.AttachCurrentThread();
	        AndroidJavaClass cls_Locky = new AndroidJavaClass( "com.sickle.lockpack.Locky" );
	
	        cls_Locky.CallStatic<int>( "clearWakeLock");
		}
    }
    public static void simClick()
    {
        // Unlike the other guarded wrappers this one skips setContext before calling Locky.
        if( Persistent.isMobile() == true)
        {
        	AndroidJNI.AttachCurrentThread();
	        AndroidJavaClass cls_Locky = new AndroidJavaClass( "com.sickle.lockpack.Locky" );
	
	        cls_Locky.CallStatic<int>( "simClick", 0 );
		}
    }
    public static void setContext()
    {
        if( Persistent.isMobile() == true)
        {
        	AndroidJNI.AttachCurrentThread();
			// UnityPlayer.currentActivity is the Android activity hosting the Unity player; it is
			// passed to Locky as its context.
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass cls_Locky = new AndroidJavaClass( "com.sickle.lockpack.Locky" );
	        cls_Locky.CallStatic<int>( "setContext", activity );
		}
    }
	
    public static void doToast(string inString)
    {
    	// Only the Windows and macOS editors are skipped, with the text logged instead; every
    	// other platform goes on to the Java calls, since isMobile is not used here.
    	if( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
    	{
    		Debug.Log("Skipping Toast: " + inString);
    		return;
    	}
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass toastie = new AndroidJavaClass("android.widget.Toast");
			AndroidJavaObject stringie = new AndroidJavaObject("java.lang.String", new object[] {inString});
			// The Toast is built and shown inside runOnUiThread so it runs on the Android UI
			// thread; the duration 0 is Toast.LENGTH_SHORT.
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
			AndroidJavaObject toastObject = toastie.CallStatic<AndroidJavaObject>
				("makeText", activity, stringie, 0);
			toastObject.Call("show");
			}));		
    }

    // open the date picker to get a date
    public static void getDate() {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // DatePickerDialog takes zero-based months while DateTime months run 1 to 12, so a
            // selected May (5) is passed as 4.
            AndroidJavaObject dialog = new AndroidJavaObject("android.app.DatePickerDialog", new object[] { activity, new DateCallback(), selectedDate.Year, selectedDate.Month - 1, selectedDate.Day });
            dialog.Call("show");
        }));
    }

    /// <summary>
    /// AndroidJavaProxy implementing the Java OnDateSetListener interface; Unity forwards the Java
    /// onDateSet call to the method of the same name and parameters below.
    /// </summary>
    private class DateCallback : AndroidJavaProxy {
        public DateCallback() : base("android.app.DatePickerDialog$OnDateSetListener") { }

        void onDateSet(AndroidJavaObject view, int year, int monthOfYear, int dayOfMonth) {
            // Reverses the month shift: the picker's 4 becomes DateTime month 5, so the next
            // getDate reopens on the same date.
            selectedDate = new System.DateTime(year, monthOfYear + 1, dayOfMonth);
        }
    }
}
