/**
 * Stand-in for the engine's built-in components and assets. Nothing is drawn: renderers, cameras,
 * animators and audio sources keep the state the scripts set, for the host to read. Textures are
 * real bitmaps (SkiaSharp) and EncodeToPNG writes a real PNG.
 */
using System.Collections.Generic;
using SkiaSharp;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/** For an orthographic camera: the screen's centre is the camera's position, its height 2 × orthographicSize. */
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unitsPerPixel = 2f * orthographicSize / Screen.height;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
			return transform.position + transform.rotation * offset;
		}
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material() };
		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
		public Material material { get { return sharedMaterial; } }
		public Material[] materials { get { return sharedMaterials; } }
	}

	public class MeshRenderer : Renderer {}

	public class SkinnedMeshRenderer : Renderer {
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public float GetBlendShapeWeight(int index) { float weight; return weights.TryGetValue(index, out weight) ? weight : 0f; }
		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
	}

	public class MeshFilter : Component {}

	public class Collider : Component {
		public bool enabled = true;
	}

	/**
	 * Keeps the triggers fired and the look-at settings, in order, for the host to read. As in the
	 * engine, the look-at settings take effect only during the IK pass (OnAnimatorIK).
	 */
	public class Animator : Behaviour {
		public readonly List<string> firedTriggers = new List<string>();
		public Vector3 lookAtPosition;
		public float lookAtWeight;
		internal bool inIKPass;
		public void SetTrigger(string name) { firedTriggers.Add(name); }
		public void SetLookAtPosition(Vector3 position) { if(inIKPass) lookAtPosition = position; }
		public void SetLookAtWeight(float weight) { if(inIKPass) lookAtWeight = weight; }
	}

	/** Plays until stopped: there is no clip to end. */
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Canvas : Behaviour {}

	public class Sprite : Object {}

	public class Texture : Object {}

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture2D : Texture {
		readonly SKBitmap bitmap;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { bitmap = new SKBitmap(width, height); }

		/** y counts from the bottom, as in the engine. */
		public void SetPixel(int x, int y, Color color) {
			bitmap.SetPixel(x, bitmap.Height - 1 - y, new SKColor(Byte(color.r), Byte(color.g), Byte(color.b), Byte(color.a)));
		}

		public void Apply() {}

		/** Nothing is rendered here, so the screen reads as black. */
		public void ReadPixels(Rect source, int destX, int destY) {
			bitmap.Erase(SKColors.Black, new SKRectI(destX, bitmap.Height - destY - (int)source.height, destX + (int)source.width, bitmap.Height - destY));
		}

		public byte[] EncodeToPNG() {
			using(SKData data = bitmap.Encode(SKEncodedImageFormat.Png, 100)) return data.ToArray();
		}

		static byte Byte(float value) { return (byte)System.Math.Round(Mathf.Clamp01(value) * 255); }
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	/** Immediate-mode GUI: there is no screen to draw on. */
	public static class GUI {
		public static int depth;
		public static void Label(Rect position, Texture image, GUIStyle style) {}
	}
}
