// Stand-in for the Unity engine (a host, not rebuilt here): the assets and Resources.Load, which
// reads the Resources folder copied beside the program. Images are not decoded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; private set; }

		public TextAsset(string text) {
			this.text = text;
		}
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public int renderQueue = 2000;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		// The shader source is not compiled: nothing is drawn.
		public Material(string contents) {
		}

		public Material(Material source) {
			name = source.name;
			renderQueue = source.renderQueue;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Texture mainTexture {
			get {
				object value;
				return properties.TryGetValue("_MainTex", out value) ? (Texture)value : null;
			}
			set { properties["_MainTex"] = value; }
		}

		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;

		public void Clear() {
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			bounds = new Bounds();
		}
	}

	public static class Resources {
		static readonly string[] textExtensions = { ".txt", ".csv" };
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// Null when no file of that name is there; the same asset for the same path.
		public static Object Load(string path) {
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string extension in textExtensions) {
				if (asset == null && File.Exists(file + extension)) asset = new TextAsset(File.ReadAllText(file + extension));
			}
			if (asset == null && File.Exists(file + ".png")) asset = new Texture();
			if (asset != null) {
				asset.name = Path.GetFileName(path);
				loaded[path] = asset;
			}
			return asset;
		}
	}
}
