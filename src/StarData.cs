using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One star of the catalogue. ra is in hours and dec in degrees, each a decimal or the
/// sexagesimal text of SpaceMath; both start empty, which ImportData reads as "not given". dist is
/// in parsecs.
/// </summary>
public class StarData : TaggableData
{
	public static readonly StarClass allStarClasses = StarClass.MaxValue - 1;

	public string constellation = string.Empty;
	public string spectrum = string.Empty;
	public StarClass starCls = StarClass.Undefined;
	public float mass;
	public float radius;
	public float temp;
	public float luminosity;
	public float metallicity;
	public float age;
	public float appMag;
	public float dist;
	public string ra = string.Empty;
	public string dec = string.Empty;
	public float planetMag;
	public float planetSize;
	public float habZoneMin;
	public float habZoneMax;

	public SystemData system;
	public List<PlanetData> planets = new List<PlanetData>();

	private string _texture = string.Empty;

	/// <summary>
	/// The texture that Predefine gave, otherwise "Star" and the class letter; "StarG" for a star
	/// of no known class.
	/// </summary>
	public string texture
	{
		get
		{
			if(_texture != string.Empty) return _texture;
			switch(starCls)
			{
			case StarClass.A: case StarClass.B: case StarClass.F: case StarClass.G: case StarClass.K: case StarClass.M:
				return "Star" + starCls.ToString();
			default: return "StarG";
			}
		}
		set { _texture = value ?? string.Empty; }
	}

	/// <summary>
	/// Unit direction from right ascension and declination, times the distance over
	/// GalaxyManager.galaxyPosScale; y points to the north celestial pole. Zero when the position
	/// cannot be read.
	/// </summary>
	public Vector3 pos3D
	{
		get
		{
			double raHours, decDeg;
			if(!SpaceMath.SexagesimalToDecimal(ra, out raHours) || !SpaceMath.SexagesimalToDecimal(dec, out decDeg)) return Vector3.zero;
			double raRad = raHours * 15.0 * System.Math.PI / 180.0;
			double decRad = decDeg * System.Math.PI / 180.0;
			double scale = dist / GalaxyManager.galaxyPosScale;
			return new Vector3(
				(float)(System.Math.Cos(decRad) * System.Math.Cos(raRad) * scale),
				(float)(System.Math.Sin(decRad) * scale),
				(float)(System.Math.Cos(decRad) * System.Math.Sin(raRad) * scale));
		}
	}

	public Color simLightColour
	{
		get
		{
			switch(starCls)
			{
			case StarClass.B: return new Color(0.67f, 0.75f, 1.0f);
			case StarClass.A: return new Color(0.79f, 0.85f, 1.0f);
			case StarClass.F: return new Color(0.97f, 0.97f, 1.0f);
			case StarClass.G: return new Color(1.0f, 0.96f, 0.86f);
			case StarClass.K: return new Color(1.0f, 0.82f, 0.63f);
			case StarClass.M: return new Color(1.0f, 0.6f, 0.4f);
			default: return Color.white;
			}
		}
	}

	/// <summary>
	/// For the stars that no row gives (Sol): the position is the origin.
	/// </summary>
	public void Predefine(string name, string texture, StarClass starCls, float mass, float radius, string spectrum, float temp, float luminosity, float metallicity, float age, float habZoneMin, float habZoneMax)
	{
		this.name = name;
		this.texture = texture;
		this.starCls = starCls;
		this.mass = mass;
		this.radius = radius;
		this.spectrum = spectrum;
		this.temp = temp;
		this.luminosity = luminosity;
		this.metallicity = metallicity;
		this.age = age;
		this.habZoneMin = habZoneMin;
		this.habZoneMax = habZoneMax;
		this.ra = "0";
		this.dec = "0";
		this.dist = 0;
	}

	/// <summary>
	/// A star needs a name and a position: a readable right ascension and declination and, Sol
	/// apart, a distance.
	/// </summary>
	public bool isValid(ref List<string> errors)
	{
		bool valid = true;
		double value;
		if(name == string.Empty)
		{
			errors.Add("Star has no name");
			valid = false;
		}
		if(!SpaceMath.SexagesimalToDecimal(ra, out value) || !SpaceMath.SexagesimalToDecimal(dec, out value) || (dist <= 0 && name != "Sol"))
		{
			errors.Add("Star '" + name + "' has no position");
			valid = false;
		}
		return valid;
	}

	public void AddPlanet(PlanetData planet)
	{
		planets.Add(planet);
		planet.star = this;
	}
}
