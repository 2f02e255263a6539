/*
 * Opens the native share flow through a helper class on the current activity, then records a share
 * statistic whose service is always the string unknown.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * Handles sharing of screenshots.
 */
public class ShareButtonHandler : MonoBehaviour {

	public ShareStatisticsCoordinator shareCoordinator;
	
	public void Share() {
		using(AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using(AndroidJavaObject playerActivityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity")) {
				using(AndroidJavaObject jo = new AndroidJavaObject("sed.ags.sports.TellefenAR.ShareHelper")) {
					jo.Call("share", playerActivityContext);
				}
			}
		}
		
		shareCoordinator.HandleShare("unknown");
	}
}
