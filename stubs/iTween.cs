// Stand-in for the iTween tweening library, not the real one: only the members that this project's code
// calls. Each tween runs as a coroutine on an iTween component that it adds to its target, so that it ends
// with the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// The alpha of the SpriteRenderers of the object and its children.
	public static void FadeTo(GameObject target, Hashtable args)
	{
		SpriteRenderer[] renderers = target.GetComponentsInChildren<SpriteRenderer>();
		float[] from = Array.ConvertAll(renderers, r => r.color.a);
		float to = Convert.ToSingle(args["alpha"]);
		Run(target, args, p => {
			for (int i = 0; i < renderers.Length; i++) renderers[i].color.a = Mathf.Lerp(from[i], to, p);
		});
	}

	// The position on the axes given.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.position, to = from;
		if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
		Run(target, args, p => target.transform.position = Vector3.Lerp(from, to, p));
	}

	// The volume of the object's AudioSource; then "oncomplete" is sent to the object.
	public static void AudioTo(GameObject target, Hashtable args)
	{
		AudioSource source = target.GetComponent<AudioSource>();
		float from = source.volume, to = Convert.ToSingle(args["volume"]);
		Run(target, args, p => source.volume = Mathf.Lerp(from, to, p), (string)args["oncomplete"]);
	}

	static void Run(GameObject target, Hashtable args, Action<float> apply, string oncomplete = null)
	{
		bool sine = args["easetype"] is EaseType.easeInOutSine;
		target.AddComponent<iTween>().StartCoroutine(Tween(target, Convert.ToSingle(args["time"]), sine, apply, oncomplete));
	}

	static IEnumerator Tween(GameObject target, float time, bool sine, Action<float> apply, string oncomplete)
	{
		for (float t = 0f; t < time; ) {
			yield return null;
			t += Time.deltaTime;
			float p = Math.Min(t / time, 1f);
			apply(sine ? (1f - MathF.Cos(MathF.PI * p)) / 2f : p);
		}
		if (oncomplete != null) target.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}
}
