// Stand-in for the Unity engine's rendering, audio and animation components (UnityEngine). Nothing
// is drawn and no sound is played: they keep the state the game sets and reads (sprites, colours,
// sorting, meshes with Mesh.CombineMeshes, camera projection, animator parameters, audio state).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 100;
        public int height = 100;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    /// <summary>A placeholder sprite: one unit square made of two triangles.</summary>
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D(100, 100);
        public Vector2[] vertices = { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) };
        public Vector2[] uv = { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
        public ushort[] triangles = { 0, 1, 2, 0, 2, 3 };
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
        public Bounds bounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name and never null, unlike Unity, which returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only the shader, colour and main texture, so mainTextureScale starts again at
        /// one, unlike Unity, which copies every property.
        /// </summary>
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }

        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = Vector2.one;
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Color[] colors = new Color[0];

        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds();
                var b = new Bounds(vertices[0], Vector3.zero);
                foreach (var v in vertices) b.Encapsulate(v);
                return b;
            }
        }


        /// <summary>Merges the meshes, each moved by its matrix, into this one (one submesh).</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true)
        {
            var verts = new List<Vector3>();
            var uvs = new List<Vector2>();
            var tris = new List<int>();
            var norms = new List<Vector3>();
            var tans = new List<Vector4>();
            var cols = new List<Color>();
            foreach (var instance in combine.Where(c => c.mesh != null))
            {
                var offset = verts.Count;
                verts.AddRange(instance.mesh.vertices.Select(v => instance.transform.MultiplyPoint(v)));
                uvs.AddRange(instance.mesh.uv);
                // Normals and tangents are appended without the matrix, and mergeSubMeshes is
                // ignored, unlike Unity, which rotates them and keeps one submesh per instance
                // when it is false.
                norms.AddRange(instance.mesh.normals);
                tans.AddRange(instance.mesh.tangents);
                cols.AddRange(instance.mesh.colors);
                tris.AddRange(instance.mesh.triangles.Select(t => t + offset));
            }
            vertices = verts.ToArray();
            uv = uvs.ToArray();
            triangles = tris.ToArray();
            normals = norms.ToArray();
            tangents = tans.ToArray();
            colors = cols.ToArray();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material;
        /// <summary>
        /// Bounds come from the transform's position and lossy scale rather than from the mesh or
        /// sprite as in Unity, and Collider.bounds does the same.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] Positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { Positions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Collider : Component
    {
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }


    /// <summary>An orthographic camera: projection between world and the fixed screen, no drawing.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        private int PixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private int PixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unitsPerPixel = 2f * orthographicSize / PixelHeight;
            var camera = transform.position;
            return new Vector3(camera.x + (position.x - PixelWidth / 2f) * unitsPerPixel,
                camera.y + (position.y - PixelHeight / 2f) * unitsPerPixel, camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var pixelsPerUnit = PixelHeight / (2f * orthographicSize);
            var camera = transform.position;
            return new Vector3(PixelWidth / 2f + (position.x - camera.x) * pixelsPerUnit,
                PixelHeight / 2f + (position.y - camera.y) * pixelsPerUnit, position.z - camera.z);
        }


        /// <summary>Draws nothing: there is no renderer here.</summary>
        public void Render() { }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    /// <summary>Keeps what plays, at what volume; no sound is output.</summary>
    public class AudioSource : Behaviour
    {
        private float _playStarted = -1f;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;

        public bool isPlaying
        {
            get { return _playStarted >= 0f && clip != null && (loop || Time.time - _playStarted < clip.length); }
        }

        public void Play() { _playStarted = Time.time; }
        public void Stop() { _playStarted = -1f; }
        public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }

        /// <summary>Logs the sound when it would be heard.</summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (!mute && volume * volumeScale > 0f) Debug.Log("Sound: " + (oneShot != null ? oneShot.name : "none"));
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    /// <summary>Keeps its parameters; its clip length is the one the scene sets.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public float ClipLength = 1f;

        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public bool GetBool(string name) { object v; return _parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public void SetFloat(string name, float value) { _parameters[name] = value; }
        public float GetFloat(string name) { object v; return _parameters.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetTrigger(string name) { LastTrigger = name; }
        public string LastTrigger { get; private set; }

        /// <summary>The bool parameters that are set, for the player's display.</summary>
        public string[] TrueBools() { return _parameters.Where(p => true.Equals(p.Value)).Select(p => p.Key).OrderBy(k => k).ToArray(); }
        public void Stop() { }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { length = ClipLength } } };
        }
    }
}
