using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// The maker's apps, read from a list of the form
/// &lt;apps&gt;&lt;app id="bundle.id" name="..."&gt;&lt;description lang="en"&gt;...&lt;/description&gt;&lt;/app&gt;&lt;/apps&gt;.
/// </summary>
public class MoreApps {
	public List<MoreApps_App> apps = new List<MoreApps_App>();

	public void Load(string xml) {
		apps = XDocument.Parse(xml).Root.Elements("app").Select(e => {
			MoreApps_App app = new MoreApps_App() {
				id = (string)e.Attribute("id"),
				name = (string)e.Attribute("name")
			};
			foreach (XElement d in e.Elements("description")) {
				app.description[((string)d.Attribute("lang")).ToLower()] = d.Value.Trim();
			}
			return app;
		}).ToList();
	}

	/// <summary>
	/// The app of that bundle id, or null.
	/// </summary>
	public MoreApps_App FindById(string id) {
		return apps.FirstOrDefault(app => string.Equals(app.id, id, StringComparison.OrdinalIgnoreCase));
	}
}
