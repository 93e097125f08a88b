// Stand-in for iTween (package not available here): MoveTo, RotateTo and ScaleTo run over frames in an iTween component added to the target and send oncomplete when done; paths are Catmull-Rom curves through their nodes.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic
	}

	enum Kind { Move, Rotate, Scale }

	// ---- arguments ----

	/// <summary>Name/value pairs; names are matched without regard to case, and an empty name is skipped.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string key = args[i] as string;
			if (string.IsNullOrEmpty(key)) continue;
			table[key.ToLowerInvariant()] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

	/// <summary>Ends every tween on the target where it stands, without oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Halt();
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		// A new tween replaces one of the same kind still running on the target.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) old.Halt();

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	// ---- the running tween ----

	Kind kind;
	Hashtable args;
	bool halted, begun, started, done;
	float delayLeft, duration, elapsed;
	bool isLocal;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to;
	Vector3[] path;

	void Halt()
	{
		halted = true;
		Destroy(this);
	}

	float Number(string key, float fallback)
	{
		return args[key] != null ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		if (halted || done || args == null) return;

		if (!begun)
		{
			begun = true;
			isLocal = args["islocal"] != null && Convert.ToBoolean(args["islocal"]);
			object e = args["easetype"];
			if (e is EaseType) ease = (EaseType)e;
			else if (e is string) ease = (EaseType)Enum.Parse(typeof(EaseType), (string)e, true);
			delayLeft = Number("delay", 0f);
		}

		if (delayLeft > 0f)
		{
			delayLeft -= Time.deltaTime;
			if (delayLeft > 0f) return;
		}

		if (!started)
		{
			started = true;
			Capture();
		}

		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(t >= 1f ? 1f : Ease(ease, t));

		if (t >= 1f) Complete();
	}

	// Start values are taken when the tween actually starts, after its delay.
	void Capture()
	{
		switch (kind)
		{
			case Kind.Move:
				from = isLocal ? transform.localPosition : transform.position;
				if (args["path"] is Vector3[])
				{
					Vector3[] nodes = (Vector3[])args["path"];
					// The object runs from where it is onto the path.
					if (nodes.Length > 0 && nodes[0] == from) path = nodes;
					else
					{
						path = new Vector3[nodes.Length + 1];
						path[0] = from;
						nodes.CopyTo(path, 1);
					}
					to = path[path.Length - 1];
				}
				else to = Target("position", from);
				break;
			case Kind.Rotate:
				from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				to = Target("rotation", from);
				// Each angle turns the short way.
				to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
				break;
			case Kind.Scale:
				from = transform.localScale;
				to = Target("scale", from);
				break;
		}

		// With a speed and no time, the time is the distance (or angle) over the speed.
		if (args["speed"] != null && args["time"] == null)
		{
			float distance = path != null ? PathLength(path) : Vector3.Distance(from, to);
			float speed = Number("speed", 0f);
			duration = speed > 0f ? distance / speed : 0f;
		}
		else duration = Number("time", 1f);
	}

	Vector3 Target(string key, Vector3 current)
	{
		return args[key] is Vector3 ? (Vector3)args[key] : current;
	}

	void Apply(float p)
	{
		switch (kind)
		{
			case Kind.Move:
				Vector3 pos = path != null ? PointOnPath(path, p) : from + (to - from) * p;
				if (isLocal) transform.localPosition = pos; else transform.position = pos;
				break;
			case Kind.Rotate:
				Vector3 rot = from + (to - from) * p;
				if (isLocal) transform.localEulerAngles = rot; else transform.eulerAngles = rot;
				break;
			case Kind.Scale:
				transform.localScale = from + (to - from) * p;
				break;
		}
	}

	void Complete()
	{
		done = true;

		string message = args["oncomplete"] as string;
		if (!string.IsNullOrEmpty(message))
			gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);

		Destroy(this);
	}

	// ---- easing: progress 0..1 to eased progress (overshoot allowed) ----

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return In(t, 2);
			case EaseType.easeOutQuad: return Out(t, 2);
			case EaseType.easeInOutQuad: return InOut(t, 2);
			case EaseType.easeInCubic: return In(t, 3);
			case EaseType.easeOutCubic: return Out(t, 3);
			case EaseType.easeInOutCubic: return InOut(t, 3);
			case EaseType.easeInQuart: return In(t, 4);
			case EaseType.easeOutQuart: return Out(t, 4);
			case EaseType.easeInOutQuart: return InOut(t, 4);
			case EaseType.easeInQuint: return In(t, 5);
			case EaseType.easeOutQuint: return Out(t, 5);
			case EaseType.easeInOutQuint: return InOut(t, 5);
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
			case EaseType.spring:
				// A damped swing that overshoots and settles on the target.
				return 1f - Mathf.Cos(t * 4.5f * Mathf.PI) * Mathf.Exp(-6f * t);
			case EaseType.easeInBounce: return 1f - Bounce(1f - t);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
			case EaseType.easeInBack: return BackIn(t);
			case EaseType.easeOutBack: return 1f - BackIn(1f - t);
			case EaseType.easeInOutBack: return t < 0.5f ? BackIn(2f * t) / 2f : 1f - BackIn(2f - 2f * t) / 2f;
			case EaseType.easeInElastic: return 1f - ElasticOut(1f - t);
			case EaseType.easeOutElastic: return ElasticOut(t);
			case EaseType.easeInOutElastic: return t < 0.5f ? (1f - ElasticOut(1f - 2f * t)) / 2f : (1f + ElasticOut(2f * t - 1f)) / 2f;
		}
		return t;
	}

	static float In(float t, int n) { return Mathf.Pow(t, n); }
	static float Out(float t, int n) { return 1f - Mathf.Pow(1f - t, n); }
	static float InOut(float t, int n) { return t < 0.5f ? Mathf.Pow(2f * t, n) / 2f : 1f - Mathf.Pow(2f - 2f * t, n) / 2f; }

	static float BackIn(float t)
	{
		const float s = 1.70158f;
		return t * t * ((s + 1f) * t - s);
	}

	static float ElasticOut(float t)
	{
		if (t <= 0f || t >= 1f) return t;
		return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
	}

	static float Bounce(float t)
	{
		// Four falling arcs, each lower than the one before.
		const float k = 7.5625f;
		if (t < 1f / 2.75f) return k * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}

	// ---- paths ----

	/// <summary>
	/// The point at percent (0 start, 1 end) of the Catmull-Rom curve through the nodes. Each
	/// stretch between two nodes takes an equal share of the percentage; beyond 0..1 the end
	/// stretches are extended.
	/// </summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1) return path[0];

		int sections = path.Length - 1;
		int i = Mathf.Clamp(Mathf.FloorToInt(percent * sections), 0, sections - 1);
		float u = percent * sections - i;

		// Ends are mirrored so the curve starts and ends at the first and last node.
		Vector3 a = i == 0 ? 2f * path[0] - path[1] : path[i - 1];
		Vector3 b = path[i];
		Vector3 c = path[i + 1];
		Vector3 d = i + 2 < path.Length ? path[i + 2] : 2f * path[sections] - path[sections - 1];

		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}

	/// <summary>The curve's length, measured in short straight steps.</summary>
	public static float PathLength(Vector3[] path)
	{
		int steps = Mathf.Max(1, (path.Length - 1) * 20);
		float length = 0f;
		Vector3 prev = PointOnPath(path, 0f);
		for (int s = 1; s <= steps; s++)
		{
			Vector3 next = PointOnPath(path, (float)s / steps);
			length += Vector3.Distance(prev, next);
			prev = next;
		}
		return length;
	}

	public static void PutOnPath(Transform target, Vector3[] path, float percent)
	{
		target.position = PointOnPath(path, percent);
	}

	// Editor drawing only; nothing is drawn here.
	public static void DrawPath(Vector3[] path, Color color)
	{
	}
}
