// Stand-in for iTween (Pixelplacement): tweens run frame by frame in Update and call back through SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// iTween's own EaseType also has the Sine and Bounce curves, easeInElastic, easeInOutElastic
	/// and punch; this stub lists only these, so passing one of the others by name makes Enum.Parse
	/// throw.
	/// </summary>
	public enum EaseType
	{
		linear, spring,
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInCirc, easeOutCirc, easeInOutCirc,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInBack, easeOutBack, easeInOutBack,
		easeOutElastic,
	}

	enum LoopType { none, loop, pingPong }

	string m_Type;
	Hashtable m_Args;
	float m_Time;
	float m_Delay;
	float m_Elapsed;
	bool m_Local;
	bool m_Started;
	bool m_Running;
	bool m_Reverse;
	EaseType m_Ease;
	LoopType m_Loop;
	Vector3 m_From;
	Vector3 m_To;
	Vector3 m_Last;
	object m_Value;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		// An odd last argument is dropped without a word here, where iTween's Hash logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash.Add(args[i], args[i + 1]);
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "moveadd"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotateadd"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "punchscale"); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }

	/// <summary>
	/// Ends every tween on the object at once, without callbacks.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	/// <summary>
	/// Keys are matched without regard to case, as iTween does.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, string type)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_Type = type;
		tween.m_Args = new Hashtable();
		foreach (DictionaryEntry entry in args)
			tween.m_Args[entry.Key.ToString().ToLower()] = entry.Value;
		// iTween also accepts speed in place of time; this stub reads only time, so a tween given
		// a speed runs for the default one second.
		tween.m_Time = tween.GetFloat("time", 1f);
		tween.m_Delay = tween.GetFloat("delay", 0f);
		tween.m_Local = tween.m_Args["islocal"] is bool && (bool)tween.m_Args["islocal"];
		object ease = tween.m_Args["easetype"];
		tween.m_Ease = ease == null ? EaseType.easeOutExpo : ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true) : (EaseType)ease;
		object loop = tween.m_Args["looptype"];
		tween.m_Loop = loop == null ? LoopType.none : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString(), true);
	}

	float GetFloat(string key, float value)
	{
		return m_Args.Contains(key) ? Convert.ToSingle(m_Args[key]) : value;
	}

	Vector3 GetVector(string key, Vector3 value)
	{
		if (m_Args.Contains(key)) value = (Vector3)m_Args[key];
		value.x = GetFloat("x", value.x);
		value.y = GetFloat("y", value.y);
		value.z = GetFloat("z", value.z);
		return value;
	}

	/// <summary>
	/// Start values are read when the delay has passed. A running tween of the same kind on the
	/// object gives way to this one.
	/// </summary>
	void Begin()
	{
		m_Started = true;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.m_Running && other.m_Type == m_Type && m_Type != "value")
			{
				other.enabled = false;
				Destroy(other);
			}
		}
		if (m_Type == "value") return;
		m_From = m_Last = Read();
		switch (m_Type)
		{
			case "scaleto":
				m_To = GetVector("scale", m_From);
				break;
			case "punchscale":
				m_To = GetVector("amount", Vector3.zero);
				break;
			case "rotateto":
				m_To = GetVector("rotation", m_From);
				m_To = m_From + new Vector3(ShortAngle(m_To.x - m_From.x), ShortAngle(m_To.y - m_From.y), ShortAngle(m_To.z - m_From.z));
				break;
			case "rotateadd":
			case "moveadd":
				m_To = m_From + GetVector("amount", Vector3.zero);
				break;
			default:
				m_To = GetVector("position", m_From);
				break;
		}
	}

	static float ShortAngle(float delta)
	{
		delta %= 360f;
		if (delta > 180f) return delta - 360f;
		if (delta < -180f) return delta + 360f;
		return delta;
	}

	void Update()
	{
		// Always uses scaled time: iTween's ignoretimescale argument is not read here.
		m_Elapsed += Time.deltaTime;
		if (!m_Running)
		{
			if (m_Elapsed < m_Delay) return;
			if (!m_Started) Begin();
			m_Running = true;
			m_Elapsed = 0f;
		}
		float percentage = m_Time > 0f ? m_Elapsed / m_Time : 1f;
		if (percentage < 1f)
		{
			Apply(m_Reverse ? 1f - percentage : percentage);
			CallBack("onupdate", m_Type == "value" ? m_Value : m_Args["onupdateparams"]);
			return;
		}
		m_Running = false;
		m_Elapsed = 0f;
		Apply(m_Reverse ? 0f : 1f);
		if (m_Type == "value") CallBack("onupdate", m_Value);
		if (m_Loop == LoopType.none) Destroy(this);
		else if (m_Loop == LoopType.loop) Apply(0f);
		else m_Reverse = !m_Reverse;
		CallBack("oncomplete", m_Args["oncompleteparams"]);
	}

	void Apply(float percentage)
	{
		if (m_Type == "value")
		{
			m_Value = Lerp(m_Args["from"], m_Args["to"], percentage >= 1f ? 1f : Ease(percentage));
			return;
		}
		Vector3 v = m_Type == "punchscale" ? m_From + m_To * Punch(percentage) : m_From + (m_To - m_From) * Ease(percentage);
		if (m_Type.EndsWith("add"))
		{
			// Adds only this step's change, so other tweens of the object still move it too.
			Vector3 step = v - m_Last;
			m_Last = v;
			v = Read() + step;
		}
		Transform t = transform;
		switch (m_Type)
		{
			case "scaleto":
			case "punchscale":
				t.localScale = v;
				break;
			case "rotateto":
			case "rotateadd":
				if (m_Local) t.localEulerAngles = v;
				else t.eulerAngles = v;
				break;
			default:
				if (m_Local) t.localPosition = v;
				else t.position = v;
				break;
		}
	}

	Vector3 Read()
	{
		Transform t = transform;
		switch (m_Type)
		{
			case "scaleto":
			case "punchscale":
				return t.localScale;
			case "rotateto":
			case "rotateadd":
				return m_Local ? t.localEulerAngles : t.eulerAngles;
		}
		return m_Local ? t.localPosition : t.position;
	}

	static object Lerp(object from, object to, float e)
	{
		if (from is Vector3)
			return (Vector3)from + ((Vector3)to - (Vector3)from) * e;
		if (from is Color)
			return (Color)from + ((Color)to - (Color)from) * e;
		if (from is Rect)
		{
			Rect a = (Rect)from, b = (Rect)to;
			return new Rect(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.width + (b.width - a.width) * e, a.height + (b.height - a.height) * e);
		}
		// iTween's ValueTo also blends Vector2; here any type not tested above goes through
		// Convert.ToSingle, which throws for a value that is not a number.
		float f = Convert.ToSingle(from);
		return f + (Convert.ToSingle(to) - f) * e;
	}

	/// <summary>
	/// The standard easing curves: each "out" curve mirrors its "in" curve, and "in-out" joins the two halves.
	/// </summary>
	float Ease(float t)
	{
		switch (m_Ease)
		{
			case EaseType.linear:
				return t;
			case EaseType.spring:
				return (MathF.Sin(t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case EaseType.easeOutElastic:
				return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
		}
		string name = m_Ease.ToString();
		if (name.StartsWith("easeInOut"))
			return t < 0.5f ? EaseIn(name.Substring(9), 2f * t) / 2f : 1f - EaseIn(name.Substring(9), 2f - 2f * t) / 2f;
		if (name.StartsWith("easeOut"))
			return 1f - EaseIn(name.Substring(7), 1f - t);
		return EaseIn(name.Substring(6), t);
	}

	static float EaseIn(string curve, float t)
	{
		switch (curve)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Circ": return 1f - MathF.Sqrt(1f - t * t);
			case "Expo": return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
			case "Back": return t * t * (2.70158f * t - 1.70158f);
		}
		return t;
	}

	static float Punch(float t)
	{
		return t <= 0f || t >= 1f ? 0f : MathF.Pow(2f, -10f * t) * MathF.Sin(t * 2f * MathF.PI / 0.3f);
	}

	/// <summary>
	/// Messages go to the "...target" object if one was given, else to the tweened object.
	/// </summary>
	void CallBack(string name, object param)
	{
		if (!m_Args.Contains(name)) return;
		GameObject target = m_Args[name + "target"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage((string)m_Args[name], param, SendMessageOptions.DontRequireReceiver);
	}
}
