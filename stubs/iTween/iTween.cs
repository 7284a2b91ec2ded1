// Stand-in for the iTween animation library: MoveTo moves an object to the given x/y(/z) over game
// time with the given ease, in local or world space, then sends oncomplete; Stop ends the moves.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		// As iTween, a call identical to a running move (one made every frame) leaves that move running.
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.running && t.args != null && t.args.Count == args.Count && args.Keys.Cast<object>().All(k => Equals(t.args[k], args[k]))) return;
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.to = new Vector3(Get(args, "x", tween.from.x), Get(args, "y", tween.from.y), Get(args, "z", tween.from.z));
		tween.duration = Get(args, "time", 1f);
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.running = false; Destroy(t); }
	}

	static float Get(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	Hashtable args;
	bool isLocal, running = true;
	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;
	string onComplete;
	GameObject onCompleteTarget;

	void Update()
	{
		if (!running) return;
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
		float k = ease == EaseType.linear || t >= 1f ? t : 1f - (float)System.Math.Pow(2, -10 * t);
		Vector3 p = from + (to - from) * k;
		if (isLocal) transform.localPosition = p; else transform.position = p;
		if (t < 1f) return;
		running = false;
		Destroy(this);
		if (onComplete != null) onCompleteTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
	}
}
