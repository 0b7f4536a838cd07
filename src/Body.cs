/*
 * Drives one star or planet in the system view. Awake caches the optional SGT_Planet,
 * SGT_GasGiant, SGT_Ring and SGT_Corona components and makes sure a collider exists. One of the
 * two Init overloads then sets the object up, and which one ran can be told from which of star and
 * planet is non-null. A planet gets a scale, its first star's light colour, a random start angle
 * and an orbit position, and UpdateSim moves it along that orbit each step. A star sits at the
 * origin with a ring mesh for its habitable zone, and both kinds swap their textures between SD
 * and HD resources through UpdateTextures.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class Body : MonoBehaviour {
	/// <summary>
	/// Uniform scale of a planet: the radius passed to Init, clamped to 0.05–99.
	/// </summary>
	public float size;
	public float dist;
	public StarData star;
	public PlanetData planet;

	/// <summary>
	/// Orbital angle in degrees. Init picks it at random in 0–360 and UpdateSim lowers it each
	/// step.
	/// </summary>
	public float angle;

	public float semiMajorAxis;
	public float radius;

	/// <summary>
	/// Optional rendering components looked up in Awake. Each stays null when absent, so later code
	/// checks them before use.
	/// </summary>
	private SGT_Planet sgtPlanet;
	private float sgtPlanet_SurfaceRadius;
	private float sgtPlanet_AtmosphereHeight;
	private float sgtPlanet_CloudsHeight;

	private SGT_GasGiant sgtGasGiant;
	private float sgtGasGiant_AtmosphereRadius;

	private SGT_Ring sgtRing;
	private float sgtRing_RingRadius;
	private float sgtRing_RingWidth;
	private float sgtRing_ShadowWidth;

	private SGT_Corona sgtStar_Corona;
	private Color sgtStar_CoronaColour;

	private MeshRenderer sgtStar_MeshRenderer;
	private Color sgtStar_MeshRendererColour;

	public Collider bodyCollider;

	public float angularSize;

	/// <summary>
	/// True only when the gas giant branch of Init chose to show a ring. UpdateSim then makes the
	/// ring follow the gas giant's visibility.
	/// </summary>
	private bool sgtRingShow = false;

	public float habZoneMin;
	public float habZoneMax;

	/// <summary>
	/// Ring mesh object for a star's habitable zone. CreateHabZone builds it and DestroyHabZone
	/// releases it together with its mesh.
	/// </summary>
	public GameObject objZone;

	// hab zone mesh
	Vector3[] allVertices;
	Vector2[] allUVs;
	int[] allTriangles;

	/// <summary>
	/// Filled by CreateDiscreteOrbitRing with 202 points, taken in pairs so that each pair is the
	/// two ends of one line segment.
	/// </summary>
	public Vector3[] orbitLinePoints;

	/// <summary>
	/// Runs before Init, so the component references used by Init, UpdateSim and SetAlpha are
	/// already in place.
	/// </summary>
	public void Awake() {
		sgtPlanet = GetComponent<SGT_Planet>();
		if (sgtPlanet != null) {
			sgtPlanet_SurfaceRadius = sgtPlanet.SurfaceRadius;
			sgtPlanet_CloudsHeight = sgtPlanet.CloudsHeight;
			sgtPlanet_AtmosphereHeight = sgtPlanet.AtmosphereHeight;
		}

		sgtGasGiant = GetComponent<SGT_GasGiant>();
		if (sgtGasGiant != null) {
			sgtGasGiant_AtmosphereRadius = sgtGasGiant.AtmosphereRadius;
		}

		sgtRing = GetComponent<SGT_Ring>();
		if (sgtRing != null) {
			sgtRing_RingRadius = sgtRing.RingRadius;
			sgtRing_RingWidth = sgtRing.RingWidth;
			sgtRing_ShadowWidth = sgtRing.ShadowWidth;
		}

		sgtStar_Corona = GetComponent<SGT_Corona>();
		if (sgtStar_Corona != null) {
			sgtStar_CoronaColour = sgtStar_Corona.CoronaColour;
			sgtStar_MeshRenderer = GetComponent<MeshRenderer>();
		}

		if (bodyCollider == null) {
			// Init later sets the SphereCollider radius to 1 in local space, so the collider grows
			// with the localScale set there.
			bodyCollider = gameObject.AddComponent<SphereCollider>();
		}
	}

	/// <summary>
	/// The hab zone object hangs under this body's parent rather than under this body, so it has to
	/// be removed on its own.
	/// </summary>
	public void OnDespawn() {
		DestroyHabZone();
	}

	/// <summary>
	/// Shows or hides the zone to match the current setting. Textures are reloaded as well, because
	/// the HD setting may have changed.
	/// </summary>
	public void UpdateSettings() {

		if (objZone != null) {
			if (Settings.me.showHabZone == true) {
				objZone.gameObject.SetActive(true);
			} else {
				objZone.gameObject.SetActive(false);
			}
		}

		UpdateTextures();
	}

	/// <summary>
	/// stars must hold at least one entry, since the lighting and ring colours are taken from
	/// stars[0].
	/// </summary>
	public void Init(PlanetData planet, List<StarData> stars, float semiMajorAxis, float radius) {
		this.name = planet.name;

		star = null;
		this.planet = planet;
		this.radius = radius;
		this.semiMajorAxis = semiMajorAxis;

		NativeAPI.LogDebug("Body.Init Planet " + planet.name + " sma=" + semiMajorAxis + " (" + planet.semiMajorAxis + ")" + " radius=" + radius + " (" + planet.radius + ")");

		// Example: a radius of 0.01 gives a scale of 0.05, and a radius of 150 gives 99.
		size = Mathf.Clamp(radius, 0.05f, 99f);

		if (sgtPlanet != null) {
			// Swaps the second lighting colour node for the star's light colour at the same
			// position, so at least two nodes must exist.
			float pos = sgtPlanet.PlanetLighting.ColourNodes[1].Position;
			sgtPlanet.PlanetLighting.RemoveColourNode(sgtPlanet.PlanetLighting.ColourNodes[1]);
			sgtPlanet.PlanetLighting.AddColourNode(stars[0].simLightColour, pos);

		}

		if (sgtGasGiant != null) {
			float pos = sgtGasGiant.AtmosphereLighting.ColourNodes[1].Position;
			sgtGasGiant.AtmosphereLighting.RemoveColourNode(sgtGasGiant.AtmosphereLighting.ColourNodes[1]);
			sgtGasGiant.AtmosphereLighting.AddColourNode(stars[0].simLightColour, pos);

			sgtGasGiant.ShadowCasterAutoUpdate = false;
			sgtGasGiant.ShadowCasterRadius = radius * 128f;
			sgtGasGiant.ShadowCasterWidth = radius * 128f;
			
			// The ring is shown for a planet whose data semiMajorAxis is above 2, with about a 40%
			// chance, and always for the two planets named here.
			sgtRingShow = ((planet.semiMajorAxis > 2.0f && Random.value > 0.6f) || planet.name == "Uranus" || planet.name == "Saturn");
			if (sgtRing != null) {
				sgtGasGiant.Shadow = sgtRingShow;
				sgtRing.enabled = sgtRingShow;
			}
		}

		if (sgtRing != null) {
			sgtRing.ShadowPenumbraColour = stars[0].simLightColour;
		}

		angle = UnityEngine.Random.Range(0f, 360f);

		transform.localScale = new Vector3(size, size, size);

		// This first placement uses semiMajorAxis without the inSystemScale factor that UpdateSim
		// applies.
		transform.localPosition = SpaceMath.calcOrbitPosition(semiMajorAxis, planet.ecc, angle, planet.inc, planet.omega, 0.0);

		if (bodyCollider != null) {
			bodyCollider.GetComponent<SphereCollider>().radius = 1f;
		}

		UpdateTextures();
	}

	/// <summary>
	/// The star is placed at the system origin and its scale is set to the radius as given, with no
	/// clamping.
	/// </summary>
	public void Init(StarData star, float semiMajorAxis, float radius, float habZoneMin, float habZoneMax) {
		this.name = star.name;

		this.star = star;
		planet = null;
		this.radius = radius;
		this.habZoneMin = habZoneMin;
		this.habZoneMax = habZoneMax;

		NativeAPI.LogDebug("Body.Init Star " + star.name + " radius=" + star.radius + ", habZone=" + habZoneMin + "," + habZoneMax + " (" + star.habZoneMin + "," + star.habZoneMax + ")");
		transform.localScale = new Vector3(radius, radius, radius);
		// A render queue of 3500 draws the star after Unity's transparent queue (3000).
		GetComponent<MeshRenderer>().material.renderQueue = 3500;

		transform.localPosition = Vector3.zero;

		CreateHabZone(habZoneMin, habZoneMax);

		UpdateTextures();
	}

	/// <summary>
	/// Traces 100 points around the orbit, 3.6 degrees apart, as line segments about the parent
	/// star's pos3D. planet must already be set by Init.
	/// </summary>
	public void CreateDiscreteOrbitRing(float semiMajorAxis, float ecc, float year, float inc, float omega) {

		orbitLinePoints = new Vector3[202];
		Vector3 origin = planet.star.pos3D;
		Vector3 pos = origin + SpaceMath.calcOrbitPosition(semiMajorAxis * (1f + SystemManager.inSystemScale), ecc, 0.0, inc, omega, 0.0);
		int total = 0;
		for (total = 0; total < 200; total += 2) {
			// Example: when total is 10 the angle is 3.6 × 5 = 18°. The last pass, at total 198,
			// reaches 356.4°.
			float anglediff = 360f / 100f * (total / 2f);
			orbitLinePoints[total] = pos;
			pos = origin + SpaceMath.calcOrbitPosition(semiMajorAxis * (1f + SystemManager.inSystemScale), ecc, anglediff, inc, omega, 0.0);
			orbitLinePoints[total + 1] = pos;
		}
		// Closing pair: from the last point (356.4°) back to point 0.
		orbitLinePoints[total] = pos;
		orbitLinePoints[total + 1] = orbitLinePoints[0];
	}
	
	/// <summary>
	/// Advances a planet by the current frame's simulated seconds, then turns off detailed
	/// rendering when the body looks too small.
	/// </summary>
	public void UpdateSim() {
		if (planet != null) {
			float period = planet.period;
			// A period of 0 is treated as 365. The period is read as days because the rate below
			// divides it by 86400 seconds.
			if (period == 0) {
				period = 365;
			}
			// Example: with a period of 365 and one simulated day per frame, the angle falls by
			// 360/365 ≈ 0.986° each step.
			angle -= (360f / period / 86400f) * (float)SystemManager.simFrameSecs % 360f;
			transform.localPosition = SpaceMath.calcOrbitPosition(semiMajorAxis * (1f + SystemManager.inSystemScale), planet.ecc, angle, planet.inc, planet.omega, 0.0);

		}
		// An approximate apparent size in degrees, also scaled by the system object's scale. At or
		// below 0.01 the SGT components are disabled.
		angularSize = radius / Vector3.Distance(transform.position, Camera.main.transform.position) * Mathf.Rad2Deg * SystemManager.me.objSystem.transform.localScale.x * 0.03f;

		if (sgtPlanet != null) {
			sgtPlanet.enabled = angularSize > 0.01;
		}

		if (sgtGasGiant != null) {
			sgtGasGiant.enabled = angularSize > 0.01;
		}

		// sgtRingShow can only become true in the gas giant branch of Init, so sgtGasGiant is set
		// whenever this line runs.
		if (sgtRing != null && sgtRingShow) {
			sgtRing.enabled = sgtGasGiant.enabled;
		}
	}

	/// <summary>
	/// Fades a star's corona and main material to the given alpha. The same value shrinks the hab
	/// zone, so 0 hides it by scale alone.
	/// </summary>
	public void SetAlpha(float value) {
		if (sgtStar_Corona != null) {
			sgtStar_Corona.CoronaColour = new Color(sgtStar_CoronaColour.r, sgtStar_CoronaColour.g, sgtStar_CoronaColour.b, value);
			sgtStar_MeshRenderer.sharedMaterials[0].SetFloat("_Alpha", value);
		}
		if (objZone != null)
		{
			objZone.transform.localScale = new Vector3(value, value, value);
		}
	}

	private void CreateHabZone(float innerRadius, float outerRadius) {

		// destroy existing hab zone object
		DestroyHabZone();

		// No zone
		if (star.habZoneMin >= star.habZoneMax) {
			// The emptiness check uses the star's own habZoneMin and habZoneMax, not the radii
			// passed in. An empty or inverted range leaves no zone object.
			return;
		}

		int incPlanetCount = 0;
		float totalPlanetInc = 0;
		foreach (PlanetData planetData in star.system.planets) {
			// Only planets whose Inc flag is set count toward the average tilt. Example: incs of 1
			// and 3 with the flag give a tilt of 2.
			if ((planetData.valueSet & PlanetValueSet.Inc) > 0) {
				totalPlanetInc += planetData.inc;
				incPlanetCount += 1;
			}
		}
		float avgPlanetInc = 0;
		if (incPlanetCount > 0) {
			avgPlanetInc = totalPlanetInc / incPlanetCount;
		}

		// Zone pie

		int w = 0;
		float start = 0;
		float end = 360;
		int divs = 60; // number of divisions
		Vector2 uv00 = new Vector2(0, 0);
		Vector2 uv10 = new Vector2(0, 1);
		float a1 = -1;
		float a2 = -1;
		bool specialFrame = false;
		bool full = true;
		
		// 60 divisions make 6° slices.
		float fraction = 360f / divs;
		Mesh m = null;
		float dist = outerRadius - innerRadius;

		a1 = start;
		a2 = end;

		// Take only what we need
		if (a2 > 360f) a2 = 360f;
		if (a1 < 0f) a1 = 0f;
		
		// Adjust how we draw it if full or part circle
		if (a1 > 0 || a2 < 360) {
			full = false;
		} else {
			full = true;
		}

		w = 0;
		float rad = 0f;
		// Counts the slices whose start angle lies in [a1, a2]. For the full 0–360 range this
		// gives w = 60.
		for (int i = 0; i < divs; i++) {
			if (rad >= a1 && rad <= a2) {
				w++;
			}
			rad += fraction;
		}

		// With fewer than two slices no ring can be formed, so this body's renderer is turned off
		// and no zone is built.
		if (w < 2) {
			renderer.enabled = false;
			return;
		} else {
			renderer.enabled = true;
		}

		if (specialFrame && !full) {
			w += 2;
		}

		// loads vertices
		allVertices = new Vector3[w * 2];
		// Each slice needs an inner and an outer vertex. A full ring needs 6 triangle indices per
		// slice, and a partial ring has one fewer quad.
		allUVs = new Vector2[w * 2];
		
		// loads triangles
		int j = w * 6;
		if (!full) {
			j -= 6;
		}
		allTriangles = new int[j];
		
		if (specialFrame && !full) {
			w -= 2;
		}

			// A new object and mesh are made on every call. Any earlier ones were already
			// destroyed at the start of this method.
			objZone = new GameObject();
			objZone.AddComponent("MeshFilter");
			objZone.AddComponent("MeshRenderer");
			
			// Mesh
			m = new Mesh();
			m.name = gameObject.name + " mesh";
			objZone.GetComponent<MeshFilter>().sharedMesh = m;

		m.Clear();

		// initializes progression circle
		Quaternion localRot = Quaternion.identity;
		rad = 0f;
		while (rad < a1) {
			rad += fraction;
		}
		// Each pass places an inner and an outer vertex at angle rad about -up and joins them to
		// the next pair with two triangles.
		for (int i = 0; i < w * 2; i += 2) {
			localRot = Quaternion.AngleAxis(rad, -Vector3.up);
			allVertices[i] = localRot * new Vector3(innerRadius, 0f, 0f);
			allVertices[i + 1] = localRot * new Vector3(innerRadius + dist, 0f, 0f);
			
			allUVs[i] = uv00;
			allUVs[i + 1] = uv10;
			
			int a = i + 2;
			int b = i + 3;
			
			// deals with having to loop back around to beginning vertices
			if (i + 2 >= w * 2) {
				// On a full ring the last quad wraps back to vertices 0 and 1 to close the circle.
				b = 1;
				a = 0;
			}
			
			// deals with non full rings
			if (i + 2 >= w * 2 && !full) {
				break;
			}
			
			// sets the current triangle fan (4 vertices)
			allTriangles[i * 3] = i;
			allTriangles[i * 3 + 1] = i + 1;
			allTriangles[i * 3 + 2] = b;
			allTriangles[i * 3 + 3] = i;
			allTriangles[i * 3 + 4] = b;
			allTriangles[i * 3 + 5] = a;
			
			// increments for next iteration
			rad += fraction;
		}
		
		// gets bounds so we can cull and shade it
		m.vertices = allVertices;
		m.uv = allUVs;
		m.triangles = allTriangles;
		m.bounds = new Bounds(Vector3.zero, new Vector3(innerRadius + dist, 0.1f, innerRadius + dist));
		
		objZone.layer = this.gameObject.layer;
		
		objZone.name = this.name + " hab zone";
		// The zone is parented beside the star, so it takes neither the star's scale nor
		// SetAlpha's effect on the star's own transform.
		objZone.transform.parent = this.transform.parent;
		
		// object is in right relative position
		objZone.transform.localPosition = Vector3.zero;
		
		objZone.GetComponent<MeshRenderer>().material = GalaxyManager.me.habZoneMat;
		objZone.renderer.sharedMaterial.SetColor("_Color", new Color(0.1411f, 0.6235f, 0f, 0.5f));

		objZone.SetActive(Settings.me.showHabZone);
		
		objZone.transform.localScale = Vector3.one;
		// Tilts the ring about z by the planets' average inclination.
		objZone.transform.eulerAngles = new Vector3(0, 0, avgPlanetInc);

	}

	/// <summary>
	/// The mesh is destroyed explicitly because destroying the GameObject leaves meshes made in
	/// code alive.
	/// </summary>
	public void DestroyHabZone()
	{
		if (this.objZone != null)
		{
			GameObject.Destroy(this.objZone.GetComponent<MeshFilter>().sharedMesh);
            GameObject.Destroy(this.objZone);
			this.objZone = null;
		}
	}

	/// <summary>
	/// Each texture present is reloaded by name through GetPlanetTexture. The star's main texture
	/// follows the same SD/HD rule inline.
	/// </summary>
	public void UpdateTextures() {
		if (sgtGasGiant != null) {
			if (sgtGasGiant.AtmosphereTextureDay != null) {
				GetPlanetTexture(sgtGasGiant.AtmosphereTextureDay.name, delegate(Texture planetTexture) {
					sgtGasGiant.AtmosphereTextureDay = planetTexture;
				});
			}
			if (sgtGasGiant.AtmosphereTextureNight != null) {
				GetPlanetTexture(sgtGasGiant.AtmosphereTextureNight.name, delegate(Texture planetTexture) {
					sgtGasGiant.AtmosphereTextureNight = planetTexture;
				});
			}
		}

		if (sgtPlanet != null) {
			if (sgtPlanet.SurfaceTextureDay.GetTexture2D(0) != null) {
				GetPlanetTexture(sgtPlanet.SurfaceTextureDay.GetTexture2D(0).name, delegate(Texture planetTexture) {
					sgtPlanet.SurfaceTextureDay.SetTexture(planetTexture, 0);
				});
			}
			if (sgtPlanet.SurfaceTextureNight.GetTexture2D(0) != null) {
				GetPlanetTexture(sgtPlanet.SurfaceTextureNight.GetTexture2D(0).name, delegate(Texture planetTexture) {
					sgtPlanet.SurfaceTextureNight.SetTexture(planetTexture, 0);
				});
			}
			if (sgtPlanet.CloudsTexture.GetTexture2D(0) != null) {
				GetPlanetTexture(sgtPlanet.CloudsTexture.GetTexture2D(0).name, delegate(Texture planetTexture) {
					sgtPlanet.CloudsTexture.SetTexture(planetTexture, 0);
				});
			}	
			if (sgtPlanet.SurfaceTextureSpecular.GetTexture2D(0) != null) {
				GetPlanetTexture(sgtPlanet.SurfaceTextureSpecular.GetTexture2D(0).name, delegate(Texture planetTexture) {
					sgtPlanet.SurfaceTextureSpecular.SetTexture(planetTexture, 0);
				});
			}
		}

		if (sgtStar_MeshRenderer != null) {
			if (sgtStar_MeshRenderer.sharedMaterial != null && sgtStar_MeshRenderer.sharedMaterial.mainTexture != null) {
				string starTexture = sgtStar_MeshRenderer.sharedMaterial.mainTexture.name;
				// SD is used when the build is SD or the HD setting is off.
				if (NativeAPI.me.versionType == NativeAPIVersionType.SD || Settings.me.hdTextures == false) {
					// Load SD version of texture
					if (starTexture.EndsWith("HD")) {
						sgtStar_MeshRenderer.sharedMaterial.mainTexture = Resources.Load("Textures/Planets/" + starTexture.Substring(0, starTexture.Length - 2)) as Texture;
					}
				} else {
					// Load HD version of texture
					if (!starTexture.EndsWith("HD")) {
						sgtStar_MeshRenderer.sharedMaterial.mainTexture = Resources.Load("Textures/PlanetsHD/" + starTexture + "HD") as Texture;
					}
				}
			}
		}
	}

	/// <summary>
	/// Example: in SD mode "EarthHD" loads Textures/Planets/Earth, and in HD mode "Earth" loads
	/// Textures/PlanetsHD/EarthHD. A name already in the wanted form is left as is. A failed load
	/// passes null to setTexture.
	/// </summary>
	private void GetPlanetTexture(string textureName, System.Action<Texture> setTexture) {
		if (NativeAPI.me.versionType == NativeAPIVersionType.SD || Settings.me.hdTextures == false) {
			// Load SD version of texture
			if (textureName.EndsWith("HD")) {
				setTexture(Resources.Load("Textures/Planets/" + textureName.Substring(0, textureName.Length - 2)) as Texture);
			}
		} else {
			// Load HD version of texture
			if (!textureName.EndsWith("HD")) {
				setTexture(Resources.Load("Textures/PlanetsHD/" + textureName + "HD") as Texture);
			}
		}
	}
}
