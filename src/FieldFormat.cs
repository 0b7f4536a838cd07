/*
 * Describes one column of an import file: its display name, the units its values use, and, in the
 * subclasses, which planet or star field it fills.
 */
using UnityEngine;

public class FieldFormat
{
	public string name;
	public ImportUnits units;
	public FieldFormat(){}

	public virtual void Import(){}
}
public class PlanetFieldFormat : FieldFormat
{
	public PlanetField field;
	public PlanetFieldFormat(string name, PlanetField field, ImportUnits units = ImportUnits.None)
	{
		this.name = name;
		this.units = units;
		this.field = field;
	}
}
public class StarFieldFormat : FieldFormat
{
	public StarField field;
	public StarFieldFormat(string name, StarField field, ImportUnits units = ImportUnits.None)
	{
		this.name = name;
		this.units = units;
		this.field = field;
	}
}
