// Small working replacement for the iTween tweening library: MoveTo moves an object's x or y to
// a value over a time, after a delay, local with "islocal", looping or calling "oncomplete" on
// "oncompletetarget" when done. Every ease is linear here.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutBack
	}

	public enum LoopType
	{
		none,
		loop
	}

	Hashtable args;
	float begin;
	bool moving;
	Vector3 from;

	public static Hashtable Hash (params object[] pairs)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i < pairs.Length; i += 2)
			table [pairs [i]] = pairs [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.begin = Time.time + Get (args, "delay");
	}

	static float Get (Hashtable args, string key)
	{
		return args [key] is float value ? value : 0f;
	}

	Vector3 position {
		get { return args ["islocal"] is true ? transform.localPosition : transform.position; }
		set {
			if (args ["islocal"] is true)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Update ()
	{
		if (Time.time < begin)
			return;
		if (!moving) {
			moving = true;
			from = position;
		}
		float time = Get (args, "time");
		float t = time > 0f ? Mathf.Clamp01 ((Time.time - begin) / time) : 1f;
		Vector3 to = new Vector3 (args ["x"] is float x ? x : from.x, args ["y"] is float y ? y : from.y, from.z);
		position = from + (to - from) * t;
		if (t < 1f)
			return;
		if (args ["loopType"] is LoopType.loop) {
			begin = Time.time;
			position = from;
			return;
		}
		Destroy (this);
		if (args ["oncomplete"] is string method)
			((GameObject)(args ["oncompletetarget"] ?? gameObject)).SendMessage (method);
	}
}
