/**
 * Stand-in for iTween: each tween is an iTween component on its target that the frames advance, as
 * in iTween, eased and ending exactly on its target; onupdate and oncomplete are sent as messages to
 * the target's behaviours.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInOutSine }

	Hashtable args;
	float time, elapsed;
	Action<float> apply;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/** Tweens the alpha of the target's renderer colour. */
	public static void ColorTo(GameObject target, Hashtable args) {
		Material material = target.renderer.material;
		float from = material.color.a, to = Convert.ToSingle(args["a"]);
		Launch(target, args, t => { Color c = material.color; c.a = t < 1 ? Mathf.Lerp(from, to, t) : to; material.color = c; });
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 from = target.transform.position, to = (Vector3)args["position"];
		Launch(target, args, t => target.transform.position = t < 1 ? Vector3.Lerp(from, to, t) : to);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 from = target.transform.localScale, to = (Vector3)args["scale"];
		Launch(target, args, t => target.transform.localScale = t < 1 ? Vector3.Lerp(from, to, t) : to);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Quaternion from = target.transform.rotation, to = Quaternion.Euler((Vector3)args["rotation"]);
		Launch(target, args, t => target.transform.rotation = t < 1 ? Quaternion.Slerp(from, to, t) : to);
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		Launch(target, args, t => SendMessage(target, (string)args["onupdate"], t < 1 ? Mathf.Lerp(from, to, t) : to));
	}

	static void Launch(GameObject target, Hashtable args, Action<float> apply) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.time = Convert.ToSingle(args["time"]);
		tween.apply = apply;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		// Always eases in and out along a sine curve and never reads an easetype from args, unlike
		// iTween, whose default ease is easeOutExpo.
		apply(-0.5f * ((float)Math.Cos(Math.PI * t) - 1));
		if(t >= 1) {
			Destroy(this);
			SendMessage(gameObject, (string)args["oncomplete"]);
		}
	}

	static void SendMessage(GameObject target, string message, params object[] value) {
		if(message == null) return;
		foreach(MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, value);
	}
}
