// Stand-in for iTween, the tweening plugin: a working replacement written from the scripts' calls.
// Every ease type eases linearly. Each tween is a component on the tweened object: it waits for its
// delay, replaces a running tween of the same kind there, moves from the current value to the target
// over its time (scaled time, unless ignoretimescale), ends exactly on the target, then sends
// oncomplete to oncompletetarget (by default the tweened object).
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBack, easeInOutSine, easeInOutElastic }

	string kind;
	Hashtable args;
	float delay, time, elapsed, fromAlpha, toAlpha;
	bool running;
	Vector3 from, to;
	Quaternion fromRotation, toRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "moveadd", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, "look", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToArray()) tween.Halt();
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number("delay", args, 0);
		tween.time = Number("time", args, 1);
	}

	static float Number(string key, Hashtable args, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}
	Vector3 Axes(Vector3 v)
	{
		return new Vector3(Number("x", args, v.x), Number("y", args, v.y), Number("z", args, v.z));
	}
	Vector3 Point(string key, System.Func<Transform, Vector3> ofTransform, Vector3 fallback)
	{
		object value = args[key];
		return value is Transform ? ofTransform((Transform)value) : value is Vector3 ? (Vector3)value : fallback;
	}
	bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	void Halt()
	{
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		float dt = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			delay -= dt;
			if (delay > 0) return;
			Begin();
		}
		elapsed += dt;
		float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		Apply(t);
		if (t < 1) return;
		Halt();
		if (args.ContainsKey("oncomplete"))
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			// oncompleteparams is ignored here, unlike iTween, which passes it with the oncomplete
			// message.
			receiver.SendMessage((string)args["oncomplete"]);
		}
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in gameObject.components.OfType<iTween>().ToArray())
			if (other != this && other.running && other.kind == kind) other.Halt();
		switch (kind)
		{
			case "move":
				from = Local ? transform.localPosition : transform.position;
				to = Axes(Point("position", t => t.position, from));
				break;
			case "moveadd":
				from = Local ? transform.localPosition : transform.position;
				// MoveAdd reads only x, y and z in this stub, whereas iTween also takes the whole
				// offset as an amount Vector3.
				to = from + Axes(Vector3.zero);
				break;
			case "scale":
				from = transform.localScale;
				to = Axes(Point("scale", t => t.localScale, from));
				break;
			case "rotate":
				from = transform.eulerAngles;
				// Only x, y and z are read here, whereas iTween's RotateTo also takes a rotation
				// given as a Vector3 or Transform.
				to = Axes(from);
				break;
			case "look":
				fromRotation = transform.rotation;
				toRotation = Quaternion.LookRotation(Point("looktarget", t => t.position, transform.position) - transform.position);
				break;
			case "fade":
				fromAlpha = Alpha();
				toAlpha = Number("alpha", args, Number("a", args, fromAlpha));
				break;
			default:
				from = kind == "shake" ? transform.position : transform.eulerAngles;
				// The shakes likewise read only x, y and z here, not iTween's amount Vector3.
				to = Axes(Vector3.zero);
				break;
		}
		if (args.ContainsKey("speed")) time = Vector3.Distance(from, to) / Number("speed", args, 1);
	}

	void Apply(float t)
	{
		switch (kind)
		{
			case "move":
			case "moveadd":
				if (Local) transform.localPosition = Vector3.Lerp(from, to, t);
				else transform.position = Vector3.Lerp(from, to, t);
				break;
			case "scale":
				transform.localScale = Vector3.Lerp(from, to, t);
				break;
			case "rotate":
				transform.eulerAngles = from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z)) * t;
				break;
			case "look":
				transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
				break;
			case "fade":
				SetAlpha(Mathf.Lerp(fromAlpha, toAlpha, t));
				break;
			default:
				// Shakes: a random offset within the amounts, dying away, then back where it was.
				Vector3 offset = t < 1 ? Vector3.Scale(to, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1 - t) : Vector3.zero;
				if (kind == "shake") transform.position = from + offset;
				else transform.eulerAngles = from + offset;
				break;
		}
	}

	float Alpha()
	{
		if (guiTexture) return guiTexture.color.a;
		if (guiText) return guiText.color.a;
		return GetComponent<Renderer>().material.color.a;
	}
	void SetAlpha(float a)
	{
		if (guiTexture) { Color c = guiTexture.color; c.a = a; guiTexture.color = c; }
		else if (guiText) { Color c = guiText.color; c.a = a; guiText.color = c; }
		else { Material m = GetComponent<Renderer>().material; Color c = m.color; c.a = a; m.color = c; }
	}
}
