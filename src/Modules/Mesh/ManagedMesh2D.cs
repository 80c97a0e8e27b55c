/*
 * Base component that owns the Unity mesh, the material and the vertex buffers, and turns the
 * MeshInfos list into triangles. Awake calls Initialize, which fetches the renderer and filter,
 * turns off shadows and probes, and installs a white 2×2 texture with the unlit transparent
 * shader. Subclasses fill MeshInfos and call Refresh, which clears the mesh and makes sure a
 * material exists. It then writes four vertices and two triangles per entry. Outside play mode,
 * new mesh and material objects are created rather than reusing the ones the filter and renderer
 * hold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace Modules.Mesh
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class ManagedMesh2D : MonoBehaviour
    {
        private const string DefaultShaderName = "Unlit/Transparent";

        protected Vector3[] vertices;
        protected Vector2[] uv;
        protected int[] triangles;
        protected Color[] colors;
        protected UnityEngine.Mesh mesh;
        protected MeshFilter meshFilter;
        protected MeshRenderer meshRenderer;
        /// <summary>
        /// Cached here and reapplied to the renderer on every Refresh, so a value set before the
        /// renderer is found still takes effect.
        /// </summary>
        protected int sortingOrder;
        protected List<ManagedMeshInfo2D> meshInfos = new List<ManagedMeshInfo2D>();
        protected bool initialized;

        private Shader shader;
        /// <summary>
        /// Number of quads the current buffers were sized for; the arrays are reallocated only when
        /// MeshInfos.Count differs from it.
        /// </summary>
        private int meshInfoBufferSize;

        public MeshFilter MeshFilter
        {
            get
            {
                return meshFilter;
            }
        }

        /// <summary>
        /// Fetched on first access, so the property works even before Setup has run.
        /// </summary>
        public MeshRenderer MeshRenderer
        {
            get
            {
                if (meshRenderer == null)
                {
                    meshRenderer = GetComponent<MeshRenderer>();
                }
                return meshRenderer;
            }
        }

        public Shader Shader
        {
            get
            {
                return shader;
            }
            set
            {
                SetShader(value);
            }
        }

        public Material Material
        {
            get;
            private set;
        }

        public int SortingOrder
        {
            get
            {
                return sortingOrder;
            }
            set
            {
                sortingOrder = value;
                if (meshRenderer != null)
                {
                    meshRenderer.sortingOrder = sortingOrder;
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; edits reach the mesh only on the next Refresh.
        /// </summary>
        public List<ManagedMeshInfo2D> MeshInfos
        {
            get
            {
                return meshInfos;
            }
        }

        private void Awake()
        {
            Initialize();
        }

        public virtual void Initialize()
        {
            // The flag makes Awake and any later explicit call run setup only once.
            if (!initialized)
            {
                Setup();
                SetDefaultTexture();
                initialized = true;
            }
        }

        private void Setup()
        {
            meshRenderer = GetComponent<MeshRenderer>();
            meshFilter = GetComponent<MeshFilter>();
            if (meshRenderer != null)
            {
                meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
                meshRenderer.receiveShadows = false;
                meshRenderer.useLightProbes = false;
                meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
            }
        }

        public void Refresh()
        {
            // Re-fetches the components if the mesh or renderer is missing; the mesh itself is
            // then obtained by MeshClear.
            if (mesh == null || meshRenderer == null)
            {
                Setup();
            }
            MeshClear();
            // With the current shader this returns early once a shader is set, but it builds the
            // material on first use.
            SetShader(Shader);
            ApplyMeshData();
        }

        private void ApplyMeshData()
        {
            int infoCount = meshInfos.Count;
            if (meshInfoBufferSize != infoCount)
            {
                vertices = new Vector3[infoCount * 4 * 4];
                uv = new Vector2[vertices.Length];
                colors = new Color[vertices.Length];
                triangles = new int[infoCount * 4 * 2 * 3];
                meshInfoBufferSize = infoCount;
            }
            int vertexIndex = 0;
            int triangleIndex = 0;
            // Each quad writes its vertices as top-right, bottom-left, top-left, bottom-right at
            // its zOrder depth; triangles (0,1,2) and (3,1,0) share the bottom-left to top-right
            // diagonal.
            foreach (var meshInfo in meshInfos)
            {
                var rect = meshInfo.ToMeshRectangle();
                vertices[vertexIndex] = new Vector3(rect.topRight.x, rect.topRight.y, meshInfo.zOrder);
                vertices[vertexIndex + 1] = new Vector3(rect.bottomLeft.x, rect.bottomLeft.y, meshInfo.zOrder);
                vertices[vertexIndex + 2] = new Vector3(rect.topLeft.x, rect.topLeft.y, meshInfo.zOrder);
                vertices[vertexIndex + 3] = new Vector3(rect.bottomRight.x, rect.bottomRight.y, meshInfo.zOrder);
                triangles[triangleIndex] = vertexIndex;
                triangles[triangleIndex + 1] = vertexIndex + 1;
                triangles[triangleIndex + 2] = vertexIndex + 2;
                triangles[triangleIndex + 3] = vertexIndex + 3;
                triangles[triangleIndex + 4] = vertexIndex + 1;
                triangles[triangleIndex + 5] = vertexIndex;
                // UVs follow the corners: bottom-left gets (u0, v0) and top-right (u1, v1), so an
                // unflipped simple quad maps (0,0) to its bottom-left and (1,1) to its top-right.
                uv[vertexIndex] = new Vector2(meshInfo.u1, meshInfo.v1);
                uv[vertexIndex + 1] = new Vector2(meshInfo.u0, meshInfo.v0);
                uv[vertexIndex + 2] = new Vector2(meshInfo.u0, meshInfo.v1);
                uv[vertexIndex + 3] = new Vector2(meshInfo.u1, meshInfo.v0);
                colors[vertexIndex] = meshInfo.color;
                colors[vertexIndex + 1] = meshInfo.color;
                colors[vertexIndex + 2] = meshInfo.color;
                colors[vertexIndex + 3] = meshInfo.color;
                vertexIndex += 4;
                triangleIndex += 6;
            }
            // The buffers are reused between calls with the same quad count, so the whole arrays
            // are assigned again after filling.
            mesh.vertices = vertices;
            mesh.uv = uv;
            mesh.colors = colors;
            mesh.triangles = triangles;
            // Normals and bounds are recomputed so lighting and culling match the new vertices.
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            meshRenderer.sortingOrder = SortingOrder;
        }

        /// <summary>
        /// Does nothing without a filter. Outside play mode a mesh created here on first use is
        /// assigned and reused; in play mode the filter's own mesh instance is cleared and reused.
        /// </summary>
        protected void MeshClear()
        {
            if (meshFilter == null)
            {
                return;
            }
            if (!Application.isPlaying)
            {
                if (mesh == null)
                {
                    mesh = new UnityEngine.Mesh();
                }
                meshFilter.mesh = mesh;
            }
            else
            {
                mesh = meshFilter.mesh;
            }
            mesh.Clear();
        }

        /// <summary>
        /// Builds a 2×2 all-white texture; SetShader(null) selects the default shader before the
        /// texture is applied.
        /// </summary>
        public void SetDefaultTexture()
        {
            int width = 2;
            int height = 2;
            var default_texture = new Texture2D(width, height);
            var colors = new Color32[width * height];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = Color.white;
            }
            default_texture.SetPixels32(colors);
            default_texture.Apply();
            SetShader(null);
            SetTexture(default_texture);
        }

        public void SetTexture(Texture texture)
        {
            if (mesh == null || meshRenderer == null)
            {
                Setup();
            }
            SetShader(Shader);
            Material.mainTexture = texture;
        }

        private void SetShader(Shader newShader)
        {
            if (mesh == null || meshRenderer == null)
            {
                Setup();
            }
            // Returns early when the requested shader is already current, so repeated calls keep
            // the existing material.
            if ((shader != null) && (shader == newShader))
            {
                return;
            }
            // A null shader falls back to the built-in unlit transparent shader, looked up by
            // name.
            shader = newShader ?? Shader.Find(DefaultShaderName);
            // The old texture is carried over to the new or updated material, so changing the
            // shader keeps it.
            var previousTexture = (Material == null) ? null : Material.mainTexture;
            // Outside play mode a new material is created each time the shader changes; in play
            // mode the renderer's material is reused and only its shader is swapped.
            if (!Application.isPlaying)
            {
                Material = new Material(shader);
            }
            else
            {
                if (meshRenderer.material == null)
                {
                    meshRenderer.material = new Material(shader);
                }
                Material = meshRenderer.material;
                Material.shader = shader;
            }
            Material.mainTexture = previousTexture;
            // Offset and scale are reset so the UVs from MeshInfos map straight onto the texture.
            Material.mainTextureOffset = new Vector2(0f, 0f);
            Material.mainTextureScale = new Vector2(1f, 1f);
            meshRenderer.material = Material;
        }
    }
}
