/**
 * Stand-in for the Vuforia SDK and for its package scripts that src lacks: trackables and their
 * events, the state manager, the camera device, the runtime check and the abstract behaviours that
 * src subclasses. No tracking runs: the host sets a trackable's status with OnTrackerUpdate, as the
 * tracker would, and the camera device only keeps its direction and logs its calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia {

	public interface ITrackableEventHandler {
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour {
		public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public Status CurrentStatus { get; private set; }
		public string TrackableName { get { return name; } }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

		/** Host call: the tracker's new status for this trackable, told to every registered handler. */
		public void OnTrackerUpdate(Status newStatus) {
			Status previousStatus = CurrentStatus;
			CurrentStatus = newStatus;
			foreach(ITrackableEventHandler handler in handlers.ToList()) handler.OnTrackableStateChanged(previousStatus, newStatus);
		}
	}

	public class StateManager {
		/** The trackables found now: detected, tracked or extended tracked. */
		public IEnumerable<TrackableBehaviour> GetActiveTrackableBehaviours() {
			return Object.FindObjectsOfType<TrackableBehaviour>().Where(t => t.CurrentStatus >= TrackableBehaviour.Status.DETECTED);
		}
	}

	public class TrackerManager {
		public static readonly TrackerManager Instance = new TrackerManager();
		readonly StateManager stateManager = new StateManager();
		public StateManager GetStateManager() { return stateManager; }
	}

	public class CameraDevice {
		public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }

		public static readonly CameraDevice Instance = new CameraDevice();
		CameraDirection direction;

		public bool Init(CameraDirection cameraDirection) { direction = cameraDirection; return Log("Init " + cameraDirection); }
		public bool Deinit() { return Log("Deinit"); }
		public bool Start() { return Log("Start"); }
		public bool Stop() { return Log("Stop"); }
		public CameraDirection GetCameraDirection() { return direction; }

		static bool Log(string call) {
			Debug.Log("Vuforia camera: " + call);
			return true;
		}
	}

	/** The device's runtime runs. */
	public static class QCARRuntimeUtilities {
		public static bool IsQCAREnabled() { return true; }
	}

	public interface IUnityPlayer {}
	public class AndroidUnityPlayer : IUnityPlayer {}

	public interface IBehaviourComponentFactory {}
	public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory {}
	public static class BehaviourComponentFactory {
		public static IBehaviourComponentFactory Instance { get; set; }
	}

	public class WireframeBehaviour : MonoBehaviour {}

	public abstract class QCARAbstractBehaviour : MonoBehaviour {
		public IUnityPlayer mAndroidUnityPlayer;
	}

	public abstract class MaskOutAbstractBehaviour : MonoBehaviour {
		public Material maskMaterial;
	}

	public abstract class MarkerAbstractBehaviour : TrackableBehaviour {}
	public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour {}
	public abstract class PropAbstractBehaviour : TrackableBehaviour {}
	public abstract class SurfaceAbstractBehaviour : TrackableBehaviour {}
	public abstract class WordAbstractBehaviour : TrackableBehaviour {}
	public abstract class BGRenderingAbstractBehaviour : MonoBehaviour {}
	public abstract class KeepAliveAbstractBehaviour : MonoBehaviour {}
	public abstract class SetBGCameraLayerAbstractBehaviour : MonoBehaviour {}
	public abstract class SmartTerrainAbstractBehaviour : MonoBehaviour {}
	public abstract class TextRecoAbstractBehaviour : MonoBehaviour {}
	public abstract class TurnOffAbstractBehaviour : MonoBehaviour {}
	public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour {}
	public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour {}
	public abstract class WebCamAbstractBehaviour : MonoBehaviour {}
}
