// Stand-in for the Vectrosity line-drawing plug-in: a line keeps its points and, when drawn, records
// them; it renders nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity {
	public enum LineType {
		Discrete,
	}

	public class VectorLine {
		public List<Vector3> points3;
		public Color color;
		/// <summary>The points as the last Draw3D drew them.</summary>
		public List<Vector3> drawnPoints = new List<Vector3>();

		public VectorLine(string name, List<Vector3> points, float width, LineType lineType) {
			points3 = points;
		}

		public void Draw3D() {
			drawnPoints = new List<Vector3>(points3);
		}

		public static void Destroy(ref VectorLine line) {
			line = null;
		}
	}
}
