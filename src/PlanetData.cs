/*
 * Holds one planet's catalogue values, its class enums and its links to a star and a system.
 * Predefine fills a planet in code and stamps valueSet, and isValid lets the caller reject a
 * planet before use, adding the reason to a shared error list.
 */
using System.Collections.Generic;

/// <summary>
/// One planet of the catalogue. mass and radius are in Earth units, period in days, semiMajorAxis
/// in AU, inc and omega in degrees. valueSet tells which values were really given.
/// </summary>
public class PlanetData : TaggableData
{
	/// <summary>
	/// Each is one below its enum's MaxValue member, computed once when the class is loaded.
	/// </summary>
	public static readonly PlanetMassClass allPlanetClasses = PlanetMassClass.MaxValue - 1;
	public static readonly PlanetTempClass allTempClasses = PlanetTempClass.MaxValue - 1;
	public static readonly PlanetAtmosClass allAtmosClasses = PlanetAtmosClass.MaxValue - 1;
	public static readonly PlanetCompClass allCompClasses = PlanetCompClass.MaxValue - 1;
	public static readonly PlanetHabClass allHabClasses = PlanetHabClass.MaxValue - 1;
	public static readonly PlanetDiscMethod allDiscMethods = PlanetDiscMethod.MaxValue - 1;

	/// <summary>
	/// The five classes start Undefined, and every number below starts at 0.
	/// </summary>
	public PlanetTempClass tempCls = PlanetTempClass.Undefined;
	public PlanetMassClass massCls = PlanetMassClass.Undefined;
	public PlanetHabClass habCls = PlanetHabClass.Undefined;
	public PlanetAtmosClass atmosCls = PlanetAtmosClass.Undefined;
	public PlanetCompClass compCls = PlanetCompClass.Undefined;
	public float minMass;
	public float mass;
	public float maxMass;
	public float radius;
	public float density;
	public float gravity;
	public float escVelocity;
	public float solarFluxMin;
	public float solarFlux;
	public float solarFluxMax;
	public float tempEqMin;
	public float tempEq;
	public float tempEqMax;
	public float tempSurfMin;
	public float tempSurf;
	public float tempSurfMax;
	public float surfPressure;
	public float mag;
	public float appSize;
	public float period;
	public float semiMajorAxis;
	public float ecc;
	public float meanDist;
	public float inc;
	public float omega;
	public float habZoneDist;
	public float habZoneComp;
	public float habZoneAtmos;
	public float habZoneI;
	public float habPrimary;
	public float esiInternal;
	public float esiSurf;
	public float esi;
	public float habCat;
	public bool isHabitable;
	public bool isMoonHabitable;
	public bool isConfirmed;
	public int discYear;
	public PlanetDiscMethod discMethod = PlanetDiscMethod.Undefined;
	public PlanetValueSet valueSet;

	/// <summary>
	/// The texture that Predefine gave; empty for an imported planet, whose body keeps its own.
	/// </summary>
	public string texture = string.Empty;
	/// <summary>
	/// star and system start null; neither Predefine nor isValid sets or checks them.
	/// </summary>
	public StarData star;
	public SystemData system;

	/// <summary>
	/// For the planets that no row gives (the Solar System's). Every value it takes counts as set.
	/// </summary>
	public void Predefine(string name, string texture, PlanetTempClass tempCls, PlanetMassClass massCls, PlanetHabClass habCls, PlanetAtmosClass atmosCls, PlanetCompClass compCls,
		float mass, float radius, float density, float gravity, float escVelocity, float tempEq, float tempSurf, float esi,
		float period, float semiMajorAxis, float ecc, float inc, float omega,
		bool isHabitable, bool isConfirmed, int discYear, PlanetDiscMethod discMethod)
	{
		// Fields Predefine has no parameter for, such as minMass, solarFlux or meanDist, keep
		// whatever value they had.
		this.name = name;
		this.texture = texture;
		this.tempCls = tempCls;
		this.massCls = massCls;
		this.habCls = habCls;
		this.atmosCls = atmosCls;
		this.compCls = compCls;
		this.mass = mass;
		this.radius = radius;
		this.density = density;
		this.gravity = gravity;
		this.escVelocity = escVelocity;
		this.tempEq = tempEq;
		this.tempSurf = tempSurf;
		this.esi = esi;
		this.period = period;
		this.semiMajorAxis = semiMajorAxis;
		this.ecc = ecc;
		this.inc = inc;
		this.omega = omega;
		this.isHabitable = isHabitable;
		this.isConfirmed = isConfirmed;
		this.discYear = discYear;
		this.discMethod = discMethod;
		// valueSet is assigned rather than combined, so any bits set before are dropped.
		valueSet = PlanetValueSet.TempClass | PlanetValueSet.MassClass | PlanetValueSet.HabClass | PlanetValueSet.AtmosClass | PlanetValueSet.CompClass
			| PlanetValueSet.Mass | PlanetValueSet.Radius | PlanetValueSet.TempSurf
			| PlanetValueSet.period | PlanetValueSet.SemiMajorAxis | PlanetValueSet.Ecc | PlanetValueSet.Inc | PlanetValueSet.Omega;
	}

	/// <summary>
	/// Adds one message to errors and returns false when the name is empty, so errors must not be
	/// null on that path; otherwise returns true without touching errors.
	/// </summary>
	public bool isValid(ref List<string> errors)
	{
		// Only an empty name fails: a null name differs from string.Empty and passes.
		if(name == string.Empty)
		{
			errors.Add("Planet has no name");
			return false;
		}
		return true;
	}
}
