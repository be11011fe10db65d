/*
 * Wraps Unity's Social authentication in static state: playActive starts sign-in only when not
 * already authenticated, and the callback records the user id, the name and a status text.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class playController {

	public static string mStatusText = "Ready";
	public static bool mWaitingForAuth;

	private static string uid = string.Empty;
	private static string uname = string.Empty;

	public static void playActive() {
		if (!Social.localUser.authenticated) {
			mWaitingForAuth = true;
			mStatusText = "Authenticating...";

			// On success or failure, the callback clears the waiting flag and copies the id and
			// name. Uname stays empty until it runs.
			Social.localUser.Authenticate((bool success) => {
				
				mWaitingForAuth = false;
				uid = Social.localUser.id;
				uname = Social.localUser.userName;
				mStatusText = success ? "Auth Success!" : "Auth Failed";
				
			});
		}
		
	}

	public static bool Authenticated
	{
		get
		{
			return Social.Active.localUser.authenticated;
		}
	}

	public static string Uname
	{
		get
		{
			return uname;
		}
	}





}
