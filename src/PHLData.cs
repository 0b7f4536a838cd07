/*
 * Turns rows of a split catalogue CSV into the galaxy's systems, stars and planets. Import matches
 * the header cells against knownFields, then for each later row builds an array holding only the
 * known columns, in header order, and hands it with the matching formats to
 * ImportData.ImportFields, which collects results and errors in ImportData's shared lists. It runs
 * as a coroutine, yielding every rowsPerFrame rows so progress can be shown. Only after the last
 * row are the systems initialised and ImportData's lists published to GalaxyManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reads a catalogue in the layout of the Planetary Habitability Laboratory's exoplanet CSV: the
/// header row names the columns, each later row is one planet and its star.
/// </summary>
public class PHLData
{
	/// <summary>
	/// Rows handled between yields: with 25 data rows, progress is reported and a frame passes
	/// after rows 10 and 20, at 0.4 and 0.8.
	/// </summary>
	private const int rowsPerFrame = 10;

	/// <summary>
	/// The columns that ImportData.ImportFields knows, by their header name.
	/// </summary>
	private static readonly FieldFormat[] knownFields = new FieldFormat[]
	{
		new PlanetFieldFormat("P. Name", PlanetField.Name),
		new PlanetFieldFormat("P. Name Kepler", PlanetField.Name),
		new PlanetFieldFormat("P. Name KOI", PlanetField.Name),
		new PlanetFieldFormat("P. Zone Class", PlanetField.TempClass),
		new PlanetFieldFormat("P. Mass Class", PlanetField.MassClass),
		new PlanetFieldFormat("P. Composition Class", PlanetField.CompClass),
		new PlanetFieldFormat("P. Atmosphere Class", PlanetField.AtmosClass),
		new PlanetFieldFormat("P. Habitable Class", PlanetField.HabClass),
		new PlanetFieldFormat("P. Min Mass (EU)", PlanetField.MinMass),
		new PlanetFieldFormat("P. Mass (EU)", PlanetField.Mass),
		new PlanetFieldFormat("P. Max Mass (EU)", PlanetField.MaxMass),
		new PlanetFieldFormat("P. Radius (EU)", PlanetField.Radius),
		new PlanetFieldFormat("P. Density (EU)", PlanetField.Density),
		new PlanetFieldFormat("P. Gravity (EU)", PlanetField.Gravity),
		new PlanetFieldFormat("P. Esc Vel (EU)", PlanetField.EscVelocity),
		new PlanetFieldFormat("P. SFlux Min (EU)", PlanetField.SolarFluxMin),
		new PlanetFieldFormat("P. SFlux Mean (EU)", PlanetField.SolarFlux),
		new PlanetFieldFormat("P. SFlux Max (EU)", PlanetField.SolarFluxMax),
		new PlanetFieldFormat("P. Teq Min (K)", PlanetField.TempEqMin),
		new PlanetFieldFormat("P. Teq Mean (K)", PlanetField.TempEq),
		new PlanetFieldFormat("P. Teq Max (K)", PlanetField.TempEqMax),
		new PlanetFieldFormat("P. Ts Min (K)", PlanetField.TempSurfMin),
		new PlanetFieldFormat("P. Ts Mean (K)", PlanetField.TempSurf),
		new PlanetFieldFormat("P. Ts Max (K)", PlanetField.TempSurfMax),
		new PlanetFieldFormat("P. Surf Press (EU)", PlanetField.SurfacePressure),
		new PlanetFieldFormat("P. Mag", PlanetField.Mag),
		new PlanetFieldFormat("P. Appar Size (deg)", PlanetField.ApparentSize),
		new PlanetFieldFormat("P. Period (days)", PlanetField.Period),
		new PlanetFieldFormat("P. Sem Major Axis (AU)", PlanetField.SemiMajorAxis),
		new PlanetFieldFormat("P. Eccentricity", PlanetField.Ecc),
		new PlanetFieldFormat("P. Mean Distance (AU)", PlanetField.MeanDist),
		new PlanetFieldFormat("P. Inclination (deg)", PlanetField.Inc),
		new PlanetFieldFormat("P. Omega (deg)", PlanetField.Omega),
		new StarFieldFormat("S. Name", StarField.Name),
		new StarFieldFormat("S. Name HD", StarField.Name),
		new StarFieldFormat("S. Name HIP", StarField.Name),
		new StarFieldFormat("S. Constellation", StarField.Constellation),
		new StarFieldFormat("S. Type", StarField.Spectrum),
		new StarFieldFormat("S. Mass (SU)", StarField.Mass),
		new StarFieldFormat("S. Radius (SU)", StarField.Radius),
		new StarFieldFormat("S. Teff (K)", StarField.Temp),
		new StarFieldFormat("S. Luminosity (SU)", StarField.Luminosity),
		new StarFieldFormat("S. [Fe/H]", StarField.Metallicity),
		new StarFieldFormat("S. Age (Gyrs)", StarField.Age),
		new StarFieldFormat("S. Appar Mag", StarField.ApparentMag),
		new StarFieldFormat("S. Distance (pc)", StarField.Dist, ImportUnits.PC),
		new StarFieldFormat("S. RA (hrs)", StarField.RA, ImportUnits.Hrs),
		new StarFieldFormat("S. DEC (deg)", StarField.Dec, ImportUnits.Deg),
		new StarFieldFormat("S. Mag from Planet", StarField.PlanetMag),
		new StarFieldFormat("S. Size from Planet (deg)", StarField.PlanetSize),
		new StarFieldFormat("S. No. Planets", StarField.PlanetCount),
		new StarFieldFormat("S. No. Planets HZ", StarField.HabPlanetCount),
		new StarFieldFormat("S. Hab Zone Min (AU)", StarField.HabZoneMin),
		new StarFieldFormat("S. Hab Zone Max (AU)", StarField.HabZoneMax),
		new PlanetFieldFormat("P. HZD", PlanetField.HabZoneDist),
		new PlanetFieldFormat("P. HZC", PlanetField.HabZoneComp),
		new PlanetFieldFormat("P. HZA", PlanetField.HabZoneAtmos),
		new PlanetFieldFormat("P. HZI", PlanetField.HabZoneI),
		new PlanetFieldFormat("P. SPH", PlanetField.HabPrimary),
		new PlanetFieldFormat("P. Int ESI", PlanetField.ESIInternal),
		new PlanetFieldFormat("P. Surf ESI", PlanetField.ESISurface),
		new PlanetFieldFormat("P. ESI", PlanetField.ESI),
		new PlanetFieldFormat("S. HabCat", PlanetField.HabCat),
		new PlanetFieldFormat("P. Habitable", PlanetField.IsHabitable),
		new PlanetFieldFormat("P. Hab Moon", PlanetField.IsMoonHabitable),
		new PlanetFieldFormat("P. Confirmed", PlanetField.IsConfirmed),
		new PlanetFieldFormat("P. Disc. Method", PlanetField.DiscMethod),
		new PlanetFieldFormat("P. Disc. Year", PlanetField.DiscYear),
	};

	/// <summary>
	/// The coroutine of an import: rows[0] is the header, a column it does not know is left out.
	/// Each bad row's error line goes to onMessage (rows are numbered as lines of the file, the
	/// header being line 1), and the good rows are imported. A header with no known column ends
	/// in onError, and nothing is published.
	/// </summary>
	public static IEnumerator Import(List<string[]> rows, System.Action<float, string> onProgress, System.Action<string> onMessage, System.Action onComplete, System.Action<string> onError)
	{
		// Parallel lists: columns[k] is a header index and formats[k] its format. A header of X,
		// P. Name, S. Teff (K) gives columns 1 and 2.
		List<int> columns = new List<int>();
		List<FieldFormat> formats = new List<FieldFormat>();
		// Null or empty rows leave both lists empty and end in onError below.
		if(rows != null && rows.Count > 0)
		{
			string[] header = rows[0];
			for(int i = 0; i < header.Length; i++)
			{
				// The cell is trimmed, then compared exactly, case included; several headers can
				// map to the same field, as the three planet name columns do, and each is kept as
				// its own column.
				FieldFormat format = System.Array.Find(knownFields, f => f.name == header[i].Trim());
				if(format == null) continue;
				columns.Add(i);
				formats.Add(format);
			}
		}
		if(formats.Count == 0)
		{
			if(onError != null) onError("The data has no column of the exoplanet catalogue layout, nothing was imported");
			yield break;
		}

		// ImportData is reset only after the header passed, so a rejected header leaves both
		// ImportData and GalaxyManager as they were.
		ImportData.Reset();
		// total leaves out the header; with only a header the loop does not run, so no progress is
		// divided by zero.
		int total = rows.Count - 1;
		for(int r = 1; r < rows.Count; r++)
		{
			string[] row = rows[r];
			string[] fields = new string[columns.Count];
			bool blank = true;
			for(int c = 0; c < columns.Count; c++)
			{
				// A short row gives empty strings for missing cells; cells past the last known
				// column are ignored.
				fields[c] = columns[c] < row.Length ? row[columns[c]] : string.Empty;
				// A row is blank, and skipped without an error, when every known cell is
				// whitespace, even if unknown columns hold text.
				if(fields[c].Trim() != string.Empty) blank = false;
			}
			if(!blank && !ImportData.ImportFields(r + 1, fields, formats))
			{
				// The message is the last entry of ImportData.errors, which relies on ImportFields
				// adding one when it returns false.
				if(onMessage != null) onMessage(ImportData.errors[ImportData.errors.Count - 1]);
			}
			if(r % rowsPerFrame == 0)
			{
				if(onProgress != null) onProgress((float)r / total, string.Format("Importing {0} of {1}", r, total));
				yield return null;
			}
		}

		// Each system is initialised before the lists are published.
		foreach(SystemData system in ImportData.systems) system.Init();
		GalaxyManager.systems = ImportData.systems;
		GalaxyManager.stars = ImportData.stars;
		GalaxyManager.planets = ImportData.planets;
		// The first system in ImportData.systems becomes solSystem.
		GalaxyManager.solSystem = ImportData.systems[0];

		string summary = string.Format("Imported {0} systems, {1} stars, {2} planets ({3} rows with errors)", ImportData.systems.Count, ImportData.stars.Count, ImportData.planets.Count, ImportData.errors.Count);
		Debug.Log("PHLData.Import: " + summary);
		// A final report at 1 follows the last in-loop report, which only comes on a multiple of
		// rowsPerFrame.
		if(onProgress != null) onProgress(1, summary);
		if(onComplete != null) onComplete();
	}
}
