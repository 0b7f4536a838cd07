/*
 * Drives the started app through navigation and the system view. Each test calls App.Start and
 * moves the app with GalaxyManager.NavigateTo or NavigateOut or with PlayerLoop clicks. It
 * advances simulated time with PlayerLoop.Run and Step, then reads the results from the managers'
 * static fields and singletons. Fly waits on the shared GalaxyManager.actions queue, and
 * StatesSince reads state changes from App.log after a recorded mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The system view and navigation: the queue of navigation actions, the flights and the system
/// build, the orbits, the habitable zone, the tags and flight mode.
/// </summary>
public class NavigationTests
{
	static PlanetData Planet(string name)
	{
		return GalaxyManager.planets.First(p => p.name == name);
	}

	static SystemData System(string name)
	{
		return GalaxyManager.systems.First(s => s.name == name);
	}

	// Runs the loop until the queue is empty (each flight takes a few seconds).
	static void Fly()
	{
		// Runs at most 60 times half a second, 30 simulated seconds, so a queue that never drains
		// ends the wait and the test's own asserts report it instead of hanging.
		for (int i = 0; i < 60 && GalaxyManager.actions.Count > 0; i++)
		{
			PlayerLoop.Run(0.5f);
		}
		PlayerLoop.Run(0.1f);
	}

	// The states entered since that length of the log, each repeat of a state dropped.
	static string[] StatesSince(int logLength)
	{
		// Takes the log from the mark on, keeps the lines with the marker text and cuts each after
		// it: 17 is the length of "state changed to ", so only the state name is left after Trim.
		string[] states = App.log.ToString().Substring(logLength).Split('\n')
			.Where(l => l.Contains("state changed to ")).Select(l => l.Substring(l.IndexOf("state changed to ") + 17).Trim()).ToArray();
		// Drops a state only when it equals the one just before it: A, A, B, A becomes A, B, A, so
		// a state entered again later still counts.
		return states.Where((s, i) => i == 0 || s != states[i - 1]).ToArray();
	}

	[Fact]
	public void TheStarsCoronaIsLaidAnewAndSpins()
	{
		App.Start();
		GalaxyManager.NavigateTo(GalaxyManager.solSystem);
		Fly();
		Body sun = SystemManager.starBodies[GalaxyManager.solSystem.stars[0]];
		CustomCorona corona = sun.GetComponent<CustomCorona>();
		Assert.Equal(corona.coronaCount, corona.corona.transform.childCount);
		Assert.Equal("corona0", corona.corona.transform.GetChild(0).name);
		Vector3 facing = sun.transform.rotation * Vector3.forward;
		PlayerLoop.Step();
		// Vector3 inequality is approximate, so one step must turn the sun's forward direction by
		// more than about 1e-5 (a squared difference of at least 9.99999944E-11) for this to pass.
		Assert.NotEqual(facing, sun.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void NavigationGoesIntoSolToEarthAndBackOutToTheStarfield()
	{
		App.Start();
		GalaxyManager.NavigateTo(GalaxyManager.solSystem);
		Fly();
		Assert.Equal(GalaxyState.ArrivedAtSystem, GalaxyManager.state);
		// The star comes first, then the planets in the listed order, and planetBodies holds only
		// the eight planets.
		Assert.Equal(new[] { "Sol", "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" }, SystemManager.bodies.Select(b => b.name));
		Assert.Equal(8, SystemManager.planetBodies.Count);
		Assert.True(SystemManager.me.objSystem.activeSelf);

		GalaxyManager.NavigateTo(Planet("Earth"));
		Fly();
		Assert.Equal(GalaxyState.InSystem, GalaxyManager.state);
		Assert.Same(SystemManager.planetBodies[Planet("Earth")].gameObject, OrbitCam.me.camDstObject);

		// Goes two levels out from a planet, first out of the planet and then out of the system.
		// It ends in the starfield with all three body collections emptied.
		GalaxyManager.NavigateOut(2);
		Fly();
		Assert.Equal(GalaxyState.Starfield, GalaxyManager.state);
		Assert.Empty(SystemManager.bodies);
		Assert.Empty(SystemManager.planetBodies);
		Assert.Empty(SystemManager.starBodies);
	}

	[Fact]
	public void ARequestRefusedInTheStarfieldEndsAndNavigationGoesOn()
	{
		App.Start();
		Assert.Equal(GalaxyState.Starfield, GalaxyManager.state);
		GalaxyManager.NavigateTo(Planet("Earth"));
		// A planet cannot be reached from the starfield, so nothing is queued and the refusal is
		// logged; the lines after show the queue still takes a system.
		Assert.Empty(GalaxyManager.actions);
		Assert.True(App.Logged("FlyToBody: Invalid state Starfield"));

		GalaxyManager.NavigateTo(GalaxyManager.solSystem);
		Fly();
		Assert.Equal(GalaxyState.ArrivedAtSystem, GalaxyManager.state);
	}

	[Fact]
	public void FromInsideASystemTheQueueZoomsOutTwiceThenFliesToTheOtherSystemAndDropsNewRequests()
	{
		App.Start();
		GalaxyManager.NavigateTo(Planet("Earth").system);
		Fly();
		GalaxyManager.NavigateTo(Planet("Earth"));
		Fly();
		int mark = App.log.ToString().Length;
		SystemData gliese = System("Gliese 581");
		GalaxyManager.NavigateTo(gliese);
		Assert.Equal(new[] { ActionType.ZoomOut, ActionType.ZoomOut, ActionType.FlyToSystem }, GalaxyManager.actions.Select(a => a.type));

		// A request while the queue is busy is dropped, not queued.
		GalaxyManager.NavigateTo(Planet("Mars"));
		Assert.Equal(3, GalaxyManager.actions.Count);
		Assert.True(App.Logged("NavigateTo(Planet): Waiting on ZoomOut"));

		// In order: out of the planet, out of the system, then the flight; Gliese 581 lies within 3
		// units of Sol, so the camera first settles and then flies again.
		Fly();
		Assert.Equal(new[] { "LeavingSystem", "ArrivedAtSystem", "DepartingSystem", "Starfield", "TravellingToSystem", "Starfield", "TravellingToSystem", "ArrivingAtSystem", "ArrivedAtSystem" }, StatesSince(mark));
		Assert.Same(gliese, GalaxyManager.currentSystem);
		Assert.Equal(new[] { "Gliese 581", "Gliese 581 b", "Gliese 581 c" }, SystemManager.bodies.Select(b => b.name));
		Assert.Equal(gliese.pos3D, SystemManager.me.objSystem.transform.position);
	}

	[Fact]
	public void PlanetsMoveAlongTheirOrbitsOnEveryFixedStep()
	{
		App.Start();
		GalaxyManager.NavigateTo(Planet("Earth").system);
		Fly();
		GalaxyManager.NavigateTo(Planet("Earth"));
		Fly();
		mnuSpeed.secsPerSec = 86400;
		Body earth = SystemManager.planetBodies[Planet("Earth")];
		// The expected radius is semiMajorAxis × (1 + inSystemScale). With inSystemScale at 1, as
		// asserted next, it is twice the axis: an axis of 10 gives 20, and the allowed range is
		// 19.6 to 20.4.
		float orbit = earth.semiMajorAxis * (1f + SystemManager.inSystemScale);
		Assert.Equal(1f, SystemManager.inSystemScale);
		for (int i = 0; i < 3; i++)
		{
			Vector3 before = earth.transform.localPosition;
			PlayerLoop.Step();
			Vector3 after = earth.transform.localPosition;
			Assert.NotEqual(before, after);
			// Each step must change the position and keep the distance from the parent within 2
			// percent of that radius.
			Assert.InRange(after.magnitude, orbit * 0.98f, orbit * 1.02f);
		}
		// A ring on a body that is no gas giant is left as it is.
		GameObject ringed = new GameObject("Ringed");
		ringed.transform.parent = earth.transform.parent;
		ringed.AddComponent<SGT_Ring>();
		Body body = ringed.AddComponent<Body>();
		body.Init(Planet("Earth"), Planet("Earth").system.stars, 1f, 0.01f);
		body.UpdateSim();
		Assert.True(ringed.GetComponent<SGT_Ring>().enabled);
	}

	[Fact]
	public void AStarsHabitableZoneRingIsShownAsTheSettingSays()
	{
		App.Start();
		GalaxyManager.NavigateTo(GalaxyManager.solSystem);
		Fly();
		Body sun = SystemManager.starBodies.Values.First();
		Assert.True(sun.habZoneMin < sun.habZoneMax);
		Vector3[] ring = sun.objZone.GetComponent<MeshFilter>().sharedMesh.vertices;
		// Vertex 0 lies at the inner radius and vertex 1 at the outer one, compared to three
		// decimal places.
		Assert.Equal(sun.habZoneMin, ring[0].magnitude, 3);
		Assert.Equal(sun.habZoneMax, ring[1].magnitude, 3);
		Assert.True(sun.objZone.activeSelf);

		// Unchecking the setting hides the ring, and a system built later starts without it.
		Assert.True(PlayerLoop.Click("btnSettings"));
		Assert.True(PlayerLoop.Click("chkHabZone"));
		Assert.False(Settings.me.showHabZone);
		Assert.False(sun.objZone.activeSelf);
		GalaxyManager.NavigateTo(System("Gliese 581"));
		Fly();
		Assert.False(SystemManager.starBodies.Values.First().objZone.activeSelf);
	}

	[Fact]
	public void TexturesAreSDWhenTheVersionIsSDOrHDTexturesAreOffAndHDOtherwise()
	{
		App.Start();
		GalaxyManager.NavigateTo(GalaxyManager.solSystem);
		Fly();
		SGT_Planet earth = SystemManager.planetBodies[Planet("Earth")].GetComponent<SGT_Planet>();
		Material sun = SystemManager.starBodies[GalaxyManager.solSystem.stars[0]].GetComponent<MeshRenderer>().sharedMaterial;
		// Reads the names of Earth's day surface texture and the sun's main texture, so each Apply
		// below can be checked with one string.
		Func<string> textures = () => earth.SurfaceTextureDay.GetTexture2D(0).name + " " + sun.mainTexture.name;
		Assert.Equal("Earth StarG", textures());

		// Apply(false) reapplies the settings after each change. The expected pairs show that an
		// SD version forces the plain textures even with hdTextures on. The IAP version allows HD,
		// and hdTextures off gives plain.
		Settings.me.hdTextures = true;
		Settings.me.Apply(false);
		Assert.Equal("EarthHD StarGHD", textures());
		NativeAPI.me.versionType = NativeAPIVersionType.SD;
		Settings.me.Apply(false);
		Assert.Equal("Earth StarG", textures());
		NativeAPI.me.versionType = NativeAPIVersionType.IAP;
		Settings.me.Apply(false);
		Assert.Equal("EarthHD StarGHD", textures());
		Settings.me.hdTextures = false;
		Settings.me.Apply(false);
		Assert.Equal("Earth StarG", textures());
	}

	[Fact]
	public void TheTagsAreTheFortyStarsNearestTheCurrentSystem()
	{
		App.Start();
		List<string[]> rows = CSVReader.Import(GalaxyManager.me.defaultData.text);
		int name = Array.IndexOf(rows[0], "S. Name"), planet = Array.IndexOf(rows[0], "P. Name"), pc = Array.IndexOf(rows[0], "S. Distance (pc)");
		string[] template = rows.First(r => r[name] == "Gliese 581");
		for (int i = 0; i < 50; i++)
		{
			string[] row = (string[])template.Clone();
			row[name] = "Test " + i;
			row[planet] = "Test " + i + " b";
			// Distances of 100, 137, 174 and so on up to 1913 parsecs give the 50 copies distinct
			// places. This makes more than 60 stars in all, so the 40 tags must be a selection.
			row[pc] = (100 + 37 * i).ToString();
			rows.Add(row);
		}
		GalaxyManager.ImportData(rows);
		PlayerLoop.Run(2);
		Assert.True(GalaxyManager.stars.Count > 60);

		SystemData sol = GalaxyManager.solSystem;
		GalaxyManager.NavigateTo(sol);
		Fly();
		string[] tags = TagManager.me.starTags.transform.Cast<Transform>().Select(t => t.GetComponent<UILabel>().text).ToArray();
		// Ordering by squared distance gives the same order as by distance, without a square root.
		string[] nearest = GalaxyManager.stars.OrderBy(s => (s.pos3D - sol.pos3D).sqrMagnitude).Take(40).Select(s => s.name).ToArray();
		// Both lists are sorted by name, so only the set of 40 names is compared, not the order of
		// the tags.
		Assert.Equal(nearest.OrderBy(s => s), tags.OrderBy(s => s));
	}

	[Fact]
	public void PressingATagNavigatesToItsBodyOrStarsSystem()
	{
		App.Start();
		Assert.Equal(GalaxyState.Starfield, GalaxyManager.state);
		// Clicks by label name. A star's tag takes the app into its system and a planet's takes it
		// to the planet. The last click, on a star in another system, flies there from inside Sol.
		Assert.True(PlayerLoop.Click("Sol"));
		Fly();
		Assert.Equal(GalaxyState.ArrivedAtSystem, GalaxyManager.state);
		Assert.True(TagManager.me.bodyTags.activeSelf);
		Assert.True(PlayerLoop.Click("Earth"));
		Fly();
		Assert.Equal(GalaxyState.InSystem, GalaxyManager.state);
		Assert.Same(SystemManager.planetBodies[Planet("Earth")].gameObject, OrbitCam.me.camDstObject);

		Assert.True(PlayerLoop.Click("Gliese 581"));
		Fly();
		Assert.Equal(GalaxyState.ArrivedAtSystem, GalaxyManager.state);
		Assert.Same(System("Gliese 581"), GalaxyManager.currentSystem);
	}

	static float CamDistance()
	{
		return Vector3.Distance(OrbitCam.me.cam.transform.position, OrbitCam.me.transform.position);
	}

	// Turns the scroll wheel and returns how much nearer the camera came to the pivot. Three frames
	// keep the loop's fixed steps in the same phase as Fly's.
	static float Scroll(float amount)
	{
		float before = CamDistance();
		PlayerLoop.Scroll(amount);
		PlayerLoop.Run(0.1f);
		return before - CamDistance();
	}

	[Fact]
	public void TheScrollWheelZoomsBetweenTheFlightsMinAndMaxAndInsideASystemByPinchMultiplier()
	{
		App.Start();
		GalaxyManager.NavigateTo(GalaxyManager.solSystem);
		Fly();
		float nearer = Scroll(0.01f);
		Assert.True(nearer > 0f);
		// Large scrolls push the distance to its limits: 50 outward stops at 20 and 50 inward at
		// 2, each to three decimal places.
		Scroll(-50f);
		Assert.Equal(20f, CamDistance(), 3);
		Scroll(50f);
		Assert.Equal(2f, CamDistance(), 3);

		GalaxyManager.NavigateTo(Planet("Earth"));
		Fly();
		Assert.Equal(100f, OrbitCam.me.pinchMultiplier);
		// Inside a system the same 0.01 scroll must move 100 times as far, matching
		// pinchMultiplier, to two decimal places.
		Assert.Equal(nearer * 100f, Scroll(0.01f), 2);
	}

	[Fact]
	public void FlightModeInsideASystemHidesTheMenusAndTheLeftStickMovesTheCamera()
	{
		App.Start();
		GalaxyManager.NavigateTo(GalaxyManager.solSystem);
		Fly();

		// Outside a system the controls stay off.
		UIManager.EnableFlightMode(true);
		Assert.True(mnuMain.me.gameObject.activeSelf);
		Assert.False(mnuFlightMode.me.gameObject.activeSelf);
		UIManager.EnableFlightMode(false);

		GalaxyManager.NavigateTo(Planet("Earth"));
		Fly();
		UIManager.EnableFlightMode(true);
		Assert.False(mnuMain.me.gameObject.activeSelf);
		Assert.False(mnuToolOptions.me.gameObject.activeSelf);
		Assert.True(mnuFlightMode.me.gameObject.activeSelf);
		Assert.True(Spaceship.me.gameObject.activeSelf);

		Transform cam = OrbitCam.me.cam.transform;
		Vector3 start = cam.position;
		PlayerLoop.Run(0.5f);
		Assert.Equal(start, cam.position);
		UIManager.me.leftStick.JoystickAxis = new Vector2(0f, 1f);
		PlayerLoop.Run(0.5f);
		Vector3 moved = cam.position - start;
		Assert.True(moved.magnitude > 10f);
		// A full-forward stick held for half a second must move the camera more than 10 units,
		// along its own forward within 0.01 after normalising.
		Assert.True(Vector3.Distance(moved.normalized, cam.forward) < 0.01f);
	}
}
