// The host's part of the start: assembles in code the scene that Unity would load from its scene file.
// Each part of the scene is built in its own file (SceneServices, SceneSystemView, SceneUI); this one
// holds the shared objects, the GalaxyManager and the order of assembly.
using UnityEngine;

public static partial class Scene
{
	public static GameObject root;
	public static GameObject prefabs;
	public static Camera cam3D;
	public static Camera cam2D;
	public static SGT_Starfield starfield;
	public static GameObject target1;
	public static GameObject target2;
	public static Material habZoneMat;
	public static GameObject uiRoot;
	public static GalaxyManager galaxy;

	/// <summary>
	/// Assembles the whole scene under an inactive root and returns the root: switching it on runs
	/// Awake and OnEnable, as loading the scene does in Unity.
	/// </summary>
	public static GameObject Build()
	{
		root = new GameObject("Scene");
		root.SetActive(false);
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		BuildServices();
		BuildSystemView();
		BuildGalaxy();
		BuildUI();
		galaxy.root = uiRoot.GetComponent<UIRoot>();
		return root;
	}

	public static GameObject New(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	public static T Add<T>(string name, GameObject parent) where T : Component
	{
		return New(name, parent).AddComponent<T>();
	}

	static void BuildGalaxy()
	{
		galaxy = Add<GalaxyManager>("GalaxyManager", root);
		galaxy.cam3D = cam3D;
		galaxy.objStarfield = starfield;
		galaxy.objStarfieldTarget1 = target1;
		galaxy.objStarfieldTarget2 = target2;
		galaxy.habZoneMat = habZoneMat;
		galaxy.defaultData = Resources.Load("Data/exoplanets") as TextAsset;
		galaxy.starStatsData = Resources.Load("Data/starstats") as TextAsset;
		galaxy.newPlanetsData = Resources.Load("Data/newplanets") as TextAsset;
	}
}
