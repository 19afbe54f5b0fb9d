// Stand-in for the Unity engine: cameras, renderers, particles, meshes, materials and textures.
// Nothing is drawn; each keeps the values set on it. The camera maps screen points to the world.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int cullingMask = -1;

        /// <summary>
        /// Takes the first enabled Camera on any active object and ignores tags, unlike Unity,
        /// which looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.LiveObjects().Where(go => go.activeInHierarchy)
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        /// <summary>
        /// Always maps as an orthographic camera that looks straight down its z axis. It passes
        /// position.z through unchanged, where Unity treats z as the distance from the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var center = transform.position;
            return new Vector3(center.x + (position.x - Screen.width / 2f) * UnitsPerPixel, center.y + (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
        }

        /// <summary>
        /// The z of the result is always 0, unlike Unity, which returns the point's distance from
        /// the camera there.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var center = transform.position;
            return new Vector3((position.x - center.x) / UnitsPerPixel + Screen.width / 2f, (position.y - center.y) / UnitsPerPixel + Screen.height / 2f, 0);
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<int, object> values = new Dictionary<int, object>();

        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public void SetColor(int nameID, Color value) => values[nameID] = value;
        public void SetTexture(int nameID, Texture value) => values[nameID] = value;
        public float GetFloat(int nameID) => values.TryGetValue(nameID, out var v) && v is float f ? f : 0f;
    }

    public class Material : Object
    {
        private readonly MaterialPropertyBlock properties = new MaterialPropertyBlock();
        public void SetFloat(int nameID, float value) => properties.SetFloat(nameID, value);
        public float GetFloat(int nameID) => properties.GetFloat(nameID);
    }

    public class Renderer : Behaviour
    {
        private Dictionary<int, object> block = new Dictionary<int, object>();
        public Material material = new Material();

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.values = new Dictionary<int, object>(block);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = new Dictionary<int, object>(properties.values);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] positions = new Vector3[2];
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white, endColor = Color.white;
        public void Clear() { }
    }

    /// <summary>Plays for main.duration seconds of game time and keeps its module values.</summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startSpeed { get => system.startSpeed; set => system.startSpeed = value; }
            public float duration { get => system.duration; set => system.duration = value; }
        }

        public struct LimitVelocityOverLifetimeModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.limitVelocity; set => system.limitVelocity = value; }
        }

        [SerializeField] private MinMaxCurve startSpeed;
        [SerializeField] private float duration = 1f;
        [SerializeField] private bool limitVelocity;
        private float playStart = float.NegativeInfinity;

        public MainModule main => new MainModule { system = this };
        public LimitVelocityOverLifetimeModule limitVelocityOverLifetime => new LimitVelocityOverLifetimeModule { system = this };
        public bool isPlaying => Time.time - playStart < duration;

        public void Play() => playStart = Time.time;
        public void Stop() => playStart = float.NegativeInfinity;
        public void Clear() { }
        /// <summary>
        /// withChildren is ignored, and the result only says whether duration has not yet run out
        /// since Play; particles still alive after that are not counted.
        /// </summary>
        public bool IsAlive(bool withChildren) => isPlaying;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];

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
        public Mesh mesh;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        public bool IsCreated { get; private set; } = true;
        public void Release() => IsCreated = false;
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
    }

    public class Animator : Behaviour { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public float alpha = 1f;
    }
}

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>Keeps its clip, volume and mute; playing only records what would sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called, even for a clip that does not loop, unlike
        /// Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// volumeScale is ignored and nothing sounds; the clip is only recorded in lastOneShot.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => lastOneShot = oneShot;
    }
}
