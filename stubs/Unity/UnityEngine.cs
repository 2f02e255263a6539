/**
 * Stand-in for the Unity 4 engine core: objects, components, the messages the engine sends to
 * behaviours, frames and coroutines. No engine runs here: a host (the example or a test) builds the
 * objects, wires them, activates them and calls Engine.RunFrame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		/** False for null and for destroyed objects, as in the engine. */
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		/** Destroys at the end of the frame. */
		public static void Destroy(Object o) {
			if(o) Engine.pendingDestroys.Add(o);
		}

		public static T[] FindObjectsOfType<T>() {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	/// <summary>
	/// Holds a single required type, unlike Unity's RequireComponent, whose constructors also take
	/// two or three types and keep them in m_Type1 and m_Type2.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/** Activating wakes and enables the behaviours below that were waiting for it. */
		public void SetActive(bool value) {
			if(activeSelf == value) return;
			activeSelf = value;
			Engine.Propagate(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/** Adds the components that [RequireComponent] names first; Awake and OnEnable wait for activation. */
		public Component AddComponent(Type type) {
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if(GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if(behaviour != null) {
				Engine.behaviours.Add(behaviour);
				if(activeInHierarchy) behaviour.Activate();
			}
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) {
			if(!includeInactive && !activeInHierarchy) return;
			found.AddRange(components.OfType<T>());
			foreach(Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { if(isEnabled != value) { isEnabled = value; EnabledChanged(); } } }
		internal virtual void EnabledChanged() {}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int frame;
		internal float since;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {}

	/**
	 * The engine calls Awake, OnEnable, Start, Update, OnAnimatorIK, LateUpdate, OnGUI, OnDisable and
	 * OnDestroy by name, private or public, declared here or in a base class.
	 */
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, onEnabled;

		internal void Activate() {
			if(!awoken) { awoken = true; Engine.Send(this, "Awake"); }
			if(enabled && !onEnabled && !destroyed) { onEnabled = true; Engine.Send(this, "OnEnable"); }
		}

		internal void Deactivate() {
			if(onEnabled) { onEnabled = false; Engine.Send(this, "OnDisable"); }
		}

		internal override void EnabledChanged() {
			if(!awoken) return;
			if(enabled && gameObject.activeInHierarchy) Activate(); else Deactivate();
		}

		/** Runs the routine to its first yield now; the frames resume it. */
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine, owner = this };
			Engine.Step(coroutine);
			return coroutine;
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 seconds for every frame, unlike Unity, where deltaTime is the measured
		/// time since the last frame. Here Time.time after n frames is therefore about n × 0.02.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	/**
	 * The host's side of the engine: frames, the end of a scene, and the message dispatch.
	 */
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/**
		 * One frame: Start for new behaviours, Update, coroutines, the animators' IK pass, LateUpdate,
		 * OnGUI, end-of-frame coroutines, then pending destroys. Time advances by the fixed deltaTime.
		 */
		public static void RunFrame() {
			foreach(MonoBehaviour b in behaviours.ToList()) {
				if(b.onEnabled && !b.started) { b.started = true; Send(b, "Start"); }
			}
			SendAll("Update");
			Resume(c => !(c.routine.Current is WaitForEndOfFrame) && c.frame < Time.frameCount
				&& (!(c.routine.Current is WaitForSeconds) || Time.time >= c.since + ((WaitForSeconds)c.routine.Current).seconds));
			foreach(Animator animator in Object.FindObjectsOfType<Animator>().Where(a => a.enabled)) {
				animator.inIKPass = true;
				foreach(MonoBehaviour b in animator.gameObject.components.OfType<MonoBehaviour>().Where(b => b.onEnabled && b.started).ToList()) Send(b, "OnAnimatorIK", 0);
				animator.inIKPass = false;
			}
			SendAll("LateUpdate");
			SendAll("OnGUI");
			Resume(c => c.routine.Current is WaitForEndOfFrame);
			while(pendingDestroys.Count > 0) {
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
			Time.frameCount++;
			Time.time += Time.deltaTime;
		}

		public static void RunFrames(int count) {
			for(int i = 0; i < count; i++) RunFrame();
		}

		/** Destroys every object of the scene, with OnDisable and OnDestroy, as a level load does. */
		public static void EndScene() {
			foreach(GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
			coroutines.Clear();
			pendingDestroys.Clear();
		}

		static void SendAll(string message) {
			foreach(MonoBehaviour b in behaviours.ToList()) {
				if(b.onEnabled && b.started) Send(b, message);
			}
		}

		static void Resume(Func<Coroutine, bool> due) {
			foreach(Coroutine c in coroutines.Where(due).ToList()) {
				coroutines.Remove(c);
				if(c.owner && c.owner.gameObject.activeInHierarchy) Step(c);
			}
		}

		internal static void Step(Coroutine c) {
			bool more = false;
			try {
				more = c.routine.MoveNext();
			} catch(Exception e) {
				Debug.Log("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
			}
			if(more) {
				c.frame = Time.frameCount;
				c.since = Time.time;
				coroutines.Add(c);
			}
		}

		/** Calls the method of that name taking these arguments, if the behaviour has one; exceptions are logged. */
		internal static void Send(MonoBehaviour b, string message, params object[] args) {
			for(Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				if(method == null) continue;
				try {
					method.Invoke(b, args);
				} catch(TargetInvocationException e) {
					Debug.Log("Exception in " + b.GetType().Name + "." + message + ": " + e.InnerException);
				}
				return;
			}
		}

		internal static void Propagate(GameObject g) {
			bool active = g.activeInHierarchy;
			foreach(MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
				if(active) b.Activate(); else b.Deactivate();
			}
			foreach(Transform child in g.transform.children.ToList()) {
				if(child.gameObject.activeSelf) Propagate(child.gameObject);
			}
		}

		static void DestroyNow(Object o) {
			if(o.destroyed) return;
			GameObject g = o as GameObject;
			Component component = o as Component;
			if(g != null) {
				foreach(Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach(Component c in g.components.Skip(1).ToList()) DestroyNow(c);
				g.transform.parent = null;
				g.transform.destroyed = true;
				objects.Remove(g);
			}
			else if(component is Transform) {
				return;
			}
			else if(component != null) {
				MonoBehaviour b = component as MonoBehaviour;
				if(b != null) {
					b.Deactivate();
					if(b.awoken) Send(b, "OnDestroy");
					behaviours.Remove(b);
				}
				component.gameObject.components.Remove(component);
			}
			o.destroyed = true;
		}
	}

	/**
	 * Position and rotation are kept local to the parent; setting the parent keeps the local values.
	 */
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Quaternion localRotationValue = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Keeps localPosition and localRotation when the parent changes, so the world pose can
		/// jump. This is unlike Unity, whose parent setter keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			// Ignores the parents' localScale, unlike Unity, where a parent's scale also stretches
			// the child's world position.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion localRotation {
			get { return localRotationValue; }
			set { localRotationValue = value.Normalized(); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches only a direct child by its exact name, unlike Unity's Find and FindChild, which
		/// also follow a path such as "A/B".
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public void Rotate(Vector3 eulerAngles) {
			localRotation = localRotationValue * Quaternion.Euler(eulerAngles);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
