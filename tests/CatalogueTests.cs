using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The catalogue job: the import of the exoplanet CSV (GalaxyManager.ImportData through PHLData and
/// ImportData) and the look-ups of its stars.
/// </summary>
public class CatalogueTests
{
	// "P. Unknown" is a column of no known name: the importer must leave it out.
	const string header = "P. Name,P. Zone Class,P. Unknown,P. Mass (EU),S. Name,S. Name HD,S. Type,S. Distance (pc),S. RA (hrs),S. DEC (deg)\r\n";

	/// <summary>
	/// Starts the app, imports the rows under the header as the app does and answers the messages
	/// of the progress window.
	/// </summary>
	static string Import(string text)
	{
		App.Start();
		Assert.DoesNotContain(CSVReader.Import(text), row => row.Length == 1);
		bool done = false;
		GalaxyManager.ImportData(CSVReader.Import(text), () => done = true);
		PlayerLoop.Run(1f);
		Assert.True(done);
		return mnuProgress.me.txtMessages.text;
	}

	static StarData Star(string name)
	{
		return GalaxyManager.FindStar(new StarData { name = name });
	}

	[Fact]
	public void BundledCatalogueImportsAtStartWithSolFirst()
	{
		App.Start();

		Assert.True(App.Logged("Imported 13 systems, 13 stars, 24 planets (0 rows with errors)"));
		Assert.Equal(13, GalaxyManager.systems.Count);
		Assert.Equal(24, GalaxyManager.planets.Count);
		Assert.Same(GalaxyManager.systems[0], GalaxyManager.solSystem);
		Assert.Equal("Sol", GalaxyManager.solSystem.name);
		Assert.Equal(new[] { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" },
			GalaxyManager.solSystem.planets.Select(p => p.name));
		Assert.Equal(Vector3.zero, GalaxyManager.solSystem.pos3D);
		// Kepler-186's row has no position: the star list gives it.
		StarData kepler = Star("Kepler-186");
		Assert.Equal("19.9102", kepler.ra);
		Assert.Equal("43.9550", kepler.dec);
		Assert.Equal(177.6f, kepler.dist);
		Assert.Equal(kepler.pos3D, kepler.system.pos3D);
		Assert.NotEqual(Vector3.zero, kepler.pos3D);
		Assert.Equal(StarClass.K, Star("Pollux").starCls);
		Assert.Equal(StarClass.G, Star("109 Psc").starCls);
	}

	[Fact]
	public void StarsAreFoundByNameAndNearSolNearestFirst()
	{
		App.Start();

		Assert.Same(GalaxyManager.stars.First(s => s.name == "Proxima Cen"), Star("Proxima Cen"));
		Assert.Null(Star("Kepler"));
		// Within 7 pc of Sol (positions are parsecs over galaxyPosScale).
		float r = 7f / GalaxyManager.galaxyPosScale;
		List<StarData> near = GalaxyManager.starsTree.Top.GetNodesBySqrMagnitude(Vector3.zero, r * r, 10);
		Assert.Equal(new[] { "Sol", "Proxima Cen", "Gliese 581", "Gliese 667 C" }, near.Select(s => s.name));
		Assert.Equal(new[] { "Sol", "Proxima Cen" }, GalaxyManager.starsTree.Top.GetNodesBySqrMagnitude(Vector3.zero, r * r, 2).Select(s => s.name));
		Assert.Null(GalaxyManager.starsTree.Top.GetNodesBySqrMagnitude(new Vector3(50, 50, 50), 1f, 10));
		// A tree that splits (one star a node) and holds stars outside its cube answers the same.
		Octree tree = new Octree(-0.5f, -0.5f, -0.5f, 0.5f, 0.5f, 0.5f, 1);
		foreach (StarData star in GalaxyManager.stars)
		{
			tree.AddNode(star.pos3D, star);
		}
		Assert.Equal(near, tree.Top.GetNodesBySqrMagnitude(Vector3.zero, r * r, 10));
		Assert.Equal(GalaxyManager.stars.Count, tree.Top.GetNodesBySqrMagnitude(Vector3.zero, 1e6f, 0).Count);
	}

	[Fact]
	public void ConvertersReadUnitsAndTheClassIsTheFirstLetterOfTheType()
	{
		StarFieldFormat raDeg = new StarFieldFormat("S. RA (deg)", StarField.RA, ImportUnits.Deg);
		StarFieldFormat decDeg = new StarFieldFormat("S. DEC (deg)", StarField.Dec, ImportUnits.Deg);
		StarFieldFormat dist = new StarFieldFormat("S. Distance (ly)", StarField.Dist, ImportUnits.LY);

		Assert.Equal(1f, ImportData.StrToFloat(dist, "3.26156"), 4);
		Assert.Equal(2012, ImportData.StrToInt(dist, "2012.7"));
		// The catalogue's dot is read as a decimal point under a locale with a decimal comma.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		Assert.Equal(1f, ImportData.StrToFloat(dist, "3.26156"), 4);
		Assert.Equal(2012, ImportData.StrToInt(dist, "2012.7"));
		System.Globalization.CultureInfo.CurrentCulture = culture;
		Assert.True(ImportData.StrToBool(dist, "1"));
		Assert.False(ImportData.StrToBool(dist, "2"));
		Assert.Equal(StarClass.K, ImportData.StrToStarClass(dist, "K0IIIb"));
		Assert.Equal(StarClass.G, ImportData.StrToStarClass(dist, "G5IVa"));
		Assert.Equal(StarClass.M, ImportData.StrToStarClass(dist, "m5.5Ve"));
		Assert.Equal(StarClass.Other, ImportData.StrToStarClass(dist, "DA2"));
		Assert.Equal(PlanetDiscMethod.Transit, ImportData.StrToPlanetDiscMethod(dist, "Primary Transit"));
		Assert.Equal(PlanetCompClass.RockyWater, ImportData.StrToPlanetCompClass(dist, "Rocky-Water"));
		Assert.Equal("14h 39m 36.0s", ImportData.StrToRAHMS(raDeg, "219.9"));
		Assert.Equal("-60° 50' 02.0\"", ImportData.StrToDecHMS(decDeg, "-60.8339"));
		// The texts that the degree columns give place a star where decimal hours and degrees do.
		StarData text = new StarData { ra = "14h 39m 36.0s", dec = "-60° 50' 02.0\"", dist = 1.34f };
		StarData number = new StarData { ra = "14.66", dec = "-60.8339", dist = 1.34f };
		Assert.True((text.pos3D - number.pos3D).magnitude < 1e-6f);
		Assert.Equal(1.34f / GalaxyManager.galaxyPosScale, number.pos3D.magnitude, 5);
		// Right ascension is in hours: 6h is a quarter turn from 0h, 12h at -45° is 135° from it
		// (chords of the unit sphere: parsecs over galaxyPosScale).
		float d = GalaxyManager.galaxyPosScale;
		Vector3 zero = new StarData { ra = "0", dec = "0", dist = d }.pos3D;
		Assert.Equal(1.41421f, Vector3.Distance(zero, new StarData { ra = "6h 00m 00.0s", dec = "0", dist = d }.pos3D), 4);
		Assert.Equal(1.84776f, Vector3.Distance(zero, new StarData { ra = "12", dec = "-45° 00' 00.0\"", dist = d }.pos3D), 4);
	}

	[Fact]
	public void MissingPositionOrDistanceIsFilledFromTheStarList()
	{
		string messages = Import(header
			+ "Alpha Cen Bb,,,,Alpha Cen (AB),,G2V,,,\r\n"
			+ "Kepler-452 b,,,,Kepler-452,,G2V,430,,\r\n"
			+ "Pollux b,,,,Pollux,,K0IIIb,,7.7553,28.0261\r\n"
			+ "Lost b,,,,Lost,,G2V,,5,5\r\n");

		StarData alpha = Star("Alpha Cen (AB)");
		Assert.Equal(new[] { "14.6600", "-60.8339" }, new[] { alpha.ra, alpha.dec });
		Assert.Equal(1.34f, alpha.dist);
		// A distance that the row gives stays; only what is missing is filled.
		StarData kepler = Star("Kepler-452");
		Assert.Equal(430f, kepler.dist);
		Assert.Equal("19.7367", kepler.ra);
		Assert.Equal(10.36f, Star("Pollux").dist);
		// Not in the list: no distance, so no position and no star.
		Assert.Null(Star("Lost"));
		Assert.Equal("Line 5: Star 'Lost' has no position", messages);
	}

	[Fact]
	public void RowsOfOneStarJoinOneSystem()
	{
		Import(header
			+ "\"Tau Ceti \"\"e\"\"\",Warm,,3.9,Tau Ceti,HD 10700,G8V,3.65,1.7345,-15.9375\r\n"
			+ "Tau Ceti f,Cold,x,6.7,Tau Ceti,HD 10700,G8V,3.65,1.7345,-15.9375\r\n"
			+ "\"Gliese 876 b, c\",Cold,,,Gliese 876,,M4V,4.67,22.9615,-14.2637\r\n\r\n");

		Assert.Equal(3, GalaxyManager.systems.Count);
		StarData tau = Star("Tau Ceti");
		SystemData system = tau.system;
		Assert.Equal(new[] { "Tau Ceti \"e\"", "Tau Ceti f" }, system.planets.Select(p => p.name));
		Assert.Equal(system.planets, tau.planets);
		Assert.All(tau.planets, p => Assert.Same(tau, p.star));
		Assert.All(tau.planets, p => Assert.Same(system, p.system));
		Assert.Equal(new[] { tau }, system.stars);
		Assert.Equal("Tau Ceti", system.name);
		Assert.Equal(tau.pos3D, system.pos3D);
		Assert.Equal(new[] { "HD 10700" }, tau.names);
		Assert.Equal(6.7f, tau.planets[1].mass);
		Assert.Equal(PlanetTempClass.Cold, tau.planets[1].tempCls);
		Assert.Equal("Gliese 876 b, c", Star("Gliese 876").planets.Single().name);
	}

	[Fact]
	public void BadRowsAreReportedByLineAndGoodRowsImport()
	{
		string messages = Import(header
			+ "Good b,Warm,,5,Good,,G2V,10,1,1\r\n"
			+ "Heavy b,Warm,,{abc},Heavy,,K1V,11,2,2\r\n"
			+ "Tepid b,Lukewarm,,5,Tepid,,M1V,12,3,3\r\n"
			+ "Orphan b,Warm,,5,,,G2V,13,4,4\r\n");

		Assert.Equal("Line 3: P. Mass (EU) Cannot convert '{abc}' to float\n"
			+ "Line 4: P. Zone Class Unrecognised temperature class 'Lukewarm'\n"
			+ "Line 5: Star has no name", messages);
		// A bad value leaves its default; only the row that cannot make a body is left out.
		Assert.Equal(new[] { "Sol", "Good", "Heavy", "Tepid" }, GalaxyManager.stars.Select(s => s.name));
		Assert.Equal(0f, Star("Heavy").planets[0].mass);
		Assert.Equal(PlanetTempClass.Undefined, Star("Tepid").planets[0].tempCls);
		Assert.True(App.Logged("Imported 4 systems, 4 stars, 11 planets (3 rows with errors)"));
	}

	[Fact]
	public void HeaderOfAnotherLayoutImportsNothing()
	{
		foreach (string text in new[] { "Name,Mass,Radius\nKepler-7 b,0.43,1.48\n", "" })
		{
			Import(text);

			Assert.Contains("no column of the exoplanet catalogue layout", mnuProgress.me.txtCaption.text);
			Assert.Equal(13, GalaxyManager.stars.Count);
			Assert.NotNull(Star("Kepler-186"));
		}
	}
}
