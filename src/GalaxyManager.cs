/*
 * Drives app startup and camera navigation between the galaxy starfield and individual star
 * systems. Start waits for NativeAPI, then OnReady polls until the listed subsystems report ready.
 * It then imports the default CSV data, builds an octree of star positions and flies to the home
 * system. Navigation requests compare the current GalaxyState with the target and queue
 * NavigationActions in a static list. DoNavigation runs only the head action. Each action's
 * completion callback calls NavigationDone, which removes the head and starts the next. Requests
 * arriving while the queue is non-empty are dropped, not queued.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GalaxyManager : MonoBehaviour {
	/// <summary>
	/// Static lists shared by the whole app; the import completion reads stars and systems.Count to
	/// build starsTree.
	/// </summary>
	public static List<SystemData> systems = new List<SystemData>();
	public static List<StarData> stars = new List<StarData>();
	public static List<PlanetData> planets = new List<PlanetData>();
	public List<TextAsset> presets = new List<TextAsset>();
	public static float galaxyPosScale = 100.0f;
	public static float galaxyRadius = 0.0f;
	public Camera cam3D;
	/// <summary>
	/// Spatial index of star positions, replaced on every import and queried by RefreshTags around
	/// the current system.
	/// </summary>
	public static Octree starsTree;

	private static GalaxyState _state = GalaxyState.Starfield;

	public static SystemData currentSystem;
	public UIRoot root;
	/// <summary>
	/// Distance returned by OrbitCam.SetTarget when entering or leaving a system, used to turn the
	/// reported distance into a progress factor.
	/// </summary>
	private static float zoomDist;
	public static SystemData solSystem;
	public SGT_Starfield objStarfield;
	public GameObject objStarfieldTarget1, objStarfieldTarget2;
	public static bool isStarfieldExpanded;
	private static float planetDistance;
	public Material habZoneMat;
	public TextAsset defaultData;
	public TextAsset starStatsData;
	public TextAsset newPlanetsData;
	public List<string> newPlanets = new List<string>();
	/// <summary>
	/// Stays true until the first FlyToSystem from Starfield, which builds the system and targets
	/// it without the travel sequence.
	/// </summary>
	public static bool isFirstFlight = true;

	/// <summary>
	/// Every assignment, even of the same value, refreshes the UI flight mode and logs the change.
	/// </summary>
	public static GalaxyState state {
		get { return _state; }
		set {
			_state = value;
            UIManager.UpdateFlightMode();
			NativeAPI.LogDebug("GalaxyManager.state changed to " + value.ToString());
		}
	}

	public static GalaxyManager me;

	/// <summary>
	/// Static methods reach instance fields through me, so it must be set before any of them run.
	/// </summary>
	void Awake() {
		GalaxyManager.me = this;

		// One entry per line of the text asset, accepting LF or CRLF endings; blank lines are
		// dropped.
		GalaxyManager.me.newPlanets = GalaxyManager.me.newPlanetsData.text.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
	}

	private float start;
	void Start() {
		start = Time.time;
		// Subscribing before Init means a ready event raised during Init is still received.
		NativeAPI.onReady += OnNativeAPIReady;
		NativeAPI.Init();
	}

	private void OnNativeAPIReady() {
		NativeAPI.LogView("Start");

		//Prepare
		NativeAPI.UpdateMoreApps();

		// OnReady is polled after 1 second and then every 0.5 seconds until it cancels itself.
		this.InvokeRepeating("OnReady", 1, 0.5f);
	}

	public void OnReady() {
		float elapsed = Time.time - start;
		// After 5 seconds each poll logs which of the five subsystems are still not ready.
		if (elapsed > 5.0f) {
			List<string> wait = new List<string>();
			if (!SystemManager.isReady) wait.Add("SystemManager");
			if (!TagManager.isReady) wait.Add("TagManager");
			if (!NativeAPI.isReady) wait.Add("NativeAPI");
			if (!mnuInfo2.isReady) wait.Add("mnuInfo2");
            if (!NativeAPI.spaceFeed.isReady) wait.Add("NativeAPI.spaceFeed");
			Debug.LogWarning("GalaxyManager.OnReady: Waiting " + elapsed.ToString("0.0") + ": " + string.Join(", ", wait.ToArray()));
		}

		if (SystemManager.isReady && TagManager.isReady && NativeAPI.isReady && mnuInfo2.isReady && NativeAPI.spaceFeed.isReady) {
			if (NativeAPI.me.versionType == NativeAPIVersionType.IAP || NativeAPI.me.versionType != NativeAPIVersionType.IAP) {
				// Cancelling the repeat first makes the startup sequence below run once.
				this.CancelInvoke("OnReady");
				NativeAPI.LogDebug("GalaxyManager.OnReady: app ready");
				UIManager.UpdateUnlocks();
                if (NativeAds.isAdsEnabled) {
                    // After ads initialize, unlocks are refreshed a second time so the ad state is
                    // included.
                    NativeAds.Init(() => {
                        NativeAds.CacheInterstitial();
                        UIManager.UpdateUnlocks();
                    });
                }

				if (GalaxyManager.solSystem != null) {
					NavigateTo(GalaxyManager.solSystem);
				}
				Splash.Hide();
				SoundManager.PlayConnection(Application.loadedLevelName);

				// Rows of the bundled default CSV feed the first import; OnFirstImportComplete
				// runs after it succeeds or fails.
				List<string[]> stars = CSVReader.Import(this.defaultData.text);
				GalaxyManager.ImportData(stars, OnFirstImportComplete);
			}
		}
	}

    /// <summary>
    /// Runs through either import callback, so it executes even when the import reports an error.
    /// The language menu opens when no language is set, in both branches. Then the camera is sent
    /// to the home system.
    /// </summary>
    public void OnFirstImportComplete() {
        if (NativeAPI.spaceFeed.feedData.Count > 0) {
            UIManager.ShowFeed(me.name);
            if (!Settings.me.isLanguageSet) {
                mnuLanguage.me.Open(true);
            }
        }
        else if (!Settings.me.isLanguageSet) {
            mnuLanguage.me.Open(true);
        }

        NavigateTo(solSystem);
    }

    /// <summary>
    /// Shows the progress menu and runs PHLData.Import as a coroutine on the singleton. On success,
    /// the starfield is generated and its returned boundary b sizes a cube from -b to b, with
    /// systems.Count passed along. Every star is then added at pos3D, the info panel reloads, and
    /// the menu closes. On failure, the message is shown at full progress and the menu is not
    /// closed here. onComplete is called in both cases when it is non-null.
    /// </summary>
    public static void ImportData(List<string[]> data, System.Action onComplete = null) {
		mnuProgress.Show();
		me.StartCoroutine(PHLData.Import(data, me.OnImportProgress, me.OnImportMessage, delegate () {
			float boundary = me.objStarfield.Generate();
			starsTree = new Octree(-boundary,-boundary,-boundary,boundary,boundary,boundary, systems.Count);
            foreach (StarData star in stars) {
                starsTree.AddNode(star.pos3D, star);
            }
            mnuInfo2.Reload();
            mnuProgress.me.Close();
            if (onComplete != null) onComplete();
        }, delegate (string msg) {
            mnuProgress.SetProgress(1, msg);
            if (onComplete != null) onComplete();
        }));
	}
	
	public void OnImportProgress(float value, string caption) {
		mnuProgress.SetProgress(value, caption);
	}

	public void OnImportMessage(string msg) {
		mnuProgress.AddMessage(msg);
	}

	public static SystemData FindSystem(StarData star) {
		return null;
	}

	/// <summary>
	/// Linear search matching by name; returns the first star in the list with that name, or null.
	/// </summary>
	public static StarData FindStar(StarData star) {
		foreach (StarData starData in GalaxyManager.stars) {
			if (starData.name == star.name) return starData;
		}
		return null;
	}

	/// <summary>
	/// Pending navigation steps. The head is the action in progress and is removed only by
	/// NavigationDone.
	/// </summary>
	public static List<NavigationAction> actions = new List<NavigationAction>();

	/// <summary>
	/// The number of ZoomOut steps queued matches how far above the starfield the current state is:
	/// none for Starfield, one for system-level states, two inside a system. For a planet in
	/// another system only the system flight is queued, so reaching the planet takes a later call.
	/// Example from InSystem: the first ZoomOut leaves the body, the second departs to Starfield,
	/// then FlyToSystem runs. In the same system a flight is queued only if the camera is not
	/// already heading to that body. Leaving and departing states queue nothing.
	/// </summary>
	public static void NavigateTo(PlanetData planet) {
		if (actions.Count > 0) {
			NativeAPI.LogDebug("NavigateTo(Planet): Waiting on " + actions[0].type.ToString());
			return;
		}
		NativeAPI.LogDebug("NavigateTo(Planet): " + planet.name);

		switch (GalaxyManager.state) {
			case GalaxyState.Starfield:
				if (!currentSystem.Equals(planet.system)) {
					actions.Add(new NavigationAction(ActionType.FlyToSystem, planet.system));
				}
				else {
					Body b = SystemManager.planetBodies[planet];
					if (OrbitCam.me.camDstObject != b.gameObject) {
						actions.Add(new NavigationAction(ActionType.FlyToPlanet, planet));
					}
				}
				break;
			case GalaxyState.TravellingToSystem:
			case GalaxyState.ArrivingAtSystem:
			case GalaxyState.ArrivedAtSystem:
				if (!currentSystem.Equals(planet.system)) {
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.FlyToSystem, planet.system));
				}
				else {
					Body b = SystemManager.planetBodies[planet];
					if (OrbitCam.me.camDstObject != b.gameObject) {
						actions.Add(new NavigationAction(ActionType.FlyToPlanet, planet));
					}
				}
				break;
			case GalaxyState.EnteringSystem:
			case GalaxyState.InSystem:
				if (!currentSystem.Equals(planet.system)) {
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.FlyToSystem, planet.system));
				}
				else {
					Body b = SystemManager.planetBodies[planet];
					if (OrbitCam.me.camDstObject != b.gameObject) {
						actions.Add(new NavigationAction(ActionType.FlyToPlanet, planet));
					}
				}
				break;
			case GalaxyState.LeavingSystem:
			case GalaxyState.DepartingSystem:
				break;
		}

		DoNavigation();
	}

	/// <summary>
	/// Same decision table as the planet overload, using star bodies and FlyToStar.
	/// </summary>
	public static void NavigateTo(StarData star) {
		if (actions.Count > 0) {
			NativeAPI.LogDebug("NavigateTo(Star): Waiting on " + actions[0].type.ToString());
			return;
		}
		NativeAPI.LogDebug("NavigateTo(Star): "+star.name+", "+GalaxyManager.state.ToString());

		switch (GalaxyManager.state) {
			case GalaxyState.Starfield:
				if (!currentSystem.Equals(star.system)) {
					actions.Add(new NavigationAction(ActionType.FlyToSystem, star.system));
				}
				else {
					Body b = SystemManager.starBodies[star];
					if (OrbitCam.me.camDstObject != b.gameObject) {
						actions.Add(new NavigationAction(ActionType.FlyToStar, star));
					}
				}
				break;
			case GalaxyState.TravellingToSystem:
			case GalaxyState.ArrivingAtSystem:
			case GalaxyState.ArrivedAtSystem:
				if (!currentSystem.Equals(star.system)) {
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.FlyToSystem, star.system));
				}
				else {
					Body b = SystemManager.starBodies[star];
					if (OrbitCam.me.camDstObject != b.gameObject) {
						actions.Add(new NavigationAction(ActionType.FlyToStar, star));
					}
				}
				break;
			case GalaxyState.EnteringSystem:
			case GalaxyState.InSystem:
				if (!currentSystem.Equals(star.system)) {
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.FlyToSystem, star.system));
				}
				else {
					Body b = SystemManager.starBodies[star];
					if (OrbitCam.me.camDstObject != b.gameObject) {
						actions.Add(new NavigationAction(ActionType.FlyToStar, star));
					}
				}
				break;
			case GalaxyState.LeavingSystem:
			case GalaxyState.DepartingSystem:
				break;
		}

		DoNavigation();
	}

	/// <summary>
	/// From Starfield a flight is always queued, even to the current system, and FlyToSystem then
	/// decides whether to rebuild. In the system-level and in-system states, the same system is
	/// skipped unless this is the first flight.
	/// </summary>
	public static void NavigateTo(SystemData system) {
		if (actions.Count > 0) {
			NativeAPI.LogDebug("NavigateTo(System): Waiting on " + actions[0].type.ToString());
			return;
		}
		NativeAPI.LogDebug("NavigateTo(System): " + system.name);

		switch (GalaxyManager.state) {
			case GalaxyState.Starfield:
				actions.Add(new NavigationAction(ActionType.FlyToSystem, system));
				break;
			case GalaxyState.TravellingToSystem:
			case GalaxyState.ArrivingAtSystem:
			case GalaxyState.ArrivedAtSystem:
				if (isFirstFlight || !currentSystem.Equals(system)) {
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.FlyToSystem, system));
				}
				break;
			case GalaxyState.EnteringSystem:
			case GalaxyState.InSystem:
				if (isFirstFlight || !currentSystem.Equals(system)) {
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.FlyToSystem, system));
				}
				break;
			case GalaxyState.LeavingSystem:
				if (!currentSystem.Equals(system)) {
					actions.Add(new NavigationAction(ActionType.ZoomOut));
					actions.Add(new NavigationAction(ActionType.FlyToSystem, system));
				}
				break;
			case GalaxyState.DepartingSystem:
				if (!currentSystem.Equals(system)) {
					actions.Add(new NavigationAction(ActionType.FlyToSystem, system));
				}
				break;
		}

		DoNavigation();
	}

	/// <summary>
	/// Queues steps ZoomOut actions; a steps value of zero or less queues nothing and only
	/// refreshes the UI.
	/// </summary>
	public static void NavigateOut(int steps = 1) {
		if (actions.Count > 0) {
			NativeAPI.LogDebug("NavigateOut(System): Waiting on " + actions[0].type.ToString());
			return;
		}

		for (int i = 0; i < steps; i++ ) {
			actions.Add(new NavigationAction(ActionType.ZoomOut));
		}

		DoNavigation();
	}

	/// <summary>
	/// Starts the head action without removing it. With an empty queue only the UI flight mode is
	/// refreshed.
	/// </summary>
	public static void DoNavigation() {
		if (actions.Count > 0) {
			NavigationAction action = actions[0];

			//Force the simulation speed to default while flying
			mnuSpeed.SetSpeed(SimSpeed.Realtime);

			switch (action.type) {
				case ActionType.ZoomOut:
					ZoomOut();
					break;
				case ActionType.FlyToSystem:
					FlyToSystem((SystemData)action.target);
					break;
				case ActionType.FlyToStar:
					FlyToBody(SystemManager.starBodies[(StarData)action.target]);
					break;
				case ActionType.FlyToPlanet:
					FlyToBody(SystemManager.planetBodies[(PlanetData)action.target]);
					break;
			}
		}

		UIManager.UpdateFlightMode();
	}

	/// <summary>
	/// Must only run while an action is in progress: RemoveAt(0) throws on an empty list. Calling
	/// DoNavigation again chains straight into the next queued action.
	/// </summary>
	private static void NavigationDone() {
		actions.RemoveAt(0);
		DoNavigation();
	}

	/// <summary>
	/// From ArrivedAtSystem the camera is reparented into the system, which is scaled to 100, and
	/// the state becomes EnteringSystem. The bound radius is body.radius × 400; a radius of 0.5
	/// gives 200, passed with 100 and 1000. From InSystem it flies only if the body is not already
	/// the target; otherwise it finishes at once.
	/// </summary>
	public static void FlyToBody(Body body) {
		if (GalaxyManager.state == GalaxyState.ArrivedAtSystem) {
			OrbitCam.ClearTarget();
			Transform cam3DParent = GalaxyManager.me.cam3D.transform.parent;

            OrbitCam.me.cam.transform.parent = SystemManager.me.objSystem.transform;

            SystemManager.me.objSystem.transform.localScale = new Vector3(100, 100, 100);

			GalaxyManager.me.cam3D.transform.parent = cam3DParent;
			GalaxyManager.me.cam3D.transform.localScale = Vector3.one;
			OrbitCam.me.transform.parent = cam3DParent;
			OrbitCam.me.transform.position = GalaxyManager.me.cam3D.transform.position;
			GalaxyManager.state = GalaxyState.EnteringSystem;

			float boundRadius = body.radius * 200 * 0.5f * 4;
			zoomDist = OrbitCam.SetTarget(body.gameObject, boundRadius, boundRadius * 0.5f, boundRadius * 5, GalaxyManager.me.OnTravellingToPlanet, GalaxyManager.me.OnArrivedAtPlanet);
		}
		else if (GalaxyManager.state == GalaxyState.InSystem) {
			if (body.gameObject != OrbitCam.me.camDstObject) {
				float boundRadius = body.radius * 200 * 0.5f * 4;
				OrbitCam.SetTarget(body.gameObject, boundRadius, boundRadius * 0.5f, boundRadius * 5, null, GalaxyManager.me.OnArrivedAtPlanet);
			}
			else {
				GalaxyManager.NavigationDone();
			}
		}
		else {
			// An invalid state refuses the action and ends it, so later navigation goes on.
			NativeAPI.LogDebug("FlyToBody: Invalid state " + GalaxyManager.state);
			GalaxyManager.NavigationDone();
		}
	}
	/// <summary>
	/// Progress while entering: with zoomDist 1000 and dist 250, factor is 1 - 0.25 = 0.75, rising
	/// toward 1 as dist falls.
	/// </summary>
	private void OnTravellingToPlanet(float dist) {
		if (GalaxyManager.state == GalaxyState.EnteringSystem) {
			float factor = 1 - (dist / zoomDist);
			SystemManager.SetInSystemFactor(factor);
		}
	}
	/// <summary>
	/// Only an entry flight switches to InSystem; a flight between bodies inside the system just
	/// completes the action.
	/// </summary>
	private void OnArrivedAtPlanet() {
		if (GalaxyManager.state == GalaxyState.EnteringSystem) {
			OrbitCam.me.pinchMultiplier = 100.0f;
			SystemManager.SetInSystemFactor(1.0f);
			GalaxyManager.state = GalaxyState.InSystem;
		}
		GalaxyManager.NavigationDone();
	}

    public static void RefreshTags() {
        // If the query returns null, the current system's first star is used so the tag list is
        // never empty.
        List<StarData> allStars = GalaxyManager.starsTree.Top.GetNodesBySqrMagnitude(currentSystem.pos3D, 10000, 40);
        if (allStars != null) {
            NativeAPI.LogDebug("GalaxyManager.RefreshTags: nearby stars to " + currentSystem.name + " = " + allStars.Count);
        }
        else {
            allStars = new List<StarData>();
            allStars.Add(currentSystem.stars[0]);
            NativeAPI.LogDebug("GalaxyManager.RefreshTags: no nearby stars?");
        }
        TagManager.AddTags(allStars);
    }

	/// <summary>
	/// Only acts in Starfield. The camera is sent to whichever of the two target objects it is not
	/// currently heading for, so moving that object does not shift the active target. At startup
	/// the first flight builds the system and keeps the state Starfield. The next NavigateTo of the
	/// same system has reBuild true, so the system is rebuilt only when it has no bodies.
	/// </summary>
	private static void FlyToSystem(SystemData system) {
		if (GalaxyManager.state == GalaxyState.Starfield) {
			bool reBuild = (currentSystem == system) && !isFirstFlight;
			currentSystem = system;

			GameObject dstObj = OrbitCam.me.camDstObject.Equals(GalaxyManager.me.objStarfieldTarget1) ? GalaxyManager.me.objStarfieldTarget2 : GalaxyManager.me.objStarfieldTarget1;

			dstObj.transform.position = system.pos3D;

			//Update the list of TextTags
			RefreshTags();

			//Update the right panel
			mnuInfo2.Reload(InfoPage.System);

			if (!isFirstFlight) {
				if (!reBuild || SystemManager.bodies.Count == 0) {
					SystemManager.Build(system);
				}

				GalaxyManager.state = GalaxyState.TravellingToSystem;

				// Within 3 units a fresh system first flies to the target; its completion resets
				// to Starfield and calls FlyToSystem again. That second call has reBuild true, so
				// it takes the tween path, which plays 3 down to 1 through the same progress
				// handler.
				if (Vector3.Distance(OrbitCam.me.transform.position, system.pos3D) < 3) {
					if (!reBuild) {
						OrbitCam.SetTarget(dstObj, 4.0f, 2.0f, 20, null, delegate () {
							GalaxyManager.state = GalaxyState.Starfield;
							FlyToSystem(system);
						});
					}
					else {
						iTween.StopByName("OnFlyToSystem");
						iTween.ValueTo(GalaxyManager.me.gameObject, iTween.Hash(
							"name", "OnFlyToSystem",
							"from", 3f,
							"to", 1f,
							"time", 0.5f,
							"onUpdate", "OnTravellingToSystem",
							"onComplete", "OnArrivedAtSystem",
							"easeType", iTween.EaseType.easeOutCubic
						));
					}
				}
				else {
					OrbitCam.SetTarget(dstObj, 4.0f, 2.0f, 20, GalaxyManager.me.OnTravellingToSystem, GalaxyManager.me.OnArrivedAtSystem);
				}
			}
			else {
				SystemManager.Build(system);
				OrbitCam.SetTarget(dstObj, 4.0f, 2.0f, 20, null, GalaxyManager.me.OnNavigationDone);
				GalaxyManager.isFirstFlight = false;
			}
		}
		else {
			NativeAPI.LogDebug("FlyToSystem: Invalid state " + GalaxyManager.state);
		}
	}
	/// <summary>
	/// Two phases keyed on the reported distance. Dropping below 3 shows the system at 0.05 scale
	/// with planets collapsed and switches to ArrivingAtSystem. After that starfieldScale = (3 -
	/// dist) / 2: dist 3 gives 0, 2 gives 0.5, 1 gives 1.
	/// </summary>
	private void OnTravellingToSystem(float dist) {
		if (GalaxyManager.state == GalaxyState.TravellingToSystem) {
			if (dist < 3) {
				SystemManager.me.objSystem.gameObject.SetActive(true);
				SystemManager.me.objSystem.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
				SystemManager.me.objPlanets.transform.localScale = Vector3.zero;
				SystemManager.SetArrivalFactor(0);
				TagManager.ShowBodyTags(true);
				GalaxyManager.state = GalaxyState.ArrivingAtSystem;
			}
		}
		else if (GalaxyManager.state == GalaxyState.ArrivingAtSystem) {
			GalaxyManager.starfieldScale = (2.0f - (dist - 1)) * 0.5f;
			SystemManager.SetArrivalFactor(GalaxyManager.starfieldScale);
		}
	}
	private void OnArrivedAtSystem() {
		SystemManager.SetArrivalFactor(1f);
		SystemManager.UpdateOrbitRings(1f);
		GalaxyManager.state = GalaxyState.ArrivedAtSystem;
		GalaxyManager.NavigationDone();
	}
	private void OnNavigationDone() {
		GalaxyManager.NavigationDone();
	}

	/// <summary>
	/// ArrivedAtSystem plays a half-second tween from 1 to 0 toward the starfield. InSystem flies
	/// out to the system position and becomes LeavingSystem. In any other state the step completes
	/// at once, so extra ZoomOuts are harmless.
	/// </summary>
	private static void ZoomOut() {
		if (GalaxyManager.state == GalaxyState.ArrivedAtSystem) {
			iTween.StopByName("OnDepartingSystem");
			GalaxyManager.state = GalaxyState.DepartingSystem;
			TagManager.ShowBodyTags(false);
			iTween.ValueTo(GalaxyManager.me.gameObject, iTween.Hash(
				"name", "OnDepartingSystem",
				"from", 1f,
				"to", 0f,
				"time", 0.5f,
				"onUpdate", "OnDepartingSystemUpdate",
				"onComplete", "OnDepartingSystemComplete",
				"easeType", iTween.EaseType.easeOutCubic
			));
		}
		else if (GalaxyManager.state == GalaxyState.InSystem) {
			GalaxyManager.me.objStarfieldTarget1.transform.position = GalaxyManager.currentSystem.pos3D;
            zoomDist = OrbitCam.SetTarget(GalaxyManager.me.objStarfieldTarget1, 8000, 8000, 8000, GalaxyManager.me.OnLeavingBody, GalaxyManager.me.OnLeftBody);
			GalaxyManager.state = GalaxyState.LeavingSystem;
		}
		else {
			GalaxyManager.NavigationDone();
		}
	}

	/// <summary>
	/// Leaving uses dist / zoomDist without the 1 -, so with zoomDist 1000 and dist 250 the factor
	/// is 0.25, against 0.75 when entering.
	/// </summary>
	private void OnLeavingBody(float dist) {
		if (GalaxyManager.state == GalaxyState.LeavingSystem) {
			float factor = dist / zoomDist;
			SystemManager.SetInSystemFactor(factor);
		}
	}
	/// <summary>
	/// Undoes the reparenting done by FlyToBody, restores the 0.05 system scale used on arrival,
	/// and returns to ArrivedAtSystem. A following ZoomOut can therefore depart to the starfield.
	/// </summary>
	private void OnLeftBody() {
		SystemManager.SetInSystemFactor(0f);
		OrbitCam.ClearTarget();
		OrbitCam.me.cam.transform.parent = SystemManager.me.objSystem.transform;
		SystemManager.me.objSystem.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);

		GalaxyManager.me.cam3D.transform.parent = GalaxyManager.me.objStarfieldTarget1.transform;
		GalaxyManager.me.cam3D.transform.localScale = Vector3.one;
		OrbitCam.me.transform.position = GalaxyManager.me.objStarfieldTarget1.transform.position;
		OrbitCam.me.camAxis.transform.position = OrbitCam.me.cam.transform.position;

		OrbitCam.SetTarget(GalaxyManager.me.objStarfieldTarget1, 4, 2.0f, 20, null, null);
		if (SystemManager.orbitRing != null) SystemManager.CreateDiscreteOrbitRings(0.05f, 1f);
		GalaxyManager.state = GalaxyState.ArrivedAtSystem;
		GalaxyManager.NavigationDone();
	}

	/// <summary>
	/// The tween value runs from 1 to 0 and drives both starfieldScale and the arrival factor.
	/// </summary>
	private void OnDepartingSystemUpdate(float value) {
		GalaxyManager.starfieldScale = value;
		SystemManager.SetArrivalFactor(value);
	}
	private void OnDepartingSystemComplete() {
		SystemManager.SetArrivalFactor(1f);
		SystemManager.Clear();
		GalaxyManager.state = GalaxyState.Starfield;
		GalaxyManager.NavigationDone();
	}

    /// <summary>
    /// Written by the arrival and departure handlers and read every frame by Update to scale the
    /// orbit rings.
    /// </summary>
    public static float starfieldScale = 0f;
	public static float starfieldMultiplier = 50.0f;
	public static Vector4 starfieldTarget = Vector4.zero;

	public static List<TaggableData> waypoints = new List<TaggableData>();

	public void Update() {
		SystemManager.UpdateOrbitRings(GalaxyManager.starfieldScale);	
	}

	/// <summary>
	/// Advances the simulation each physics step, then moves either the spaceship or the orbit
	/// camera depending on flight mode.
	/// </summary>
	public void FixedUpdate() {
		SystemManager.UpdateSim();
		if (UIManager.me.flightMode) Spaceship.DoUpdate();
		else OrbitCam.DoUpdate();		
	}
}

/// <summary>
/// DoNavigation casts target by type: SystemData for FlyToSystem, StarData for FlyToStar,
/// PlanetData for FlyToPlanet; ZoomOut ignores it. A mismatched target throws InvalidCastException.
/// </summary>
public class NavigationAction {
	public ActionType type;
	public object target;

	public NavigationAction(ActionType type, object target = null) {
		this.type = type;
		this.target = target;
	}
}
