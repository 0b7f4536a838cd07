// The system view's part of the scene: the orbit camera with the 3D camera, the starfield and its
// two targets, the SystemManager with its prefabs (a star with its corona, a rocky planet, a gas
// giant), the habitable-zone material, the tags and the spaceship.
using UnityEngine;

public static partial class Scene
{
	static void BuildSystemView()
	{
		// The 3D camera comes first of all cameras, so that it is Camera.main. It is not a child of
		// the pivot: OrbitCam places it, and GalaxyManager re-parents the pivot beside it. camAxis is
		// tilted to look down on the orbital plane.
		cam3D = Add<Camera>("Camera3D", root);
		OrbitCam orbitCam = Add<OrbitCam>("OrbitCam", root);
		GameObject camAxis = New("CamAxis", orbitCam.gameObject);
		camAxis.transform.localRotation = Quaternion.Euler(30f, 0f, 0f);

		// Large enough to hold every catalogue star's pos3D (parsecs / 100).
		starfield = Add<SGT_Starfield>("Starfield", root);
		starfield.StarRadius = 100f;
		target1 = New("StarfieldTarget1", root);
		target2 = New("StarfieldTarget2", root);

		orbitCam.cam = cam3D;
		orbitCam.camAxis = camAxis;
		orbitCam.camDstObject = target1;

		SystemManager system = Add<SystemManager>("SystemManager", root);
		system.objSystem = New("System", system.gameObject);
		system.objSystem.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		system.objPlanets = New("Planets", system.objSystem);
		system.objSystem.SetActive(false);
		system.pfbStar = NewStarPrefab();
		system.pfbRockyPlanet = NewRockyPlanetPrefab();
		system.pfbGasGiant = NewGasGiantPrefab();

		habZoneMat = new Material("Shader \"HabZone\" { SubShader { Pass { } } }");
		habZoneMat.name = "HabZone";

		TagManager tags = Add<TagManager>("TagManager", root);
		tags.starTags = New("StarTags", tags.gameObject);
		tags.bodyTags = New("BodyTags", tags.gameObject);

		Spaceship ship = Add<Spaceship>("Spaceship", root);
		ship.cam = cam3D;
	}

	static GameObject NewStarPrefab()
	{
		GameObject star = New("Star", prefabs);
		Material material = new Material("Shader \"Star\" { SubShader { Pass { } } }");
		material.name = "Star";
		material.mainTexture = Resources.Load("Textures/Planets/StarG") as Texture;
		star.AddComponent<MeshRenderer>().sharedMaterial = material;
		star.AddComponent<SGT_Corona>();
		star.AddComponent<Body>();
		CustomCorona corona = star.AddComponent<CustomCorona>();
		corona.corona = New("Corona", star);
		GameObject plane = New("CoronaPlane", prefabs);
		plane.AddComponent<MeshFilter>();
		plane.AddComponent<MeshRenderer>();
		corona.pfbCoronaPlane = plane.transform;
		return star;
	}

	static GameObject NewRockyPlanetPrefab()
	{
		GameObject planet = New("RockyPlanet", prefabs);
		SGT_Planet sgtPlanet = planet.AddComponent<SGT_Planet>();
		sgtPlanet.SurfaceTextureDay.SetTexture(Resources.Load("Textures/Planets/Rocky") as Texture, 0);
		planet.AddComponent<Body>();
		return planet;
	}

	static GameObject NewGasGiantPrefab()
	{
		GameObject planet = New("GasGiant", prefabs);
		SGT_GasGiant sgtGasGiant = planet.AddComponent<SGT_GasGiant>();
		sgtGasGiant.AtmosphereTextureDay = Resources.Load("Textures/Planets/GasGiant") as Texture;
		planet.AddComponent<SGT_Ring>();
		planet.AddComponent<Body>();
		return planet;
	}
}
