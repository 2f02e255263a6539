using UnityEngine;
using UnityEngine.UI;

/**
 * Picks the sharing platform.
 */
public class ShareButtonPlatformPicker : MonoBehaviour {

	public Image image;
	
	public Sprite iOSVersion;
	public Sprite androidVersion;

	// Use this for initialization
	void Start () {
		image.sprite = iOSVersion;
		// The second assignment wins, so the Android sprite is always shown.
		image.sprite = androidVersion;
	}
}
