// Stand-in for iTween: MoveTo and ScaleTo move or scale the axes they are given to their targets,
// reaching them after delay + time in game time (linearly; the ease is not drawn), then send the
// oncomplete message to oncompletetarget or to the tweened object. Keys are read without regard to case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInCirc }

	Hashtable args;
	bool scale, began;
	float start, duration;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
		tween.start = Time.time + Number("delay", 0f, args);
		tween.duration = Number("time", 1f, args);
	}

	static float Number(string key, float fallback, Hashtable args) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }

	Vector3 Value
	{
		get { return scale ? transform.localScale : Local ? transform.localPosition : transform.position; }
		set { if (scale) transform.localScale = value; else if (Local) transform.localPosition = value; else transform.position = value; }
	}

	bool Local { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	void Update()
	{
		if (Time.time < start) return;
		if (!began)
		{
			// A new tween of the same kind takes over from one already running on the object.
			began = true;
			foreach (Component c in gameObject.components.ToArray())
				if (c is iTween other && other != this && other.began && other.scale == scale) Destroy(other);
			from = Value;
			to = new Vector3(Number("x", from.x, args), Number("y", from.y, args), Number("z", from.z, args));
		}
		float done = duration <= 0f ? 1f : Math.Min(1f, (Time.time - start) / duration);
		Value = Vector3.Lerp(from, to, done);
		if (done < 1f) return;
		Destroy(this);
		if (args.Contains("oncomplete"))
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
	}
}
