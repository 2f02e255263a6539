/**
 * Stand-in for UnityEngine.UI: the graphics and buttons the scripts show, hide and switch. Nothing
 * is drawn and no click is raised: the host calls the button's handler itself.
 */
namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
	}
}
