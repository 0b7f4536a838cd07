// Stand-in for the iTween animation plug-in: ValueTo tweens a number on the engine's simulated clock,
// sending it to the target's "onUpdate" method each frame and calling "onComplete" at the end.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutCubic }

	static List<iTween> tweens = new List<iTween>();
	string tweenName, onUpdate, onComplete;
	float from, to, time, elapsed;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Keys as the app gives them: name, from, to, time, onUpdate, onComplete; the ease is always easeOutCubic.</summary>
	public static void ValueTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.tweenName = (string)args["name"];
		tween.from = (float)args["from"];
		tween.to = (float)args["to"];
		tween.time = (float)args["time"];
		tween.onUpdate = (string)args["onUpdate"];
		tween.onComplete = (string)args["onComplete"];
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
		t = (t - 1f) * (t - 1f) * (t - 1f) + 1f;
		gameObject.SendMessage(onUpdate, from + (to - from) * t);
		if (!done) return;
		Stop();
		gameObject.SendMessage(onComplete);
	}
}
