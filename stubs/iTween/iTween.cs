// Stand-in for the iTween tweening library (outside code, absent here): a component added to the tweened
// object moves, scales, punches or fades it over time and removes itself when done; "onstart", "onupdate"
// and "oncomplete" are sent by SendMessage to their targets.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string m_Type;
	Hashtable m_Args;
	float m_Time, m_Delay, m_Elapsed, m_LastReal;
	bool m_Started, m_Real, m_Local, m_Linear;
	Vector3 m_From, m_To;
	Renderer[] m_Renderers;
	TextMesh[] m_Texts;
	GUITexture[] m_GuiTextures;
	float[] m_FromAlpha;
	static GameObject s_CameraFade;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "scale", Hash("scale", scale, "time", time)); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, "punchscale", Hash("amount", amount, "time", time)); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	// A full-screen black GUITexture that CameraFadeTo fades in or out.
	public static GameObject CameraFadeAdd()
	{
		if (s_CameraFade == null)
		{
			s_CameraFade = new GameObject("iTween Camera Fade");
			s_CameraFade.transform.position = new Vector3(0.5f, 0.5f, 1000f);
			s_CameraFade.AddComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0f);
		}
		return s_CameraFade;
	}

	public static void CameraFadeTo(float amount, float time)
	{
		if (s_CameraFade != null)
			FadeTo(s_CameraFade, amount, time);
	}

	/// <summary>
	/// Only delay, ignoretimescale, islocal, easetype, time, speed, position, x, y, z, scale,
	/// amount, alpha and the three callbacks with their targets and params are read; other keys
	/// such as "looptype" are ignored, whereas iTween loops or ping-pongs on that one.
	/// </summary>
	static void Launch(GameObject target, string type, Hashtable args)
	{
		if (target == null)
			return;
		iTween tween = target.AddComponent<iTween>();
		tween.m_Type = type;
		tween.m_Args = args;
		tween.m_Delay = Number(args, "delay", 0f);
		tween.m_Real = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.m_Local = args.Contains("islocal") && (bool)args["islocal"];
		tween.m_Linear = args.Contains("easetype") && args["easetype"].ToString() == "linear";
		tween.m_LastReal = Time.realtimeSinceStartup;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (m_Real)
		{
			dt = Time.realtimeSinceStartup - m_LastReal;
			m_LastReal = Time.realtimeSinceStartup;
		}
		if (!m_Started)
		{
			m_Delay -= dt;
			if (m_Delay > 0f)
				return;
			Begin();
		}
		m_Elapsed += dt;
		float t = m_Time > 0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1f;
		Apply(t);
		Notify("onupdate");
		if (t >= 1f)
		{
			Notify("oncomplete");
			Destroy(this);
		}
	}

	// Reads the start values when the tween starts (after its delay); a newer tween of the same kind replaces an older one.
	void Begin()
	{
		m_Started = true;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.m_Started && other.m_Type == m_Type)
				Destroy(other);
		}
		Transform tr = transform;
		switch (m_Type)
		{
		case "move":
			m_From = m_Local ? tr.localPosition : tr.position;
			m_To = m_Args.Contains("position") ? (Vector3)m_Args["position"] : m_From;
			m_To = new Vector3(Number(m_Args, "x", m_To.x), Number(m_Args, "y", m_To.y), Number(m_Args, "z", m_To.z));
			break;
		case "scale":
			m_From = tr.localScale;
			m_To = (Vector3)m_Args["scale"];
			break;
		case "punchscale":
			m_From = tr.localScale;
			m_To = (Vector3)m_Args["amount"];
			break;
		case "fade":
			m_Renderers = GetComponentsInChildren<Renderer>();
			m_Texts = GetComponentsInChildren<TextMesh>();
			m_GuiTextures = GetComponentsInChildren<GUITexture>();
			m_FromAlpha = new float[m_Renderers.Length + m_Texts.Length + m_GuiTextures.Length];
			int n = 0;
			foreach (Renderer r in m_Renderers)
				m_FromAlpha[n++] = r.material.color.a;
			foreach (TextMesh text in m_Texts)
				m_FromAlpha[n++] = text.color.a;
			foreach (GUITexture g in m_GuiTextures)
				m_FromAlpha[n++] = g.color.a;
			break;
		}
		m_Time = Number(m_Args, "time", 1f);
		if (m_Args.Contains("speed") && !m_Args.Contains("time"))
			m_Time = Vector3.Distance(m_From, m_To) / Number(m_Args, "speed", 1f);
		Notify("onstart");
	}

	void Apply(float t)
	{
		// Every easetype other than "linear" gets this smoothstep curve (3t² − 2t³), unlike
		// iTween, whose default ease is easeOutExpo and which follows each named ease type.
		float e = m_Linear ? t : t * t * (3f - 2f * t);
		switch (m_Type)
		{
		case "move":
			Vector3 p = Vector3.Lerp(m_From, m_To, e);
			if (m_Local)
				transform.localPosition = p;
			else
				transform.position = p;
			break;
		case "scale":
			transform.localScale = Vector3.Lerp(m_From, m_To, e);
			break;
		case "punchscale":
			// Swings around the starting scale, dying away to it by the end.
			transform.localScale = m_From + m_To * (Mathf.Sin(t * Mathf.PI * 6f) * (1f - t));
			break;
		case "fade":
			float to = Number(m_Args, "alpha", 0f);
			int n = 0;
			foreach (Renderer r in m_Renderers)
			{
				if (r == null) { n++; continue; }
				Color c = r.material.color;
				c.a = Mathf.Lerp(m_FromAlpha[n++], to, e);
				r.material.color = c;
			}
			foreach (TextMesh text in m_Texts)
			{
				if (text == null) { n++; continue; }
				Color c = text.color;
				c.a = Mathf.Lerp(m_FromAlpha[n++], to, e);
				text.color = c;
			}
			foreach (GUITexture g in m_GuiTextures)
			{
				if (g == null) { n++; continue; }
				Color c = g.color;
				c.a = Mathf.Lerp(m_FromAlpha[n++], to, e);
				g.color = c;
			}
			break;
		}
	}

	// Sends the named callback to its "...target" (default: the tweened object) with its "...params".
	void Notify(string callback)
	{
		if (!m_Args.Contains(callback))
			return;
		GameObject target = m_Args.Contains(callback + "target") ? m_Args[callback + "target"] as GameObject : gameObject;
		if (target == null)
			return;
		if (m_Args.Contains(callback + "params"))
			target.SendMessage((string)m_Args[callback], m_Args[callback + "params"], SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage((string)m_Args[callback], SendMessageOptions.DontRequireReceiver);
	}
}
