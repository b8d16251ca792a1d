// Stand-in for the Unity engine: rendering. Plain: nothing is drawn; renderers, materials, shaders, textures,
// meshes, lights and the render settings are blank objects that keep the values the code sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>There are no shader files: every name finds the one shader of that name.</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
            return shader;
        }

        public static void WarmupAllShaders() { }
    }

    /// <summary>A material's properties are the values set on it, by name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        internal Material(Material source) : this(source.shader)
        {
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture
        {
            get { return properties.TryGetValue("_MainTex", out object t) ? (Texture)t : null; }
            set { properties["_MainTex"] = value; }
        }

        public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }

        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }

        public Color GetColor(string propertyName) { return properties.TryGetValue(propertyName, out object c) && c is Color color ? color : Color.clear; }

        public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }

        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
    }

    public class Texture : Object { }

    public class Mesh : Object { }

    public class Font : Object { }

    /// <summary>A renderer starts with one blank material, as a renderer with no art would show. Its shared materials
    /// go with it into a copy; the materials it hands out are its own copies of them, made when first asked for.</summary>
    public class Renderer : Component
    {
        Material[] sharedMaterialsValue;
        [NonSerialized] Material[] materialsValue;

        public Material[] sharedMaterials
        {
            get { return sharedMaterialsValue ?? (sharedMaterialsValue = new[] { new Material((Shader)null) }); }
        }

        public Material[] materials
        {
            get { return materialsValue ?? (materialsValue = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray()); }
            set { materialsValue = value; }
        }

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new[] { value }; }
        }

        /// <summary>There is no mesh: the bounds are a point at the object.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public bool enabled { get; set; } = true;

        /// <summary>Nothing is drawn: a renderer counts as seen while it is on and its object active.</summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        Color startColor = Color.white, endColor = Color.white;
        float startWidth = 1f, endWidth = 1f;

        public bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class Light : Behaviour { }

    public enum FogMode { Exponential }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static FogMode fogMode { get; set; }
        public static float fogDensity { get; set; }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
}
