/*
 * Turns rows of a star and planet catalogue into linked StarData, PlanetData and SystemData
 * objects held in static lists. Reset must run first: it creates the lists, loads the fallback
 * star stats table once, and seeds the Sun's system with eight planets. Each ImportFields call
 * then maps one row's cells through a list of FieldFormat columns, converting text with the StrTo
 * helpers, which record problems in a per-row buffer instead of throwing. Rows naming an already
 * known star add their planet to that star's system, and rows with any logged problem are
 * summarised in errors.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImportData
{
	/// <summary>
	/// Created fresh by Reset and null before its first call, so ImportFields needs Reset to have
	/// run.
	/// </summary>
	public static List<StarData> stars;
	public static List<SystemData> systems;
	public static List<PlanetData> planets;
	/// <summary>
	/// Collects one summary per failing row across all ImportFields calls until Reset clears it.
	/// </summary>
	public static List<string> errors = new List<string>();
	/// <summary>
	/// Messages for the row being imported; ImportFields clears it at the start and folds it into
	/// errors at the end.
	/// </summary>
	static List<string> errorLine = new List<string>();
	/// <summary>
	/// Counts rows whose star needed fallback stats but had no entry in starStats.
	/// </summary>
	public static int starStatsMissing = 0;
	/// <summary>
	/// Fallback stats keyed by star name with "(AB)" removed; each value holds RA, Dec and distance
	/// text, in that order. Loaded once and kept across resets.
	/// </summary>
	public static Dictionary<string,string[]> starStats = new Dictionary<string,string[]>();

	/// <summary>
	/// Adds to the current row's buffer only, prefixed with the column name; nothing reaches errors
	/// until ImportFields finishes the row.
	/// </summary>
	public static void LogError(FieldFormat field, string msg)
	{
		errorLine.Add(field.name+" "+msg);
	}
	public static float StrToFloat(FieldFormat format, string value, float defaultValue = 0)
	{
		// Empty text counts as missing: the default comes back and no error is logged. The same
		// check opens the other numeric and class parsers.
		if(value == null || value == string.Empty) return defaultValue;
		
		try
		{
			// The catalogue's decimal separator is a dot, whatever the machine's locale.
			float num = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			// Light-year columns are divided by SpaceMath.ParsecsToLY; parsecs and every other
			// unit, Deg and Hrs included, return the parsed number unchanged. Text such as "n/a"
			// throws in the parse and lands in the catch below.
			switch(format.units) 
			{
			case ImportUnits.PC: return num;
			case ImportUnits.LY: return num/SpaceMath.ParsecsToLY;
			default: return num;
			}
		}
		catch
		{
			LogError(format,"Cannot convert '"+value+"' to float");
			return defaultValue;
		}
	}
	
	public static int StrToInt(FieldFormat format, string value, int defaultValue = 0)
	{
		if(value == null || value == string.Empty) return defaultValue;
		
		try
		{
			// Parsed as a float and truncated toward zero, so "3.7" gives 3, "-2.9" gives -2, and
			// "2015.0" is accepted.
			return (int)float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch
		{
			LogError(format,"Cannot convert '"+value+"' to int");
			return defaultValue;
		}
	}
	public static bool StrToBool(FieldFormat format, string value, bool defaultValue = false)
	{
		if(value == null || value == string.Empty) return defaultValue;
		
		try
		{
			int num;
			// Only 1 and 0 map to true and false; another integer such as "2" falls through to
			// bool.Parse, which throws, so it is logged and the default returned.
			if(int.TryParse(value, out num))
			{
				if(num == 1) return true;
				else if(num == 0) return false;
			}
			// bool.Parse accepts "true" or "false" in any letter case.
			return bool.Parse(value);
		}
		catch
		{
			LogError(format,"Cannot convert '"+value+"' to bool");
			return defaultValue;
		}
	}
	
	public static PlanetMassClass StrToPlanetMassClass(FieldFormat format, string value)
	{
		if(value == null || value == string.Empty) return PlanetMassClass.Undefined;
		// Matching is case-insensitive through ToLower, so "Terran" and "TERRAN" both give Terran;
		// the class parsers below work the same way.
		switch(value.ToLower())
		{
		case "mercurian": return PlanetMassClass.Mercurian;
		case "subterran": return PlanetMassClass.Subterran;
		case "terran": return PlanetMassClass.Terran;
		case "superterran": return PlanetMassClass.Superterran;
		case "jovian": return PlanetMassClass.Jovian;
		case "neptunian": return PlanetMassClass.Neptunian;
		case "":          return PlanetMassClass.Undefined;
		}
		// Unknown text is logged against the column but still yields Undefined, so the row carries
		// on.
		LogError(format,"Unrecognised mass classs '"+value+"'");
		return PlanetMassClass.Undefined;
	}
	
	public static PlanetHabClass StrToPlanetHabClass(FieldFormat format, string value)
	{
		if(value == null || value == string.Empty) return PlanetHabClass.Undefined;
		switch(value.ToLower())
		{
		case "hypopsychroplanet": return PlanetHabClass.Hypopsychroplanet;
		case "psychroplanet": return PlanetHabClass.Psychroplanet;
		case "mesoplanet": return PlanetHabClass.Mesoplanet;
		case "thermoplanet": return PlanetHabClass.Thermoplanet;
		case "hyperthermoplanet": return PlanetHabClass.Hyperthermoplanet;
		case "non-habitable": return PlanetHabClass.NonHabitable;
		case "":          return PlanetHabClass.Undefined;
		}
		LogError(format,"Unrecognised habitability classs '"+value+"'");
		return PlanetHabClass.Undefined;
	}
	
	public static PlanetTempClass StrToPlanetTempClass(FieldFormat format, string value)
	{
		if(value == null || value == string.Empty) return PlanetTempClass.Undefined;
		switch(value.ToLower())
		{
		case "hot": return PlanetTempClass.Hot;
		case "warm": return PlanetTempClass.Warm;
		case "cold": return PlanetTempClass.Cold;
		case "":          return PlanetTempClass.Undefined;
		}
		LogError(format,"Unrecognised temperature class '"+value+"'");
		return PlanetTempClass.Undefined;
	}
	
	public static PlanetAtmosClass StrToPlanetAtmosClass(FieldFormat format, string value)
	{
		if(value == null || value == string.Empty) return PlanetAtmosClass.Undefined;
		switch(value.ToLower())
		{
		case "metals-rich": return PlanetAtmosClass.MetalsRich;
		case "hydrogen-rich": return PlanetAtmosClass.HydrogenRich;
		case "no-atmosphere": return PlanetAtmosClass.NoAtmosphere;
		case "":          return PlanetAtmosClass.Undefined;
		}
		LogError(format,"Unrecognised atmosphere class '"+value+"'");
		return PlanetAtmosClass.Undefined;
	}
	
	public static PlanetCompClass StrToPlanetCompClass(FieldFormat format, string value)
	{
		if(value == null || value == string.Empty) return PlanetCompClass.Undefined;
		switch(value.ToLower())
		{
		case "gas": return PlanetCompClass.Gas;
		case "rocky-iron": return PlanetCompClass.RockyIron;
		case "rocky-water": return PlanetCompClass.RockyWater;
		case "water-gas": return PlanetCompClass.WaterGas;
		case "iron": return PlanetCompClass.Iron;
		case "":          return PlanetCompClass.Undefined;
		}
		LogError(format,"Unrecognised composition class '"+value+"'");
		return PlanetCompClass.Undefined;
	}
	
	public static PlanetDiscMethod StrToPlanetDiscMethod(FieldFormat format, string value)
	{
		if(value == null || value == string.Empty) return PlanetDiscMethod.Undefined;
		value = value.ToLower();
		
		// Substring tests run in this order and the first hit wins: "Primary Transit" gives
		// Transit, and text mentioning both transit and ttv is classed as Transit, not TTV.
		if(value.Contains("transit"))return PlanetDiscMethod.Transit;
		if(value.Contains("radial velocity"))return PlanetDiscMethod.RadialVelocity;
		if(value.Contains("microlensing"))return PlanetDiscMethod.MicroLensing;
		if(value.Contains("imaging"))return PlanetDiscMethod.Imaging;
		if(value.Contains("pulsar timing"))return PlanetDiscMethod.PulsarTiming;
		if(value.Contains("ttv"))return PlanetDiscMethod.TTV;
		if(value.Contains("astrometry"))return PlanetDiscMethod.Astrometry;
		if(value == "")return PlanetDiscMethod.Undefined;
		
		LogError(format,"Unrecognised discovery method '"+value+"'");
		return PlanetDiscMethod.Undefined;
	}
	
	/// <summary>
	/// The class is the first letter of the spectral type, so "G5IVa" is G and "K0IIIb" is K.
	/// </summary>
	public static StarClass StrToStarClass(FieldFormat format, string value)
	{
		if(value == null || value == string.Empty) return StarClass.Undefined;
		// Only the first character counts; anything but A, B, F, G, K or M, such as "O9V" or
		// "DA2", becomes Other without an error. ImportFields passes trimmed text, so a leading
		// space cannot hide the letter.
		value = value.Substring(0, 1).ToLower();
		
		if(value.Contains("a")) return StarClass.A;
		if(value.Contains("b")) return StarClass.B;
		if(value.Contains("f")) return StarClass.F;
		if(value.Contains("g")) return StarClass.G;
		if(value.Contains("k")) return StarClass.K;
		if(value.Contains("m")) return StarClass.M; 
		return StarClass.Other;
	}
	
	public static string StrToRAHMS(FieldFormat format, string value)
	{
		try
		{
			// Degrees go through StrToFloat and RA_DegToHMS; Hrs text is returned as given,
			// unchecked. Any other unit reaches the error below and returns empty.
			if(format.units == ImportUnits.Deg)
			{
				// A bad number is logged by StrToFloat and becomes 0 degrees, so this path returns
				// the position for 0 rather than empty.
				float ra = StrToFloat(format,value,0);
				return SpaceMath.RA_DegToHMS(ra);
			}
			else if(format.units == ImportUnits.Hrs)
			{
				return value;
			}
		}
		catch{}
		
		// An empty result is what makes ImportFields fetch the position from starStats instead.
		LogError(format,"invalid right ascension, cannot calculate position");
		return string.Empty;
	}
	
	public static string StrToDecHMS(FieldFormat format, string value)
	{
		try
		{
			// Same unit handling as StrToRAHMS, with Dec_DegToHMS for degrees; here the error is
			// logged on both the unknown-unit and the exception path.
			if(format.units == ImportUnits.Deg)
			{
				float dec = StrToFloat(format,value,0);
				return SpaceMath.Dec_DegToHMS(dec);
			}
			else if(format.units == ImportUnits.Hrs)
			{
				return value;
			}
			
			LogError(format,"invalid declination, cannot calculate position");
			return string.Empty;
		}
		catch
		{
			LogError(format,"invalid declination, cannot calculate position");
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Imports one catalogue row: row[i] is read with formats[i], and index is used only in
	/// messages. Adding the star and planet depends only on the two isValid calls; the false return
	/// only means a message was logged for the row.
	/// </summary>
	public static bool ImportFields(int index, string[] row, List<FieldFormat> formats)
	{
		// The buffer is shared by all rows, so it is emptied before this row's conversions log
		// into it.
		errorLine.Clear();
		// Each row describes one planet and its host star; both start blank and only non-empty
		// cells overwrite their defaults.
		StarData star = new StarData();
		PlanetData planet = new PlanetData();
		for(int i=0;i<row.Length;i++)
		{
			string value = row[i].Trim();
			
			// Empty cells are skipped: the field keeps its default and no valueSet flag or error
			// is recorded.
			if(value == null || value == string.Empty) continue;
			// Extra trailing cells go only to the Unity log; they are not added to errorLine and
			// do not make the row fail.
			if(i >= formats.Count)
			{
				Debug.Log(string.Format("Row {0} has too many fields. Expected {1}, found {2}: {3}",index,formats.Count,i+1,value));
				continue;
			}
			FieldFormat format = formats[i];
			// Any format that is not a PlanetFieldFormat is cast to StarFieldFormat, so formats
			// must hold only these two subclasses; for a bare FieldFormat the cast gives null and
			// reading field throws.
			if(format is PlanetFieldFormat)
			{
				switch((format as PlanetFieldFormat).field)
				{
				// The first Name cell fills name while it is still empty; later Name cells are
				// appended to names.
				case PlanetField.Name:
					if(value.Length > 0)
					{
						if(planet.name==string.Empty) planet.name = value;
						else planet.names.Add(value);
					}
					break;
				// Each class field sets its valueSet flag whenever the cell had text, even when
				// the parser logged it as unrecognised and stored Undefined.
				case PlanetField.TempClass:		planet.tempCls  = StrToPlanetTempClass    (format,value); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.TempClass;  break;
				case PlanetField.MassClass:		planet.massCls  = StrToPlanetMassClass    (format,value); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.MassClass;  break;
				case PlanetField.HabClass:		planet.habCls   = StrToPlanetHabClass     (format,value); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.HabClass;   break;
				case PlanetField.AtmosClass:	planet.atmosCls = StrToPlanetAtmosClass   (format,value); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.AtmosClass; break;
				case PlanetField.CompClass:		planet.compCls  = StrToPlanetCompClass    (format,value); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.CompClass;  break;
				// Only mass, radius, surface temperature, period, semi-major axis, eccentricity,
				// inclination and omega also set a valueSet flag; the other numbers are stored
				// alone, so a 0 there cannot be told apart from a missing cell.
				case PlanetField.MinMass:		planet.minMass  = StrToFloat              (format,value,0); break;
				case PlanetField.Mass:			planet.mass  = StrToFloat              (format,value,0);if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.Mass;      break;
				case PlanetField.MaxMass:		planet.maxMass  = StrToFloat              (format,value,0); break;
				case PlanetField.Radius:		planet.radius  = StrToFloat              (format,value,0); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.Radius;    break;
				case PlanetField.Density:		planet.density  = StrToFloat              (format,value,0); break;
				case PlanetField.Gravity:		planet.gravity  = StrToFloat              (format,value,0); break;
				case PlanetField.EscVelocity:	planet.escVelocity  = StrToFloat              (format,value,0); break;
				case PlanetField.SolarFluxMin:	planet.solarFluxMin  = StrToFloat              (format,value,0); break;
				case PlanetField.SolarFlux:		planet.solarFlux  = StrToFloat              (format,value,0); break;
				case PlanetField.SolarFluxMax:	planet.solarFluxMax  = StrToFloat              (format,value,0); break;
				case PlanetField.TempEqMin:		planet.tempEqMin  = StrToFloat              (format,value,0); break;
				case PlanetField.TempEq:		planet.tempEq  = StrToFloat              (format,value,0); break;
				case PlanetField.TempEqMax:		planet.tempEqMax  = StrToFloat              (format,value,0); break;
				case PlanetField.TempSurfMin:	planet.tempSurfMin  = StrToFloat              (format,value,0); break;
				case PlanetField.TempSurf:		planet.tempSurf  = StrToFloat              (format,value,0); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.TempSurf;    break;
				case PlanetField.TempSurfMax:	planet.tempSurfMax  = StrToFloat              (format,value,0); break;
				case PlanetField.SurfacePressure: planet.surfPressure  = StrToFloat              (format,value,0); break;
				case PlanetField.Mag:			planet.mag  = StrToFloat              (format,value,0); break;
				case PlanetField.ApparentSize:	planet.appSize  = StrToFloat              (format,value,0); break;
				case PlanetField.Period:		planet.period  = StrToFloat              (format,value,0); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.period;    break;
				case PlanetField.SemiMajorAxis:	planet.semiMajorAxis  = StrToFloat              (format,value,0); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.SemiMajorAxis;    break;
				case PlanetField.Ecc:			planet.ecc  = StrToFloat              (format,value,0); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.Ecc;    break;
				case PlanetField.MeanDist:		planet.meanDist  = StrToFloat              (format,value,0); break;
				case PlanetField.Inc:			planet.inc  = StrToFloat              (format,value,0); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.Inc;    break;
				case PlanetField.Omega:			planet.omega  = StrToFloat              (format,value,0); if(value!=null && value!=string.Empty) planet.valueSet |= PlanetValueSet.Omega;    break;
				case PlanetField.HabZoneDist:	planet.habZoneDist  = StrToFloat              (format,value,0); break;
				case PlanetField.HabZoneComp:	planet.habZoneComp  = StrToFloat              (format,value,0); break;
				case PlanetField.HabZoneAtmos:	planet.habZoneAtmos  = StrToFloat              (format,value,0); break;
				case PlanetField.HabZoneI:		planet.habZoneI  = StrToFloat              (format,value,0); break;
				case PlanetField.HabPrimary:	planet.habPrimary  = StrToFloat              (format,value,0); break;
				case PlanetField.ESIInternal:	planet.esiInternal  = StrToFloat              (format,value,0); break;
				case PlanetField.ESISurface:	planet.esiSurf  = StrToFloat              (format,value,0); break;
				case PlanetField.ESI:			planet.esi  = StrToFloat              (format,value,0); break;
				case PlanetField.HabCat:		planet.habCat  = StrToFloat              (format,value,0); break;
				// Booleans accept 1, 0, true or false; anything else logs an error and leaves
				// false.
				case PlanetField.IsHabitable:	planet.isHabitable  = StrToBool              (format,value,false); break;
				case PlanetField.IsMoonHabitable:planet.isMoonHabitable  = StrToBool              (format,value,false); break;
				case PlanetField.IsConfirmed:	planet.isConfirmed      = StrToBool              (format,value,false); break;
				// Year text goes through float parsing, so "2014.0" is accepted as 2014.
				case PlanetField.DiscYear:		planet.discYear  = StrToInt              (format,value,0); break;
				// Unrecognised methods are logged and stored as Undefined.
				case PlanetField.DiscMethod:	planet.discMethod = StrToPlanetDiscMethod  (format,value); break;
				default: LogError(format,"Unrecognised field"); break;
				}
			}
			else 
			{
				switch((format as StarFieldFormat).field)
				{
				case StarField.Name:
					if(value.Length > 0) 
					{
						if(star.name==string.Empty) star.name = value;
						else star.names.Add(value);
					}
					break;
				case StarField.Constellation:	star.constellation = value; break;
				// The raw spectrum text is kept alongside the class taken from its first letter.
				case StarField.Spectrum:		star.spectrum = value; star.starCls = StrToStarClass(format,value); break; 
				case StarField.Mass:			star.mass       = StrToFloat(format,value,0); break;
				case StarField.Radius:			star.radius	   = StrToFloat(format,value,0); break;
				case StarField.Temp:			star.temp       = StrToFloat(format,value,0); break;
				case StarField.Luminosity:		star.luminosity = StrToFloat(format,value,0); break;
				case StarField.Metallicity:		star.metallicity = StrToFloat(format,value,0); break;
				case StarField.Age:				star.age        = StrToFloat(format,value,0); break;
				case StarField.ApparentMag:		star.appMag     = StrToFloat(format,value,0); break;
				case StarField.Dist:			star.dist       = StrToFloat(format,value,0); break;
				// An empty RA or Dec result sends the star to the starStats lookup after the loop.
				case StarField.RA:				star.ra         = StrToRAHMS(format,value); break;
				case StarField.Dec:				star.dec        = StrToDecHMS(format,value); break;
				case StarField.PlanetMag:		star.planetMag  = StrToFloat(format,value,0); break;
				case StarField.PlanetSize:		star.planetSize = StrToFloat(format,value,0); break;
				case StarField.HabZoneMin:		star.habZoneMin = StrToFloat(format,value,0); break;
				case StarField.HabZoneMax:		star.habZoneMax = StrToFloat(format,value,0); break;
				// Planet count columns are accepted but their values are discarded, with no error.
				case StarField.PlanetCount:		break;
				case StarField.HabPlanetCount:	break;
				default: LogError(format,"Unrecognised field"); break;
				}
			}
		}
		// Fallback runs when distance is 0 (Sol excepted) or RA or Dec is empty. Example: a row
		// with RA and Dec but no distance keeps its own RA and Dec and takes only stats[2].
		if((star.dist == 0 && star.name != "Sol") || star.ra == string.Empty || star.dec ==string.Empty)
		{
			// Keys are built the same way in Reset, so "X (AB)" finds the entry stored for "X".
			if(starStats.ContainsKey(star.name.Replace("(AB)",string.Empty).Trim()))
			{
				string[] stats = starStats[star.name.Replace("(AB)",string.Empty).Trim()];
				// The stats RA is used as hours, so the Hrs format passes it through unchanged;
				// the Dec line also uses Hrs, so its text is kept as given.
				if(star.ra == string.Empty)   star.ra   = StrToRAHMS(new StarFieldFormat("S. RA (hrs)",StarField.RA,ImportUnits.Hrs),stats[0]);
				if(star.dec == string.Empty)  star.dec  = StrToDecHMS(new StarFieldFormat("S. DEC (deg)",StarField.Dec,ImportUnits.Hrs),stats[1]);
				// Only fields still missing are filled; values read from the row are never
				// overwritten.
				if(star.dist == 0) star.dist = StrToFloat(new StarFieldFormat("S. Distance (pc)",StarField.Dist,ImportUnits.PC),stats[2]);
				// If the stats distance is also empty or zero, the star is given 500 light years
				// through LYToParsecs and a note records it.
				if(star.dist == 0) 
				{
					star.dist = SpaceMath.LYToParsecs*500f;
					star.notes.Add("Distance not provided, assigned 500LY");
				}
			}
			else
			{
				// A star absent from starStats keeps its missing values and is left to the isValid
				// checks below.
				starStatsMissing++;
			}
		}
		// Both objects validate into the same row buffer; they are linked and stored only if both
		// pass.
		if(star.isValid(ref errorLine) && planet.isValid(ref errorLine)) 
		{
			// Stars are matched by exact name, so several rows for one star share one StarData and
			// SystemData; a later row's star is dropped, so the first row's star values stand. Sol
			// from Reset is matched this way too.
			StarData prevStar = stars.Find(s => (s.name==star.name));
			if(prevStar == null)
			{
				// First row for this star: a new system is created holding the star and this
				// planet.
				SystemData system = new SystemData();
				system.AddStar(star);		
				system.AddPlanet(planet);		
				systems.Add(system);
				star.system = system;
				stars.Add(star);
				star.AddPlanet(planet);
			}
			else 
			{
				prevStar.system.AddPlanet(planet);
				prevStar.AddPlanet(planet);
			}
			// Each accepted planet goes into planets, whether its star is new or known.
			planets.Add(planet);
		}
		
		if(errorLine.Count>0)
		{
			errors.Add(string.Format("Line {0}: {1}",index,string.Join(", ",errorLine.ToArray())));
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Starts a new import: clears errors and the counter, replaces the three lists and rebuilds
	/// the Sun's system. It must run before ImportFields.
	/// </summary>
	public static void Reset()
	{
		errors.Clear();
		errorLine.Clear();
		starStatsMissing = 0;
		stars = new List<StarData>();
		planets = new List<PlanetData>();
		systems = new List<SystemData>();
		// starStats is loaded from GalaxyManager.me.starStatsData on the first Reset only and
		// reused afterwards.
		if(starStats.Count == 0)
		{
			var data = CSVReader.Import(GalaxyManager.me.starStatsData.text);
			// Starts at 1 to skip the CSV header row.
			for(int i=1;i<data.Count;i++)
			{
				var row = data[i];
				// Only rows with exactly four columns (name, RA, Dec, distance) are used; others
				// are skipped silently.
				if(row.Length == 4)
				{
					string key = row[0].Replace("(AB)",string.Empty).Trim();
					// On a duplicate name the first entry is kept and the repeat is only logged.
					if(!starStats.ContainsKey(key)) starStats.Add(key, new string[]{row[1].Trim(),row[2].Trim(),row[3].Trim()});
					else NativeAPI.LogDebug(string.Format("GalaxyManager.ImportData: star stat {0} already exists",row[0]));
				}
			}
			NativeAPI.LogDebug(string.Format("GalaxyManager.ImportData: Loaded {0} star stats",starStats.Count));
		}
		
		// The Sun's system is added first, so it is systems[0] and Sol is stars[0] after every
		// Reset.
		SystemData pSystem = new SystemData();
		systems.Add(pSystem);
		
		StarData pStar = new StarData();
		// Sol is a normal entry in stars, so catalogue rows naming Sol attach their planets to
		// this star, and ImportFields exempts it from the zero-distance fallback.
		pStar.Predefine("Sol","StarG", StarClass.G, 1, 1, "G2V", 5778, 1, 1.22e-2f, 4.6f, 0.75f,1.25f);
		pSystem.AddStar(pStar);
		stars.Add(pStar);
		
		PlanetData mercury = new PlanetData();
		// Masses and radii are written relative to Jupiter and scaled by the SpaceMath Jupiter
		// multipliers; Jupiter's own entry uses 1.
		mercury.Predefine ("Mercury", "Mercury", PlanetTempClass.Hot, PlanetMassClass.Mercurian, PlanetHabClass.NonHabitable, PlanetAtmosClass.NoAtmosphere, PlanetCompClass.RockyIron,
		                   0.000174f*SpaceMath.JupiterMassMult, 
		                   0.034117f*SpaceMath.JupiterRadiusMult, 
		                   0.00f, 0.38f, 0.00f, 450, 720, 0.00f, 87.97f, 0.38700002f, 0.206f, 7.0f, 0f, 
		                   false, true, 0, PlanetDiscMethod.Undefined);
		
		// Each planet gets the same three links ImportFields makes: to the system, to Sol and to
		// the planets list.
		pSystem.AddPlanet(mercury);
		pStar.AddPlanet(mercury);
		planets.Add(mercury);
		
		PlanetData venus = new PlanetData();
		venus.Predefine ("Venus", "Venus", PlanetTempClass.Hot, PlanetMassClass.Terran, PlanetHabClass.Hyperthermoplanet, PlanetAtmosClass.MetalsRich, PlanetCompClass.RockyIron,
		                 0.00256f*SpaceMath.JupiterMassMult, 
		                 0.084655f*SpaceMath.JupiterRadiusMult,
		                 0.00f, 0.91f, 0.00f, 328, 740, 0.00f, 224.7f, 0.72300005f, 0.0069999998f, 3.4f, 0f, 
		                 false, true, 0, PlanetDiscMethod.Undefined);
		pSystem.AddPlanet(venus);
		pStar.AddPlanet(venus);
		planets.Add(venus);
		
		PlanetData earth = new PlanetData();
		earth.Predefine ("Earth", "Earth", PlanetTempClass.Warm, PlanetMassClass.Terran, PlanetHabClass.Mesoplanet, PlanetAtmosClass.MetalsRich, PlanetCompClass.RockyIron,
		                 0.00315f*SpaceMath.JupiterMassMult, 
		                 0.089215f*SpaceMath.JupiterRadiusMult,
		                 0.00f, 1f, 0.00f, 279, 287, 0.00f, 365.25f, 1.0f, 0.017f, 0f, 0, 
		                 true, true, 0, PlanetDiscMethod.Undefined);
		pSystem.AddPlanet(earth);
		pStar.AddPlanet(earth);
		planets.Add(earth);
		
		PlanetData mars = new PlanetData();
		mars.Predefine ("Mars", "Mars", PlanetTempClass.Cold, PlanetMassClass.Subterran, PlanetHabClass.Hypopsychroplanet, PlanetAtmosClass.MetalsRich, PlanetCompClass.RockyIron,
		                0.000338f*SpaceMath.JupiterMassMult, 
		                0.047517f*SpaceMath.JupiterRadiusMult,
		                0.00f, 0.38f, 0.00f, 226, 241, 0.00f, 686.98f, 1.5239999f, 0.093f, 1.85f, 0, 
		                false, true, 0, PlanetDiscMethod.Undefined);
		pSystem.AddPlanet(mars);
		pStar.AddPlanet(mars);
		planets.Add(mars);
		
		PlanetData jupiter = new PlanetData();
		jupiter.Predefine ("Jupiter", "Jupiter", PlanetTempClass.Cold, PlanetMassClass.Jovian, PlanetHabClass.NonHabitable, PlanetAtmosClass.HydrogenRich, PlanetCompClass.Gas,
		                   1*SpaceMath.JupiterMassMult, 
		                   1*SpaceMath.JupiterRadiusMult,
		                   0.00f, 2.54f, 0.00f, 122, 122, 0.00f, 4332.67f, 5.203f, 0.048f, 1.3f, 0f, 
		                   false, true, 0, PlanetDiscMethod.Undefined);
		pSystem.AddPlanet(jupiter);
		pStar.AddPlanet(jupiter);
		planets.Add(jupiter);
		
		PlanetData saturn = new PlanetData();
		saturn.Predefine ("Saturn", "Saturn", PlanetTempClass.Cold, PlanetMassClass.Jovian, PlanetHabClass.NonHabitable, PlanetAtmosClass.HydrogenRich, PlanetCompClass.Gas,
		                  0.299f*SpaceMath.JupiterMassMult, 
		                  0.843027f*SpaceMath.JupiterRadiusMult,
		                  0.00f, 1.08f, 0.00f, 90, 100, 0.00f, 10759.35f, 9.537001f, 0.056f, 2.49f, 0, 
		                  false, true, 0, PlanetDiscMethod.Undefined);
		pSystem.AddPlanet(saturn);
		pStar.AddPlanet(saturn);
		planets.Add(saturn);
		
		PlanetData uranus = new PlanetData();
		uranus.Predefine ("Uranus", "Uranus", PlanetTempClass.Cold, PlanetMassClass.Neptunian, PlanetHabClass.NonHabitable, PlanetAtmosClass.HydrogenRich, PlanetCompClass.Gas,
		                  0.0457f*SpaceMath.JupiterMassMult, 
		                  0.357519f*SpaceMath.JupiterRadiusMult,
		                  0.00f, 0.91f, 0.00f, 64, 49, 0.00f, 30685.52f, 19.191f, 0.046f, 0.77f, 0, 
		                  false, true, 0, PlanetDiscMethod.Undefined);
		pSystem.AddPlanet(uranus);
		pStar.AddPlanet(uranus);
		planets.Add(uranus);
		
		PlanetData neptune = new PlanetData();
		neptune.Predefine ("Neptune", "Neptune", PlanetTempClass.Cold, PlanetMassClass.Neptunian, PlanetHabClass.NonHabitable, PlanetAtmosClass.HydrogenRich, PlanetCompClass.Gas,
		                   0.054f*SpaceMath.JupiterMassMult, 
		                   0.353462f*SpaceMath.JupiterRadiusMult,
		                   0.00f, 1.19f, 0.00f, 51, 55, 0.00f, 60190.543f, 30.068998f, 0.010000001f, 1.77f, 0, 
		                   false, true, 0, PlanetDiscMethod.Undefined);
		pSystem.AddPlanet(neptune);
		pStar.AddPlanet(neptune);
		planets.Add(neptune);
		// Init runs after all eight planets are attached.
		pSystem.Init();
	}
	
}
