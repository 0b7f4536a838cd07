using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Unit conversions and orbit positions. Angles in the texts are right ascension in hours and
/// declination in degrees.
/// </summary>
public class SpaceMath
{
	public const float ParsecsToLY = 3.26156f;
	public const float LYToParsecs = 1f / ParsecsToLY;
	/// <summary>
	/// Earth masses in one Jupiter mass.
	/// </summary>
	public const float JupiterMassMult = 317.83f;
	/// <summary>
	/// Earth radii in one Jupiter radius.
	/// </summary>
	public const float JupiterRadiusMult = 11.209f;

	/// <summary>
	/// Right ascension in degrees to hours, minutes and seconds, e.g. 219.9 gives "14h 39m 36.0s".
	/// </summary>
	public static string RA_DegToHMS(float deg)
	{
		double hours = (((double)deg % 360.0) + 360.0) % 360.0 / 15.0;
		long tenths = (long)Math.Round(hours * 36000.0) % (24L * 36000L);
		return string.Format(CultureInfo.InvariantCulture, "{0}h {1:00}m {2:00.0}s", tenths / 36000, tenths / 600 % 60, (tenths % 600) / 10.0);
	}

	/// <summary>
	/// Declination in degrees to signed degrees, arcminutes and arcseconds, e.g. -60.8339 gives
	/// "-60° 50' 02.0"".
	/// </summary>
	public static string Dec_DegToHMS(float deg)
	{
		double value = Math.Max(-90.0, Math.Min(90.0, (double)deg));
		long tenths = (long)Math.Round(Math.Abs(value) * 36000.0);
		return string.Format(CultureInfo.InvariantCulture, "{0}{1:00}° {2:00}' {3:00.0}\"", value < 0 ? "-" : "+", tenths / 36000, tenths / 600 % 60, (tenths % 600) / 10.0);
	}

	/// <summary>
	/// Reads a decimal ("14.66", "-7.72") or up to three sexagesimal parts ("14h 39m 36.5s",
	/// "-60° 50' 02.3""), the sign taken from the first character. False when the text holds
	/// neither.
	/// </summary>
	public static bool SexagesimalToDecimal(string text, out double value)
	{
		value = 0;
		if(text == null) return false;
		text = text.Trim();
		if(text == string.Empty) return false;
		if(double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return true;

		string[] parts = text.Split(new char[] { ' ', 'h', 'm', 's', 'd', ':', '°', '\'', '"' }, StringSplitOptions.RemoveEmptyEntries);
		if(parts.Length == 0 || parts.Length > 3) return false;
		double scale = 1;
		for(int i = 0; i < parts.Length; i++)
		{
			double part;
			if(!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out part))
			{
				value = 0;
				return false;
			}
			value += Math.Abs(part) / scale;
			scale *= 60;
		}
		if(text[0] == '-') value = -value;
		return true;
	}

	/// <summary>
	/// The point at true anomaly angle on the ellipse r = a(1-e²)/(1+e cos angle), in the system's
	/// plane (x/z, y up): turned by the argument of periapsis omega, tilted by inc about the line
	/// of nodes, and that line turned by node (the longitude of the ascending node). Angles in
	/// degrees; ecc is held below 1 so the orbit stays closed.
	/// </summary>
	public static Vector3 calcOrbitPosition(double semiMajorAxis, double ecc, double angle, double inc, double omega, double node)
	{
		double e = Math.Max(0.0, Math.Min(0.99, ecc));
		double nu = angle * Math.PI / 180.0;
		double r = semiMajorAxis * (1.0 - e * e) / (1.0 + e * Math.Cos(nu));
		double u = nu + omega * Math.PI / 180.0;
		double i = inc * Math.PI / 180.0;
		double n = node * Math.PI / 180.0;
		double cosU = Math.Cos(u), sinU = Math.Sin(u);
		double cosI = Math.Cos(i), sinI = Math.Sin(i);
		double cosN = Math.Cos(n), sinN = Math.Sin(n);
		return new Vector3(
			(float)(r * (cosN * cosU - sinN * sinU * cosI)),
			(float)(r * sinU * sinI),
			(float)(r * (sinN * cosU + cosN * sinU * cosI)));
	}
}
