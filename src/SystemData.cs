using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One star system: its stars and all of their planets. Init takes the name and position of the
/// first star, so it runs once the stars are added.
/// </summary>
public class SystemData : TaggableData
{
	public List<StarData> stars = new List<StarData>();
	public List<PlanetData> planets = new List<PlanetData>();
	public Vector3 pos3D = Vector3.zero;

	public void Init()
	{
		if(stars.Count == 0) return;
		name = stars[0].name;
		pos3D = stars[0].pos3D;
	}

	public void AddStar(StarData star)
	{
		stars.Add(star);
		star.system = this;
	}

	public void AddPlanet(PlanetData planet)
	{
		planets.Add(planet);
		planet.system = this;
	}
}
