using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stars by position, for the look-up of the stars near a point. A node holds up to capacity
/// stars and then splits into eight octants. A star outside the cube still goes to the nearest
/// octant: each node keeps the bounds of what it really holds, and a search skips a node only by
/// those.
/// </summary>
public class Octree
{
	private const int maxDepth = 16;

	public Node Top;

	public Octree(float minX, float minY, float minZ, float maxX, float maxY, float maxZ, int capacity)
	{
		Top = new Node(new Vector3(minX, minY, minZ), new Vector3(maxX, maxY, maxZ), Mathf.Max(1, capacity), 0);
	}

	public void AddNode(Vector3 pos, StarData star)
	{
		Top.Add(pos, star);
	}

	public class Node
	{
		private Vector3 min, max, center;
		private int capacity, depth;
		private List<Vector3> positions = new List<Vector3>();
		private List<StarData> stars = new List<StarData>();
		private Node[] children;
		private bool isEmpty = true;
		private Vector3 contentMin, contentMax;

		public Node(Vector3 min, Vector3 max, int capacity, int depth)
		{
			this.min = min;
			this.max = max;
			this.center = (min + max) * 0.5f;
			this.capacity = capacity;
			this.depth = depth;
		}

		public void Add(Vector3 pos, StarData star)
		{
			if(isEmpty)
			{
				contentMin = pos;
				contentMax = pos;
				isEmpty = false;
			}
			else
			{
				contentMin = new Vector3(Mathf.Min(contentMin.x, pos.x), Mathf.Min(contentMin.y, pos.y), Mathf.Min(contentMin.z, pos.z));
				contentMax = new Vector3(Mathf.Max(contentMax.x, pos.x), Mathf.Max(contentMax.y, pos.y), Mathf.Max(contentMax.z, pos.z));
			}

			if(children != null)
			{
				children[Octant(pos)].Add(pos, star);
				return;
			}
			positions.Add(pos);
			stars.Add(star);
			if(positions.Count > capacity && depth < maxDepth) Split();
		}

		/// <summary>
		/// The stars within sqrDist (a squared distance) of pos, nearest first, at most max of them
		/// (no limit when max is 0 or less); null when there are none.
		/// </summary>
		public List<StarData> GetNodesBySqrMagnitude(Vector3 pos, float sqrDist, int max)
		{
			List<KeyValuePair<float, StarData>> found = new List<KeyValuePair<float, StarData>>();
			Collect(pos, sqrDist, found);
			if(found.Count == 0) return null;
			found.Sort((a, b) => a.Key.CompareTo(b.Key));
			List<StarData> result = new List<StarData>();
			for(int i = 0; i < found.Count && (max <= 0 || i < max); i++) result.Add(found[i].Value);
			return result;
		}

		private void Collect(Vector3 pos, float sqrDist, List<KeyValuePair<float, StarData>> found)
		{
			if(isEmpty || SqrDistanceToContent(pos) > sqrDist) return;
			if(children != null)
			{
				foreach(Node child in children) child.Collect(pos, sqrDist, found);
				return;
			}
			for(int i = 0; i < positions.Count; i++)
			{
				float d = (positions[i] - pos).sqrMagnitude;
				if(d <= sqrDist) found.Add(new KeyValuePair<float, StarData>(d, stars[i]));
			}
		}

		private float SqrDistanceToContent(Vector3 pos)
		{
			float dx = Mathf.Max(0, Mathf.Max(contentMin.x - pos.x, pos.x - contentMax.x));
			float dy = Mathf.Max(0, Mathf.Max(contentMin.y - pos.y, pos.y - contentMax.y));
			float dz = Mathf.Max(0, Mathf.Max(contentMin.z - pos.z, pos.z - contentMax.z));
			return dx * dx + dy * dy + dz * dz;
		}

		private int Octant(Vector3 pos)
		{
			return (pos.x >= center.x ? 1 : 0) | (pos.y >= center.y ? 2 : 0) | (pos.z >= center.z ? 4 : 0);
		}

		private void Split()
		{
			children = new Node[8];
			for(int i = 0; i < 8; i++)
			{
				Vector3 childMin = new Vector3((i & 1) != 0 ? center.x : min.x, (i & 2) != 0 ? center.y : min.y, (i & 4) != 0 ? center.z : min.z);
				Vector3 childMax = new Vector3((i & 1) != 0 ? max.x : center.x, (i & 2) != 0 ? max.y : center.y, (i & 4) != 0 ? max.z : center.z);
				children[i] = new Node(childMin, childMax, capacity, depth + 1);
			}
			for(int i = 0; i < positions.Count; i++) children[Octant(positions[i])].Add(positions[i], stars[i]);
			positions = null;
			stars = null;
		}
	}
}
