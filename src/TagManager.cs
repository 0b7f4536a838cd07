using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Name tags: one label per nearby star in starTags, one per body of the current system in
/// bodyTags. Each call replaces the tags it made before. Pressing a star tag navigates to its
/// star's system, a body tag to its body.
/// </summary>
public class TagManager : MonoBehaviour {
	public static TagManager me;
	public static bool isReady = false;

	public GameObject starTags;
	public GameObject bodyTags;

	void Awake() {
		me = this;
		isReady = true;
	}

	public static void AddTags(List<StarData> stars) {
		ClearTags(me.starTags);
		foreach (StarData star in stars) {
			AddTag(me.starTags, star.name);
		}
	}

	public static void ShowBodyTags(bool show) {
		ClearTags(me.bodyTags);
		if (show) {
			foreach (Body body in SystemManager.bodies) {
				AddTag(me.bodyTags, body.name);
			}
		}
		me.bodyTags.SetActive(show);
	}

	private static void AddTag(GameObject container, string text) {
		GameObject tag = new GameObject(text);
		tag.transform.parent = container.transform;
		UILabel label = tag.AddComponent<UILabel>();
		label.text = text;
		label.bitmapFont = UIManager.selectedFont;
		UIButtonMessage button = tag.AddComponent<UIButtonMessage>();
		button.target = me.gameObject;
		button.functionName = "OnButtonClick";
	}

	void OnButtonClick(GameObject tag) {
		if (tag.transform.parent == starTags.transform) {
			StarData star = new StarData();
			star.name = tag.name;
			star = GalaxyManager.FindStar(star);
			if (star != null) GalaxyManager.NavigateTo(star.system);
			return;
		}
		Body body = SystemManager.bodies.Find(b => b.name == tag.name);
		if (body == null) return;
		if (body.planet != null) GalaxyManager.NavigateTo(body.planet);
		else GalaxyManager.NavigateTo(body.star);
	}

	// Destroy waits for the end of the frame, so the old tags are switched off at once.
	private static void ClearTags(GameObject container) {
		foreach (Transform tag in container.transform) {
			tag.gameObject.SetActive(false);
			Destroy(tag.gameObject);
		}
	}
}
