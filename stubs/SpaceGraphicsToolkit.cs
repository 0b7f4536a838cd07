// Stand-in for the Space Graphics Toolkit rendering plug-in (planets, gas giants, rings, coronas and
// the starfield): each component holds the values that the app sets and renders nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SGT_ColourGradient {
	[Serializable]
	public class ColourNode {
		public float Position;
	}

	public List<ColourNode> ColourNodes = new List<ColourNode> { new ColourNode(), new ColourNode { Position = 1f } };

	public void AddColourNode (Color colour, float position) {
		ColourNodes.Add(new ColourNode { Position = position });
	}

	public void RemoveColourNode (ColourNode node) {
		ColourNodes.Remove(node);
	}
}

/// <summary>A texture for each of the six faces of a cube-mapped sphere.</summary>
[Serializable]
public class SGT_SurfaceTexture {
	Texture[] faces = new Texture[6];

	public Texture GetTexture2D (int face) {
		return faces[face];
	}

	public void SetTexture (Texture texture, int face) {
		faces[face] = texture;
	}
}

public class SGT_Planet : MonoBehaviour {
	public float SurfaceRadius = 1f, CloudsHeight = 0.05f, AtmosphereHeight = 0.1f;
	public SGT_ColourGradient PlanetLighting = new SGT_ColourGradient();
	public SGT_SurfaceTexture SurfaceTextureDay = new SGT_SurfaceTexture(), SurfaceTextureNight = new SGT_SurfaceTexture();
	public SGT_SurfaceTexture SurfaceTextureSpecular = new SGT_SurfaceTexture(), CloudsTexture = new SGT_SurfaceTexture();
}

public class SGT_GasGiant : MonoBehaviour {
	public float AtmosphereRadius = 1f;
	public SGT_ColourGradient AtmosphereLighting = new SGT_ColourGradient();
	public bool ShadowCasterAutoUpdate, Shadow;
	public float ShadowCasterRadius, ShadowCasterWidth;
	public Texture AtmosphereTextureDay, AtmosphereTextureNight;
}

public class SGT_Ring : MonoBehaviour {
	public float RingRadius = 2f, RingWidth = 1f, ShadowWidth = 1f;
	public Color ShadowPenumbraColour;
}

public class SGT_Corona : MonoBehaviour {
	public Color CoronaColour = Color.white;
}

public class SGT_Starfield : MonoBehaviour {
	public float StarRadius;

	/// <summary>Returns the half-size of the field, StarRadius; it lays out nothing.</summary>
	public float Generate () {
		return StarRadius;
	}
}
