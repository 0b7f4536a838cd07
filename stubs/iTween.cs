// Stand-in for the iTween animation plug-in: ValueTo tweens a number on the engine's simulated clock,
// sending it to the target's "onUpdate" method each frame and calling "onComplete" at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutCubic }

	static List<iTween> tweens = new List<iTween>();
	string tweenName, onUpdate, onComplete;
	float from, to, time, elapsed;
	EaseType easeType;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Keys as in iTween, in any case: name, from, to, time (1 s by default), easeType, onUpdate, onComplete.</summary>
	public static void ValueTo (GameObject target, Hashtable args) {
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		iTween tween = target.AddComponent<iTween>();
		tween.tweenName = args["name"] as string;
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.onUpdate = args["onupdate"] as string;
		tween.onComplete = args["oncomplete"] as string;
		tweens.RemoveAll(t => t == null);
		tweens.Add(tween);
	}

	/// <summary>Stops the running tweens of that name, without calling them back.</summary>
	public static void StopByName (string name) {
		foreach (iTween tween in tweens.FindAll(t => t != null && t.tweenName == name)) tween.Stop();
	}

	void Stop () {
		enabled = false;
		tweens.Remove(this);
		Destroy(this);
	}

	void Update () {
		elapsed += Time.deltaTime;
		bool done = elapsed >= time - 0.0001f;
		float t = done ? 1f : elapsed / time;
		if (easeType == EaseType.easeOutCubic) t = (t - 1f) * (t - 1f) * (t - 1f) + 1f;
		if (onUpdate != null) gameObject.SendMessage(onUpdate, from + (to - from) * t);
		if (!done) return;
		Stop();
		if (onComplete != null) gameObject.SendMessage(onComplete);
	}
}
