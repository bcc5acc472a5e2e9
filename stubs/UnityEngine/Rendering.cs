// Stand-in for the Unity engine: renderers, materials, lights, audio, particles, animation, GUITexture, Canvas, attributes, Gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        // Any name is found; the same name gives the same shader.
        public static Shader Find(string name)
        {
            // Unity's Shader.Find gives null for a name it does not know, but here every name,
            // even null, gets a shader.
            if (!found.TryGetValue(name ?? "", out var s)) found[name ?? ""] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = 2000;
        Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; renderQueue = source.renderQueue;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string prop) => colors.TryGetValue(prop, out var c) ? c : default;
        public void SetColor(string prop, Color c) => colors[prop] = c;
        public void SetFloat(string prop, float f) => floats[prop] = f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material[] mats = new Material[0];
        // This renderer's own copies; not copied by Instantiate, so a clone makes its own.
        [NonSerialized] Material[] own;

        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])mats.Clone();
            set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
        Material Own(int i)
        {
            if (own == null || own.Length != mats.Length) Array.Resize(ref own, mats.Length);
            if (own[i] == null || !ReferenceEquals(own[i], mats[i]))
            {
                var src = mats[i];
                own[i] = mats[i] = src ? new Material(src) { name = src.name + " (Instance)" } : new Material((Shader)null);
            }
            return own[i];
        }
        // The first read copies sharedMaterial for this renderer; later reads give the same copy.
        public Material material
        {
            get { if (mats.Length == 0) mats = new Material[1]; return Own(0); }
            set { sharedMaterial = value; Array.Resize(ref own, mats.Length); own[0] = value; }
        }
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; own = (Material[])mats.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 5f; }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f;
        public Color color = Color.white;
    }

    public class LensFlare : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object { public float length = 1f; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        // A clip started with Play sounds for its length in game time, or until Stop if it loops.
        bool playing; float started;
        /// <summary>
        /// The clip's time is counted in scaled game time, so time scale stretches it and pitch
        /// does not change it. Unity's audio plays in real time, at a speed set by pitch.
        /// </summary>
        public bool isPlaying => playing && (loop || Time.time < started + clip.length);
        // Every clip started here (Play and PlayOneShot), oldest first.
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        [NonSerialized] public AudioClip lastPlayed;

        bool Begin(AudioClip c)
        {
            if (!c || !enabled || !gameObject.activeInHierarchy) return false;
            played.Add(c); lastPlayed = c;
            return true;
        }
        public void Play() { if (Begin(clip)) { playing = true; started = Time.time; } }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) => Begin(c);
    }

    public class Sprite : Object { }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startSize = 1f;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { } // no particles are simulated
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        // Names asked to play, "" for the default clip.
        [NonSerialized] public List<string> played = new List<string>();
        /// <summary>
        /// Any name, known or not, plays and gives true. Unity's Animation.Play gives false when no
        /// clip of that name exists.
        /// </summary>
        public bool Play(string animation = "") { played.Add(animation); return isPlaying = true; }
        public void Stop() => isPlaying = false;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        // The drawn rect is pixelInset moved by the transform's x, y as fractions of the screen.
        public bool HitTest(Vector3 screenPos)
        {
            var p = transform.position;
            var r = pixelInset;
            r.x += p.x * Screen.width; r.y += p.y * Screen.height;
            return r.Contains(screenPos);
        }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t0, Type t1 = null, Type t2 = null) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }

    // Editor drawing: does nothing.
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
