/*
 * Stores one filter's settings as an XML-serializable record: whether it filters planets or stars,
 * a sort order for each, and seven flag masks of allowed classes. Two constructors differ only in
 * which target they fix in filterFor and which sort they take. The other sort keeps its field
 * default. The read-only text properties turn each setting into display text by building keys of
 * the form enum type name, dot, member name and passing them to UIManager.Translate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.Linq;

[XmlRoot()]
public class FilterDef {
	[XmlElement]
	public string filterName;

	[XmlElement]
	public bool newPlanets;

    [XmlElement]
	public bool isPreset;

	[XmlElement]
	public FilterFor filterFor = FilterFor.Planet;

	[XmlElement]
	public PlanetFilterSort planetSort = PlanetFilterSort.PlanetCls;

	[XmlElement]
	public StarFilterSort starSort = StarFilterSort.StarCls;

	/// <summary>
	/// Each of the seven flag masks starts as its full set, so a filter made by the parameterless
	/// constructor, or deserialized without that element, lets every class through.
	/// </summary>
	[XmlElement]
	public StarClass starClasses = StarData.allStarClasses;

	[XmlElement]
	public PlanetMassClass planetClasses = PlanetData.allPlanetClasses;

	[XmlElement]
	public PlanetTempClass tempClasses = PlanetData.allTempClasses;

	[XmlElement]
	public PlanetAtmosClass atmosClasses = PlanetData.allAtmosClasses;

	[XmlElement]
	public PlanetCompClass compClasses = PlanetData.allCompClasses;

	[XmlElement]
	public PlanetHabClass habClasses = PlanetData.allHabClasses;

	[XmlElement]
	public PlanetDiscMethod discMethods = PlanetData.allDiscMethods;

	[XmlElement]
	public string name = string.Empty;

	/// <summary>
	/// XmlSerializer needs a public parameterless constructor, so deserialization runs this one;
	/// the localized default name it sets is replaced by a stored filterName element when one is
	/// present.
	/// </summary>
	public FilterDef() {
		this.filterName = Language.Get("lblCustom");
	}

	/// <summary>
	/// Builds a planet filter: filterFor is fixed to Planet and starSort keeps its StarCls default,
	/// since this overload takes only the planet sort.
	/// </summary>
	public FilterDef(bool isPreset, string name, StarClass starClasses, PlanetMassClass planetClasses, PlanetTempClass tempClasses, PlanetAtmosClass atmosClasses, PlanetCompClass compClasses, PlanetHabClass habClasses, PlanetDiscMethod discMethods, PlanetFilterSort planetSort) {
        this.isPreset = isPreset;
		this.filterName = string.Empty;
		this.name = name;
		this.filterFor = FilterFor.Planet;
		this.starClasses = starClasses;
		this.planetClasses = planetClasses;
		this.tempClasses = tempClasses;
		this.atmosClasses = atmosClasses;
		this.compClasses = compClasses;
		this.habClasses = habClasses;
		this.discMethods = discMethods;
		this.planetSort = planetSort;
	}

	/// <summary>
	/// Star counterpart of the overload above: filterFor becomes Star and planetSort keeps
	/// PlanetCls. Both overloads leave filterName empty rather than using the localized default.
	/// </summary>
	public FilterDef(bool isPreset, string name, StarClass starClasses, PlanetMassClass planetClasses, PlanetTempClass tempClasses, PlanetAtmosClass atmosClasses, PlanetCompClass compClasses, PlanetHabClass habClasses, PlanetDiscMethod discMethods, StarFilterSort starSort) {
        this.isPreset = isPreset;
		this.filterName = string.Empty;
		this.name = name;
		this.filterFor = FilterFor.Star;
		this.starClasses = starClasses;
		this.planetClasses = planetClasses;
		this.tempClasses = tempClasses;
		this.atmosClasses = atmosClasses;
		this.compClasses = compClasses;
		this.habClasses = habClasses;
		this.discMethods = discMethods;
		this.starSort = starSort;
	}

	/// <summary>
	/// The key is the enum type name, a dot and the member name, for example FilterFor.Star.
	/// </summary>
	public string filterForText {
		get { return UIManager.Translate("FilterFor." + filterFor.ToString()); }
	}

	public string planetSortText {
		get { return UIManager.Translate("PlanetFilterSort." + planetSort.ToString()); }
	}

	public string starSortText {
		get { return UIManager.Translate("StarFilterSort." + starSort.ToString()); }
	}

	/// <summary>
	/// A mask equal to the full set gives a single All label. Otherwise every enum value whose bits
	/// are all present in the mask is translated and listed, in the ascending order Enum.GetValues
	/// returns, joined with commas. A mask holding two single-bit flags yields two names. A member
	/// whose value is zero passes this test for any mask. If nothing matches, the result is an
	/// empty string.
	/// </summary>
	public string starClassesText {
		get {
			if (starClasses == StarData.allStarClasses) {
				return UIManager.Translate("StarClass.All");
			}
			else {
				List<string> textList = new List<string>();
				foreach (StarClass flag in Enum.GetValues(typeof(StarClass))) {
					if ((starClasses & flag) == flag) {
						textList.Add(UIManager.Translate("StarClass." + flag.ToString()));
					}
				}
				return string.Join(", ", textList.ToArray());
			}
		}
	}

	/// <summary>
	/// Same procedure as starClassesText, applied to the planet mass mask; a multi-bit member is
	/// listed too when all its bits are set.
	/// </summary>
	public string planetClassesText {
		get { 
			if (planetClasses == PlanetData.allPlanetClasses) {
				return UIManager.Translate("PlanetMassClass.All"); 
			}
			else {
				List<string> textList = new List<string>();
				foreach (PlanetMassClass flag in Enum.GetValues(typeof(PlanetMassClass))) {
					if ((planetClasses & flag) == flag) {
						textList.Add(UIManager.Translate("PlanetMassClass." + flag.ToString()));
					}					
				}
				return string.Join(", ", textList.ToArray());
			}
		}
	}

	public string tempClassesText {
		get { 
			if (tempClasses == PlanetData.allTempClasses) {
				return UIManager.Translate("PlanetTempClass.All"); 
			}
			else {
				List<string> textList = new List<string>();
				foreach (PlanetTempClass flag in Enum.GetValues(typeof(PlanetTempClass))) {
					if ((tempClasses & flag) == flag) {
						textList.Add(UIManager.Translate("PlanetTempClass." + flag.ToString()));
					}
				}
				return string.Join(", ", textList.ToArray());
			}
		}
	}

	public string atmosClassesText {
		get { 
			if (atmosClasses == PlanetData.allAtmosClasses) {
				return UIManager.Translate("PlanetAtmosClass.All"); 
			}
			else {
				List<string> textList = new List<string>();
				foreach (PlanetAtmosClass flag in Enum.GetValues(typeof(PlanetAtmosClass))) {
					if ((atmosClasses & flag) == flag) {
						textList.Add(UIManager.Translate("PlanetAtmosClass." + flag.ToString()));
					}
				}
				return string.Join(", ", textList.ToArray());
			}
		}
	}

	public string compClassesText {
		get { 
			if (compClasses == PlanetData.allCompClasses) {
				return UIManager.Translate("PlanetCompClass.All"); 
			}
			else {
				List<string> textList = new List<string>();
				foreach (PlanetCompClass flag in Enum.GetValues(typeof(PlanetCompClass))) {
					if ((compClasses & flag) == flag) {
						textList.Add(UIManager.Translate("PlanetCompClass." + flag.ToString()));
					}
				}
				return string.Join(", ", textList.ToArray());
			}
		}
	}

	public string habClassesText {
		get { 
			if (habClasses == PlanetData.allHabClasses) {
				return UIManager.Translate("PlanetHabClass.All"); 
			}
			else {
				List<string> textList = new List<string>();
				foreach (PlanetHabClass flag in Enum.GetValues(typeof(PlanetHabClass))) {
					if ((habClasses & flag) == flag) {
						textList.Add(UIManager.Translate("PlanetHabClass." + flag.ToString()));
					}
				}
				return string.Join(", ", textList.ToArray());
			}
		}
	}

	public string discMethodsText {
		get { 
			if (discMethods == PlanetData.allDiscMethods) {
				return UIManager.Translate("PlanetDiscMethod.All"); 
			}
			else {
				List<string> textList = new List<string>();
				foreach (PlanetDiscMethod flag in Enum.GetValues(typeof(PlanetDiscMethod))) {
					if ((discMethods & flag) == flag) {
						textList.Add(UIManager.Translate("PlanetDiscMethod." + flag.ToString()));
					}
				}
				return string.Join(", ", textList.ToArray());
			}
		}
	}
}
