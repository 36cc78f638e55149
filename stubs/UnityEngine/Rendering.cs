// Plain stand-in for Unity's rendering types (engine not present): renderers, materials, textures, particles, lightmaps, fog,
// GL/Graphics/Gizmos and Cloth keep the values given to them and draw nothing. Material keeps its properties, Texture2D its pixels,
// Renderer.material/materials hand out per-renderer copies of the shared materials as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // Any name yields a shader, created once and then reused; Unity returns null when no
            // shader of that name exists, so a null check after Find never fires in this stub.
            if (!found.TryGetValue(name, out Shader s) || s == null)
            {
                found[name] = s = new Shader { name = name };
            }
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();

        Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            props = new Dictionary<string, object>(source.props);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;

        internal override Object CloneObject()
        {
            return new Material(this);
        }

        T Get<T>(string name)
        {
            return props.TryGetValue(name, out object v) && v is T t ? t : default(T);
        }

        public Color GetColor(string name) { return Get<Color>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
        public Vector4 GetVector(string name) { return Get<Vector4>(name); }
        public Vector2 GetTextureOffset(string name) { return Get<Vector2>(name + "_ST.offset"); }
        public void SetColor(string name, Color color) { props[name] = color; }
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public void SetMatrix(string name, Matrix4x4 matrix) { props[name] = matrix; }
        public void SetTexture(string name, Texture texture) { props[name] = texture; }
        public void SetTextureOffset(string name, Vector2 offset) { props[name + "_ST.offset"] = offset; }
        public void SetVector(string name, Vector4 vector) { props[name] = vector; }
    }

    public class Texture : Object
    {
        internal int w, h;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false)
        {
        }

        /// <summary>
        /// Format, mipmap and linear are ignored: pixels are always kept as one Color32 per texel
        /// with no mip levels, unlike Unity, which allocates storage by format and mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            w = width;
            h = height;
            pixels = new Color32[width * height];
        }

        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % w) + w) % w;
                y = ((y % h) + h) % h;
            }
            else
            {
                x = Mathf.Clamp(x, 0, w - 1);
                y = Mathf.Clamp(y, 0, h - 1);
            }
            return y * w + x;
        }

        public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
        public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i]; }
        public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, pixels.Length); }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32)
        {
        }

        /// <summary>
        /// Depth and format are ignored and nothing is allocated; Create later just reports true.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            w = width;
            h = height;
        }

        public static RenderTexture active { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool generateMips { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Mesh : Object
    {
    }

    // Not named by src itself: NGUI's UILabel.trueTypeFont hands one to src.
    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        [NonSerialized] Material[] owned;

        public bool enabled { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length > 0) m_Materials[0] = value; else m_Materials = new Material[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
        }

        public Material[] materials
        {
            get
            {
                if (owned == null || owned.Length != m_Materials.Length)
                {
                    owned = new Material[m_Materials.Length];
                }
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    if (m_Materials[i] != null && !ReferenceEquals(owned[i], m_Materials[i]))
                    {
                        m_Materials[i] = owned[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                    }
                }
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                owned = (Material[])m_Materials.Clone();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPositions(Vector3[] positions) { Array.Copy(positions, this.positions, Math.Min(positions.Length, this.positions.Length)); }
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
    }

    public class Projector : Behaviour
    {
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public int ignoreLayers { get; set; }
        public Material material { get; set; }
    }

    public class ParticleSystem : Component
    {
        bool stopped;

        public float duration { get; private set; } = 5f;
        public float emissionRate { get; set; } = 10f;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public uint randomSeed { get; set; }
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startRotation { get; set; }
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public bool isStopped { get { return stopped; } }
        // Playback position in seconds: advanced only by Simulate; Play on a stopped system starts again from 0.
        public float time { get; set; }

        public void Play() { SetStopped(false); }
        public void Stop() { SetStopped(true); }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
            {
                // Unity leaves a simulated system paused; this stub has no paused state and
                // instead marks each simulated system as not stopped.
                p.stopped = false;
                p.time = restart ? t : p.time + t;
            }
        }

        void SetStopped(bool value)
        {
            time = !value && stopped ? 0f : time;
            stopped = value;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
            {
                p.time = !value && p.stopped ? 0f : p.time;
                p.stopped = value;
            }
        }
    }

    public class Terrain : Behaviour
    {
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
    }

    public class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }

    public static class LightmapSettings
    {
        static LightmapData[] maps = new LightmapData[0];

        static LightmapSettings()
        {
            EngineLoop.OnReset += () => { maps = new LightmapData[0]; lightmapsMode = LightmapsMode.NonDirectional; };
        }

        public static LightmapData[] lightmaps { get { return (LightmapData[])maps.Clone(); } set { maps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); } }
        public static LightmapsMode lightmapsMode { get; set; }
    }

    public static class RenderSettings
    {
        static RenderSettings()
        {
            EngineLoop.OnReset += () => { fog = false; fogMode = FogMode.ExponentialSquared; fogColor = Color.gray; fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f; };
        }

        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
        /// <summary>
        /// Returns the matrix unchanged, whereas Unity adjusts it to the graphics API's clip-space
        /// and depth conventions, and on some APIs flips it when rendering into a texture.
        /// </summary>
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing, while Unity merges the given objects' meshes into static batches.
        /// </summary>
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    public struct ClothSkinningCoefficient
    {
    }

    public struct ClothSphereColliderPair
    {
    }

    public class Cloth : Component
    {
        public Cloth()
        {
        }

        public bool enabled { get; set; } = true;
        public float bendingStiffness { get; set; }
        public float stretchingStiffness { get; set; } = 1f;
        public float clothSolverFrequency { get; set; } = 120f;
        public float collisionMassScale { get; set; }
        public float damping { get; set; }
        public float friction { get; set; } = 0.5f;
        public float sleepThreshold { get; set; } = 0.1f;
        public float useVirtualParticles { get; set; } = 1f;
        public float worldAccelerationScale { get; set; } = 1f;
        public float worldVelocityScale { get; set; } = 0.5f;
        public bool enableContinuousCollision { get; set; } = true;
        public bool enableTethers { get; set; } = true;
        public bool useGravity { get; set; } = true;
        public Vector3 externalAcceleration { get; set; }
        public Vector3 randomAcceleration { get; set; }
        public CapsuleCollider[] capsuleColliders { get; set; } = new CapsuleCollider[0];
        public ClothSphereColliderPair[] sphereColliders { get; set; } = new ClothSphereColliderPair[0];
        public ClothSkinningCoefficient[] coefficients { get; set; } = new ClothSkinningCoefficient[0];
        /// <summary>
        /// Always empty here, while Unity returns the cloth's simulated vertex positions and
        /// normals.
        /// </summary>
        public Vector3[] vertices { get { return new Vector3[0]; } }
        public Vector3[] normals { get { return new Vector3[0]; } }
        public void ClearTransformMotion() { }
        public void SetEnabledFading(bool enabled) { this.enabled = enabled; }
        /// <summary>
        /// The interpolation time is ignored and the flag changes at once, where Unity fades the
        /// simulation in or out over that time.
        /// </summary>
        public void SetEnabledFading(bool enabled, float interpolationTime) { this.enabled = enabled; }
    }
}
