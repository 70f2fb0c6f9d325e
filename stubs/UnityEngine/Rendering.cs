// Stand-in for the Unity engine: cameras, drawing, particles, sound and animation keep what is set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        /// <summary>
        /// The enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.isActiveAndEnabled && go.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// Pixels through the orthographic view at the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2f / pixelHeight;
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
        }
    }

    public class Renderer : Component
    {
        Material shared;

        public Material sharedMaterial { get { return shared; } set { shared = value; } }

        public Material material
        {
            // The shared material itself is returned, made only when none is set, whereas Unity's
            // material getter gives the renderer its own copy; here a change reaches the shared
            // material too.
            get { return shared ?? (shared = new Material(Shader.Find("Standard"))); }
            set { shared = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv;
        public Vector3[] normals;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Vector2 mainTextureScale = Vector2.one;
        public Vector2 mainTextureOffset;

        public Material(Shader shader) { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string property, Color c) { colors[property] = c; }

        public Color GetColor(string property)
        {
            Color c;
            return colors.TryGetValue(property, out c) ? c : Color.white;
        }

        public void SetTexture(string property, Texture t) { textures[property] = t; }

        public Texture GetTexture(string property)
        {
            Texture t;
            return textures.TryGetValue(property, out t) ? t : null;
        }

        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
    }

    public enum RenderTextureFormat { Default }

    public class RenderTexture : Texture
    {
        public readonly int width, height;

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

        public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depth);
        }

        /// <summary>
        /// No pool keeps it: a released temporary texture is destroyed.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { DestroyImmediate(temp); }

        public void Release() { }
    }

    public static class GL
    {
        public const int LINES = 1;

        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public Color startColor = Color.white;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
        public void Clear() { }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;

        /// <summary>
        /// Stays true once played, with the last clip played.
        /// </summary>
        public bool isPlaying;
        public AudioClip lastPlayed;

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip c)
        {
            isPlaying = true;
            lastPlayed = c;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        /// <summary>
        /// Hashes come from string.GetHashCode, which can differ between runs, while Unity's hashes
        /// stay fixed.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void Play(string stateName) { }
        public void Stop() { }
        public void StopPlayback() { }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public bool GetBool(string name) { return parameters.ContainsKey(StringToHash(name)) && (bool)parameters[StringToHash(name)]; }
        public int GetInteger(string name) { return parameters.ContainsKey(StringToHash(name)) ? (int)parameters[StringToHash(name)] : 0; }
    }
}
