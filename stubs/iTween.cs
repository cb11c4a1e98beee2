// Stand-in for iTween, the tweening library, written from the game's calls: value tweens that
// call back on the target's scripts, smooth paths through points, and a full-view fade.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;
	static GameObject cameraFade;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>After "delay", goes from "from" to "to" over "time" seconds with "easetype", calling
	/// "onupdate" with each value and "oncomplete" at the end on the target's scripts.</summary>
	public static void ValueTo(GameObject target, Hashtable args) => ((iTween)target.AddComponent(typeof(iTween))).args = args;

	float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min((elapsed - Number("delay", 0)) / Number("time", 1), 1);
		if (t < 0) return;
		float eased = (args["easetype"] as string) == "easeincubic" ? t * t * t : t;
		float from = Number("from", 0);
		if (args["onupdate"] is string update) gameObject.SendMessage(update, from + (Number("to", 0) - from) * eased);
		if (t < 1) return;
		Destroy(this);
		if (args["oncomplete"] is string complete) gameObject.SendMessage(complete);
	}

	/// <summary>A full-view object showing the texture, at alpha 0.</summary>
	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		if (cameraFade) return cameraFade;
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.transform.position = new Vector3(0, 0, -9);
		cameraFade.AddComponent<Renderer>().material = new Material("camera fade") { mainTexture = texture, color = new Color(1, 1, 1, 0) };
		return cameraFade;
	}

	/// <summary>Tweens the fade's alpha to the amount over the time.</summary>
	public static void CameraFadeTo(float amount, float time) =>
		ValueTo(cameraFade, Hash("from", cameraFade.renderer.material.color.a, "to", amount, "time", time, "onupdate", "SetCameraFadeAlpha"));

	void SetCameraFadeAlpha(float alpha) => renderer.material.color = new Color(1, 1, 1, alpha);

	/// <summary>The point at fraction 0..1 of a smooth (Catmull-Rom) path through the positions;
	/// each stretch between two points takes an equal share of the fraction.</summary>
	public static Vector3 PointOnPath(Transform[] path, float percent) => PointOnPath(path.Select(t => t.position).ToArray(), percent);

	static Vector3 PointOnPath(Vector3[] p, float percent)
	{
		int sections = p.Length - 1;
		if (sections < 1) return p[0];
		float s = Math.Clamp(percent, 0, 1) * sections;
		int i = Math.Min((int)s, sections - 1);
		float u = s - i;
		Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], d = p[Math.Min(i + 2, sections)];
		return ((-a + 3 * b - 3 * c + d) * (u * u * u) + (2 * a - 5 * b + 4 * c - d) * (u * u) + (c - a) * u + 2 * b) * 0.5f;
	}

	public static void PutOnPath(GameObject target, Transform[] path, float percent) => target.transform.position = PointOnPath(path, percent);

	static Vector3[] Samples(Transform[] path)
	{
		Vector3[] points = path.Select(t => t.position).ToArray();
		int count = Math.Max(points.Length - 1, 1) * 20;
		return Enumerable.Range(0, count + 1).Select(i => PointOnPath(points, (float)i / count)).ToArray();
	}

	public static float PathLength(Transform[] path)
	{
		Vector3[] s = Samples(path);
		return Enumerable.Range(1, s.Length - 1).Sum(i => Vector3.Distance(s[i - 1], s[i]));
	}

	public static void DrawPath(Transform[] path, Color color) => DrawLines(Samples(path), color);

	public static void DrawLine(Transform[] line, Color color) => DrawLines(line.Select(t => t.position).ToArray(), color);

	static void DrawLines(Vector3[] points, Color color)
	{
		Gizmos.color = color;
		for (int i = 1; i < points.Length; i++) Gizmos.DrawLine(points[i - 1], points[i]);
	}
}
