/*
 * Wraps calls into the Android activity for ads, rating and exit through a lazily created
 * singleton. init looks up UnityPlayer.currentActivity only on Android, so obj is set only there.
 * addCount keeps separate pass, pause and over counters and shows the ad page each time one
 * reaches GameStatic.POPUP_COUNT.
 */
using UnityEngine;

public class SDKCall {
	private static SDKCall _instance;
	private AndroidJavaObject obj;
	private AndroidJavaClass cls;
	public bool hasIntroShowed = false;
	public int passCount;
	private int pauseCount, overCount;
	public bool hasBannerRequested = false;
	private static System.Collections.Generic.Dictionary<string, int> ci;

	/// <summary>
	/// The first call creates the instance and runs init, and later calls return the same object.
	/// </summary>
	static public SDKCall GetInstance() {
		if (_instance == null) {
			_instance = new SDKCall();
			_instance.init();
		}
		return _instance;
	}

	public void showIntroAd () {
		obj.Call("showIntroAd");
	}
	public void resumePause() {
		obj.Call("resumePause");
	}
	/// <summary>
	/// With POPUP_COUNT 3, the third "pass" sets passCount back to 0 and shows the ad page. An
	/// unknown type changes no counter.
	/// </summary>
	public void addCount(string type) {
		bool AdSwitch = false;
		switch (type) {
		case "pass":
			passCount++;
			if (passCount >= GameStatic.POPUP_COUNT) {
				passCount = 0;
				AdSwitch = true;
				showAdPage();
			}
			break;
		case "pause":
			pauseCount++;
			if (pauseCount >= GameStatic.POPUP_COUNT) {
				pauseCount = 0;
				AdSwitch = true;
				showAdPage();
			}
			break;
		case "over":
			overCount++;
			if (overCount >= GameStatic.POPUP_COUNT) {
				overCount = 0;
				AdSwitch = true;
				showAdPage();
			}
			break;
		}
		// On Android, showPause is called only when no ad page was shown by this call, so the two
		// never appear together.
		if (Application.platform==RuntimePlatform.Android) {
			if (!AdSwitch) {
				obj.Call("showPause");
			}
		}
	}
	public void onRate() {
		obj.Call("onRate");
	}
	public void init() {
		// On other platforms cls and obj stay unset.
		if (Application.platform!=RuntimePlatform.Android) return;
		cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		obj = cls.GetStatic<AndroidJavaObject> ("currentActivity");
	}
	public void hideBanner() {
		obj.Call("hideBanner");
	}
	public void manualExit () {
		 obj.Call("manualExit");
	}
	void showAdPage() {
		if (Application.platform!=RuntimePlatform.Android) return;
		Debug.Log("show ad page");
		obj.Call("showAdPage");
	}
	public void showBanner() {

		obj.Call("showBanner");
	}
	public void onBackPressed () {
		obj.Call("onBackPressed");
	}
	public void requestBanner() {
		// The flag makes the banner request go out only once per instance.
		if (hasBannerRequested) return;
		obj.Call("adRequestNew");
		hasBannerRequested = true;
	}
	public void onMoreGame() {
		obj.Call("onMoreGame");
	}
}
