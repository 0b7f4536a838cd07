// Stand-in for the Vectrosity line-drawing plug-in: a line keeps its points; it renders nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity {
	public enum LineType {
		Discrete,
	}

	public class VectorLine {
		public List<Vector3> points3;
		public Color color;

		public VectorLine(string name, List<Vector3> points, float width, LineType lineType) {
			points3 = points;
		}

		public void Draw3D() {
		}

		public static void Destroy(ref VectorLine line) {
			line = null;
		}
	}
}
