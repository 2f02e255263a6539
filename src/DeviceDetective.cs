/*
 * Classifies the device as Tablet or Phone from the screen width in density-independent units,
 * rechecked every frame, and derives menu, button, logo, bar and font sizes in pixels from that
 * type, screen size, DPI and orientation. Button and logo sizes are fractions of the menu sizes,
 * so changing a menu formula changes them too. The detection never assigns SmallTablet, and Update
 * overwrites any value set on the public field.
 */
using UnityEngine;

public class DeviceDetective : MonoBehaviour
{
	public enum PortableDeviceType { Tablet, SmallTablet, Phone }

	public PortableDeviceType DeviceType;

	public float StandardButtonSizeForDevice
	{
		get { return StandardMenuSizeForDevice * 0.8f; }
	}
	public float SecondaryButtonSizeForDevice
	{
		get { return SecondaryMenuSizeForDevice * 0.8f; }
	}
	public float LogoSizeForDevice
	{
		// Phones base the logo on the secondary menu and tablets on the standard one; a standard
		// menu of 200 gives a 120 logo.
		get { return DeviceRequiresTwoMenus ? SecondaryMenuSizeForDevice * 0.6f : StandardMenuSizeForDevice * 0.6f; }
	}
	public bool DeviceRequiresTwoMenus
	{
		get
		{
			if (DeviceType == PortableDeviceType.Tablet || DeviceType == PortableDeviceType.SmallTablet)
				return false;
			else
				return true;
		}
	}
	public float StandardMenuSizeForDevice
	{
		get
		{
			if (DeviceType == PortableDeviceType.Phone)
			{
				// Density rounds dpi/160 to the nearest half: 480 dpi gives 3, 400 dpi gives 2.5.
				float desiredGUIDensity = Mathf.Round (Screen.dpi / 160f * 2f) / 2f;

				// Phones below density 3 fall through to the orientation-based sizes that tablets
				// use.
				if (desiredGUIDensity >= 3f)
					return Mathf.Min (280, Screen.height * 0.2f);
			}

			if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				float desiredGUIDensity = Mathf.Round (Screen.dpi / 160f * 2f) / 2f;

				if (desiredGUIDensity >= 3f)
					return Mathf.Min (200, Screen.width * 0.2f);
				else
					return Mathf.Min (140, Screen.width * 0.15f);
			}
			else
				return Mathf.Min (200, Screen.height * 0.15f);
		}
	}
	public float SecondaryMenuSizeForDevice
	{
		get
		{
			// Tablets get 0, so their secondary button size and secondary background rect are zero
			// too.
			if (DeviceType == PortableDeviceType.Phone)
			{
				float desiredGUIDensity = Mathf.Round (Screen.dpi / 160f * 2f) / 2f;

				if (desiredGUIDensity >= 3f)
					return Mathf.Min (160, Screen.height * 0.15f);
				else
					return Mathf.Min (100, Screen.height * 0.10f);
			}
			else
				return 0;
		}
	}
	public Rect StandardMenuBackgroundRectForDevice
	{
		get
		{
			// Tablets get a full-height column at the left edge; phones get a full-width strip
			// whose y is the screen height minus the menu size.
			if (DeviceType == PortableDeviceType.Tablet)
				return new Rect (0f, 0f, StandardMenuSizeForDevice, Screen.height);
			else if (DeviceType == PortableDeviceType.SmallTablet)
				return new Rect (0f, 0f, StandardMenuSizeForDevice, Screen.height);
			else
				return new Rect (0f, Screen.height - StandardMenuSizeForDevice, Screen.width, StandardMenuSizeForDevice);
		}
	}
	public Rect SecondaryMenuBackgroundRectForDevice
	{
		get
		{
			if (DeviceType == PortableDeviceType.Tablet)
				return new Rect (0f, 0f, 0, 0);
			else if (DeviceType == PortableDeviceType.SmallTablet)
				return new Rect (0f, 0f, 0, 0);
			else
				return new Rect (0f, 0f, Screen.width, SecondaryMenuSizeForDevice);
		}
	}
	public Rect MainMenuBarBackgroundRectForDevice
	{
		get
		{
			return new Rect (0f, 0f, Screen.width, MainMenuBarSizeForDevice);
		}
	}
	public Rect BrandingRectForDevice
	{
		get
		{
			float size = Mathf.Min (200f, Screen.height * 0.15f);
			return new Rect (0f, Screen.height - size, Screen.width, size);
		}
	}
	public int BigFontSizeForDevice
	{
		get
		{
			if (DeviceType == PortableDeviceType.Tablet)
				return 80;
			else
				return 50;
		}
	}
	public float MainMenuBarSizeForDevice
	{
		get { return Mathf.Min(200f, Screen.height * 0.1f); }
	}
	public float MainMenuBarButtonSizeForDevice
	{
		get { return MainMenuBarSizeForDevice * 0.7f; }
	}

	void Start ()
	{
		UpdateDeviceType ();
	}

	/// <summary>
	/// Rechecked every frame so the type follows rotation and resolution changes.
	/// </summary>
	void Update ()
	{
		UpdateDeviceType ();
	}

	void UpdateDeviceType ()
	{
		var desiredGUIDensity = Mathf.Round (Screen.dpi / 160f * 2f) / 2f;
		// Example: 1080 px at 480 dpi gives 360, a Phone; 1536 px at 320 dpi gives 768, a Tablet.
		// The current width is used, so a 2340 px phone in landscape at 480 dpi gives 780 and
		// becomes a Tablet. A DPI of 0 makes the float division infinite, which also counts as
		// Tablet.
		var physicalWidth = Screen.width / desiredGUIDensity;

		if (physicalWidth >= 600)
		{
			DeviceType = PortableDeviceType.Tablet;
		}
		else
		{
			DeviceType = PortableDeviceType.Phone;
		}
	}
}
