// Stand-in for the Unity engine (not Unity's code): placeholders with state and no output -
// animator, camera, renderers, sound, particles and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; }
        /// <summary>Host: a clip placeholder of the given length in seconds.</summary>
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; }
        /// <summary>Host: a controller placeholder holding the given clips.</summary>
        public RuntimeAnimatorController(params AnimationClip[] clips) { animationClips = clips; }
    }

    public enum AnimatorUpdateMode { UnscaledTime = 2 }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Remembers the state it plays, its speed and its parameters; it draws nothing.</summary>
    public class Animator : Behaviour
    {
        internal string state = "";
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    /// <summary>Holds its projection settings and colour; WorldToViewportPoint projects for real.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 1f);
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (orthographic)
                return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Math.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
            return new Vector3(local.x / (z * tan * aspect) * 0.5f + 0.5f, local.y / (z * tan) * 0.5f + 0.5f, local.z);
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Renderer : Component
    {
        Material instance;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        /// <summary>As in Unity, the first read makes this renderer's own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (instance == null)
                    instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                return instance;
            }
            set
            {
                sharedMaterial = value;
                instance = value;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; }
        /// <summary>Host: a sound placeholder of the given length in seconds.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays its clip for the clip's length (for ever when looping); no sound comes out.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] float startedAt = -1;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);

        public void Play() => startedAt = Time.unscaledTime;
        public void Stop() => startedAt = -1;
    }

    /// <summary>Plays for its duration (for ever when looping); nothing is drawn.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] float startedAt = -1;

        public float duration { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying => startedAt >= 0 && (loop || Time.time - startedAt < duration);

        public void Play() => startedAt = Time.time;
    }
}
