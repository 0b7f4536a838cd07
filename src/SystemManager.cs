using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Builds the current system's bodies from the scene's prefabs: stars under objSystem, planets
/// under objPlanets (a child of objSystem). Distances are in local units of auScale per AU, so
/// at objSystem's overview scale of 0.05 Neptune sits about 2 units from its star.
/// </summary>
public class SystemManager : MonoBehaviour {
	public static SystemManager me;
	public static bool isReady = false;

	public GameObject objSystem;
	public GameObject objPlanets;
	public GameObject pfbStar;
	public GameObject pfbRockyPlanet;
	public GameObject pfbGasGiant;

	private const float auScale = 1.25f;
	// Local size of one Earth radius and of one solar radius.
	private const float earthRadiusScale = 0.01f;
	private const float solarRadiusScale = 0.1f;

	public static List<Body> bodies = new List<Body>();
	public static Dictionary<StarData, Body> starBodies = new Dictionary<StarData, Body>();
	public static Dictionary<PlanetData, Body> planetBodies = new Dictionary<PlanetData, Body>();

	/// <summary>
	/// Added to 1 to widen the orbits inside a system: 0 at the overview, 1 (twice as wide) inside.
	/// </summary>
	public static float inSystemScale = 0f;
	public static double simFrameSecs = 0;

	public static VectorLine orbitRing;
	// Ring points relative to their star, and the scale they are drawn at around objSystem.
	private static List<Vector3> orbitRingOffsets = new List<Vector3>();
	private static float orbitRingScale = 1f;

	void Awake() {
		me = this;
		isReady = true;
	}

	/// <summary>
	/// The system stays hidden, at its overview scale, until the arrival shows it.
	/// </summary>
	public static void Build(SystemData system) {
		Clear();
		me.objSystem.SetActive(false);
		me.objSystem.transform.position = system.pos3D;
		me.objSystem.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		me.objPlanets.transform.localScale = Vector3.one;

		foreach (StarData star in system.stars) {
			Body body = me.CreateBody(me.pfbStar, me.objSystem, star.name, star.texture);
			float radius = (star.radius > 0 ? star.radius : 1f) * solarRadiusScale;
			body.Init(star, 0f, radius, star.habZoneMin * auScale, star.habZoneMax * auScale);
			starBodies.Add(star, body);
		}
		foreach (PlanetData planet in system.planets) {
			bool gasGiant = planet.massCls == PlanetMassClass.Jovian || planet.massCls == PlanetMassClass.Neptunian;
			Body body = me.CreateBody(gasGiant ? me.pfbGasGiant : me.pfbRockyPlanet, me.objPlanets, planet.name, planet.texture);
			float radius = (planet.radius > 0 ? planet.radius : 1f) * earthRadiusScale;
			body.Init(planet, system.stars, SemiMajorAxis(planet) * auScale, radius);
			planetBodies.Add(planet, body);
		}
		CreateDiscreteOrbitRings(0.05f, 1f);
	}

	/// <summary>
	/// An unknown semi-major axis comes from the period by Kepler's third law (AU, years, solar
	/// masses).
	/// </summary>
	private static float SemiMajorAxis(PlanetData planet) {
		if (planet.semiMajorAxis > 0 || planet.period <= 0) return planet.semiMajorAxis;
		float years = planet.period / 365.25f;
		float mass = planet.star != null && planet.star.mass > 0 ? planet.star.mass : 1f;
		return (float)System.Math.Pow(mass * years * years, 1.0 / 3.0);
	}

	/// <summary>
	/// An empty texture name keeps the prefab's texture, as does a name with no resource.
	/// </summary>
	private Body CreateBody(GameObject prefab, GameObject parent, string bodyName, string textureName) {
		GameObject obj = Instantiate(prefab) as GameObject;
		obj.name = bodyName;
		obj.transform.parent = parent.transform;
		obj.transform.localRotation = Quaternion.identity;

		Texture texture = string.IsNullOrEmpty(textureName) ? null : Resources.Load("Textures/Planets/" + textureName) as Texture;
		if (texture != null) {
			SGT_Planet sgtPlanet = obj.GetComponent<SGT_Planet>();
			SGT_GasGiant sgtGasGiant = obj.GetComponent<SGT_GasGiant>();
			if (sgtPlanet != null) sgtPlanet.SurfaceTextureDay.SetTexture(texture, 0);
			else if (sgtGasGiant != null) sgtGasGiant.AtmosphereTextureDay = texture;
			else obj.renderer.material.mainTexture = texture;
		}

		Body body = obj.GetComponent<Body>();
		bodies.Add(body);
		return body;
	}

	public static void Clear() {
		foreach (Body body in bodies) {
			body.OnDespawn();
			Destroy(body.gameObject);
		}
		bodies.Clear();
		starBodies.Clear();
		planetBodies.Clear();
		if (orbitRing != null) VectorLine.Destroy(ref orbitRing);
	}

	/// <summary>
	/// Grows the planets from nothing (0) to full size (1) and fades the stars in with it.
	/// </summary>
	public static void SetArrivalFactor(float f) {
		f = Mathf.Clamp01(f);
		me.objPlanets.transform.localScale = new Vector3(f, f, f);
		foreach (Body body in starBodies.Values) {
			body.SetAlpha(f);
		}
	}

	/// <summary>
	/// The rings are laid anew at objSystem's scale, since the orbits they trace have widened.
	/// </summary>
	public static void SetInSystemFactor(float f) {
		inSystemScale = Mathf.Clamp01(f);
		if (orbitRing != null) CreateDiscreteOrbitRings(me.objSystem.transform.localScale.x, 1f);
	}

	public static void UpdateSim() {
		simFrameSecs = Time.fixedDeltaTime * mnuSpeed.secsPerSec;
		foreach (Body body in bodies) {
			body.UpdateSim();
		}
	}

	/// <summary>
	/// One discrete line from every planet's orbit ring, drawn around objSystem at scale (the
	/// system's own scale) with the given alpha. No planets, no line.
	/// </summary>
	public static void CreateDiscreteOrbitRings(float scale, float alpha) {
		if (orbitRing != null) VectorLine.Destroy(ref orbitRing);
		orbitRingOffsets.Clear();
		foreach (Body body in planetBodies.Values) {
			PlanetData planet = body.planet;
			body.CreateDiscreteOrbitRing(body.semiMajorAxis, planet.ecc, planet.period, planet.inc, planet.omega);
			foreach (Vector3 point in body.orbitLinePoints) {
				orbitRingOffsets.Add(point - planet.star.pos3D);
			}
		}
		if (orbitRingOffsets.Count == 0) return;

		orbitRingScale = scale;
		orbitRing = new VectorLine("OrbitRings", new List<Vector3>(orbitRingOffsets), 1f, LineType.Discrete);
		orbitRing.color = new Color(1f, 1f, 1f, alpha);
		UpdateOrbitRings(1f);
	}

	/// <summary>
	/// Redraws the rings at the arrival factor scale (0 to 1), as the planets grow with it.
	/// </summary>
	public static void UpdateOrbitRings(float scale) {
		if (orbitRing == null) return;
		float s = orbitRingScale * Mathf.Clamp01(scale);
		Vector3 centre = me.objSystem.transform.position;
		for (int i = 0; i < orbitRingOffsets.Count; i++) {
			orbitRing.points3[i] = centre + orbitRingOffsets[i] * s;
		}
		orbitRing.Draw3D();
	}
}
