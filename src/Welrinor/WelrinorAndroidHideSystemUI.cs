/// <summary>
/// 반투명 네비바를 숨긴다. 
/// 
/// 원래대로 표시하려면 android:systemUiVisibility = 0;
/// </summary>

using UnityEngine;
using System;

namespace Welrinor{
	/// <summary>
	/// Hides the system bars through the Android view API, via JNI.
	/// </summary>
	public class WelrinorAndroidHideSystemUI {

		//https://developer.android.com/reference/android/view/View.html#attr_android:systemUiVisibility
		// And: https://developer.android.com/training/system-ui/immersive.html
		const int SYSTEM_UI_FLAG_LOW_PROFILE = 1;
		const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 2;
		const int SYSTEM_UI_FLAG_FULLSCREEN = 4;
		const int SYSTEM_UI_FLAG_LAYOUT_STABLE = 256;
		const int SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION = 512;
		const int SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN = 1024;
		const int SYSTEM_UI_FLAG_IMMERSIVE = 2048;
		const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY = 4096;

		private static AndroidJavaObject activityInstance;
		private static AndroidJavaObject windowInstance;
		private static AndroidJavaObject viewInstance;

		// Reference:
		// http://answers.unity3d.com/questions/418976/how-to-hide-left-toolbar-in-android-64-675.html

		public static int getAndroidApiVersion(){
			// Parses the two characters after "API-" in the OS string, e.g. "API-24" gives 24.
			// Unparsable input yields 9.
			string os = SystemInfo.operatingSystem;
			
			int indexOf = os.IndexOf("API-")+4;
			int v = 0;
			if(Int32.TryParse(os.Substring(indexOf,2), out v)){
				return v;
			}
			return 9;
		}

		/// <summary>
		/// Must run on the UI thread. Does nothing until Hide has set viewInstance.
		/// </summary>
		public static void Run()
		{
			if (viewInstance != null) {
				int uiVisibility = SYSTEM_UI_FLAG_LOW_PROFILE;
				// Below API 19 the immersive flags don't apply, so only low-profile mode is
				// requested. Sticky immersive lets swiped-in bars hide again by themselves.
				if(getAndroidApiVersion() >= 19){
					uiVisibility = SYSTEM_UI_FLAG_LAYOUT_STABLE | SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION | SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN
						| SYSTEM_UI_FLAG_HIDE_NAVIGATION | SYSTEM_UI_FLAG_FULLSCREEN | SYSTEM_UI_FLAG_IMMERSIVE_STICKY;
				}
				viewInstance.Call ("setSystemUiVisibility", uiVisibility);
			}
		}

		public delegate void RunPtr();

		/// <summary>
		/// Caches the activity, window and decor view in statics, then queues Run on the UI thread.
		/// Failures are logged, not thrown.
		/// </summary>
		public static void Hide()
		{
			try{
				//get the Unity activity
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					//get the current activity
					activityInstance = jc.GetStatic<AndroidJavaObject>("currentActivity");
					
					//get the window of the activity
					windowInstance = activityInstance.Call<AndroidJavaObject>("getWindow");
					
					//get the view of the window
					viewInstance = windowInstance.Call<AndroidJavaObject>("getDecorView");
					
					//create a new Runnable java object to handle our UI code
					AndroidJavaRunnable runnable = new AndroidJavaRunnable(new RunPtr(Run).Invoke);
					
					//run our code in the correct thread for handling UI
					activityInstance.Call("runOnUiThread", runnable);
				}
			}catch(Exception e){
				Debug.LogError ("Exception in DisableNavUI: " + e.Message + " : " + e.StackTrace);
			}
		}
	}
}
