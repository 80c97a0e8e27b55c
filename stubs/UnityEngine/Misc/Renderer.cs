// Stand-in for Unity's UnityEngine renderers, meshes and particle systems (nothing is drawn).
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		public int sortingOrder { get; set; }

		public Material[] materials
		{
			get { return new[] { material }; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer
	{
		public ShadowCastingMode shadowCastingMode { get; set; }
		public bool receiveShadows { get; set; } = true;
		public bool useLightProbes { get; set; } = true;
		public ReflectionProbeUsage reflectionProbeUsage { get; set; }
	}

	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}

		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 5f;
		public float startDelay { get; set; }

		public void Play() { }
		public void Stop() { }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
	public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}
