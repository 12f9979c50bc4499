// Stand-in for the Unity engine: cameras, textures, meshes, materials, resources, audio, layers and physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }

        public static Camera main => Host._roots.ToArray().Select(r => Main(r.transform)).FirstOrDefault(c => c is object);

        static Camera Main(Transform t)
        {
            var go = t._go;
            if (!go._self) return null;
            if (go.tag == "MainCamera")
                foreach (var k in go._comps)
                    if (k is Camera c && !c._off) return c;
            return t._children.Select(Main).FirstOrDefault(c => c is object);
        }

        float Half(float z) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
        static float Aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = Half(l.z);
            return new Vector3((l.x / (h * Aspect) + 1) * Screen.width / 2, (l.y / h + 1) * Screen.height / 2, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = Half(position.z);
            var l = new Vector3((position.x * 2 / Screen.width - 1) * h * Aspect, (position.y * 2 / Screen.height - 1) * h, position.z);
            return transform.position + transform.rotation * l;
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            var o = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.forward : o - transform.position);
        }
    }

    public enum FilterMode { Bilinear = 1 }

    public enum TextureWrapMode { Repeat, Clamp }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4 }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class RenderTexture : Texture { }

    public sealed class Texture2D : Texture
    {
        byte[] _data;
        TextureFormat _format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) => Resize(width, height, textureFormat);

        int Bpp => _format == TextureFormat.Alpha8 ? 1 : _format == TextureFormat.RGB24 ? 3 : 4;

        void Resize(int w, int h, TextureFormat f)
        {
            width = w;
            height = h;
            _format = f;
            if (_data == null || _data.Length != w * h * Bpp) _data = new byte[w * h * Bpp];
        }

        public void LoadRawTextureData(byte[] data)
        {
            if (data.Length < _data.Length)
                throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            Array.Copy(data, _data, _data.Length);
        }

        /// <summary>
        /// Empty here, so the byte array is the only pixel store, while Unity uploads the changed
        /// pixels to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        /// <summary>
        /// Reads only the width and height from a PNG or JPEG header and resizes to RGBA32. Pixels
        /// are not decoded: a same-sized texture keeps its old bytes, and other sizes get zeros.
        /// Unity decodes the image into the texture.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            int w = 0, h = 0;
            if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P')
            {
                w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length && data[i] == 0xFF; i += 2 + (data[i + 2] << 8 | data[i + 3]))
                {
                    if (data[i + 1] < 0xC0 || data[i + 1] > 0xC2) continue;
                    h = data[i + 5] << 8 | data[i + 6];
                    w = data[i + 7] << 8 | data[i + 8];
                    break;
                }
            }
            if (w <= 0 || h <= 0) return false;
            Resize(w, h, TextureFormat.RGBA32);
            return true;
        }

        int Index(int x, int y) => (Wrap(y, height) * width + Wrap(x, width)) * Bpp;
        int Wrap(int v, int n) => wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(v, 0, n - 1) : (v % n + n) % n;

        public Color GetPixel(int x, int y)
        {
            int i = Index(x, y);
            if (_format == TextureFormat.Alpha8) return new Color(1, 1, 1, _data[i] / 255f);
            return new Color(_data[i] / 255f, _data[i + 1] / 255f, _data[i + 2] / 255f, Bpp == 4 ? _data[i + 3] / 255f : 1);
        }

        public void SetPixel(int x, int y, Color color)
        {
            int i = Index(x, y);
            var c = new[] { color.r, color.g, color.b, color.a };
            if (_format == TextureFormat.Alpha8) c = new[] { color.a };
            for (int k = 0; k < Bpp; k++) _data[i + k] = (byte)Math.Round(Mathf.Clamp01(c[k]) * 255);
        }
    }

    public enum MeshTopology { Triangles = 0, Points = 5 }

    public sealed class Mesh : Object
    {
        readonly List<Vector3> _vertices = new List<Vector3>();
        public Rendering.IndexFormat indexFormat { get; set; }
        public int subMeshCount { get; set; } = 1;
        public int vertexCount => _vertices.Count;

        public void SetVertices(List<Vector3> inVertices)
        {
            _vertices.Clear();
            _vertices.AddRange(inVertices);
        }

        /// <summary>
        /// Only checks the count and keeps no colours, unlike Unity, which stores them on the mesh.
        /// </summary>
        public void SetColors(List<Color32> inColors)
        {
            if (inColors.Count != _vertices.Count)
                Debug.LogError("Mesh.colors is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
        }

        /// <summary>
        /// Only checks the indices, keeping none and ignoring topology and submesh, where Unity
        /// stores them as the submesh's primitives.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            if (indices.Any(i => i < 0 || i >= _vertices.Count))
                Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
        }

        public void Clear() => _vertices.Clear();
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
        /// <summary>
        /// Returns the shared material itself, while Unity's getter gives this renderer its own
        /// copy of it.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader, while Unity returns null for a shader name it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public Material(Shader shader) { }
        public void SetColor(string name, Color value) => _values[name] = value;
        public void SetFloat(string name, float value) => _values[name] = value;
    }

    public sealed class Font : Object
    {
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font { name = fontname };
    }

    public static class Resources
    {
        /// <summary>
        /// Always makes a new object named after the last path segment, so "UI/Panel" yields
        /// "Panel". Unity returns null when no asset exists at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var t = typeof(T);
            var o = t == typeof(GameObject) ? new GameObject("", false) { _asset = true }
                : t == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(t, true);
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            return (T)o;
        }
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub, while Unity switches the animator to the named state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true until Stop is called, while Unity's isPlaying turns false by itself once the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct LayerMask
    {
        static readonly List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        int _mask;
        public static implicit operator int(LayerMask mask) => mask._mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { _mask = intVal };

        /// <summary>
        /// Unity returns -1 for an undefined name. Here an unknown name is appended at the next
        /// index, so the first new name gets 8, and "" maps to 3. Only once 32 names exist does an
        /// unknown name give -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!_names.Contains(layerName) && _names.Count < 32) _names.Add(layerName);
            return _names.IndexOf(layerName);
        }
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider is null ? null : collider.transform;
    }

    public static class Physics
    {
        internal const int DefaultRaycastLayers = ~4;

        /// <summary>
        /// Casts against no geometry. It reports a hit only on the object in Host._pointer when
        /// that object is active, not UI, inside the mask and within maxDistance of the ray origin.
        /// Unity tests the ray against colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            var go = Host._pointer;
            if (go is null || !go.activeInHierarchy || Host.IsUi(go) || (layerMask & 1 << go.layer) == 0
                || (go.transform.position - ray.origin).magnitude > maxDistance) return false;
            hitInfo.collider = go.GetComponent<Collider>();
            return true;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum IndexFormat { UInt16, UInt32 }
}
