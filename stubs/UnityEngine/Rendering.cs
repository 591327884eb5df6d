// Stand-in for the Unity engine: Renderer, Camera (simple projection), AudioSource, ParticleSystem.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] sharedMaterialsValue = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Only checks enabled and active state; Unity's isVisible is true only while some camera
        /// actually renders the object.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Always a zero-size box at the transform position, unlike Unity, which gives the
        /// world-space box around the rendered geometry.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public Material sharedMaterial
        {
            get => sharedMaterialsValue.Length > 0 ? sharedMaterialsValue[0] : null;
            set { sharedMaterialsValue = new[] { value }; instanced = false; }
        }
        public Material[] sharedMaterials { get => (Material[])sharedMaterialsValue.Clone(); set { sharedMaterialsValue = (Material[])value.Clone(); instanced = false; } }
        // The first read gives this renderer its own copies, as Unity does.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set => sharedMaterial = value;
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials; }
            set => sharedMaterials = value;
        }
        internal override void OnCloned()
        {
            sharedMaterialsValue = (Material[])sharedMaterialsValue.Clone();
            instanced = false;
        }
        void Instance()
        {
            if (instanced) return;
            if (sharedMaterialsValue.Length == 0) sharedMaterialsValue = new[] { new Material((Shader)null) { name = "Default-Material" } };
            sharedMaterialsValue = sharedMaterialsValue.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
            instanced = true;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Taken from the screen size alone, ignoring rect, with 1 when the height is 0; Unity uses
        /// the camera's pixel rect and lets aspect be set.
        /// </summary>
        public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public static Camera main => EngineLoop.Live<Camera>().Where(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")).FirstOrDefault();
        public static Camera current => main;
        public static Camera[] allCameras => EngineLoop.Live<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfW = halfH * aspect;
            if (halfH == 0f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + p.x / (2f * halfW), 0.5f + p.y / (2f * halfH), p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float halfH = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfW = halfH * aspect;
            var local = new Vector3((v.x - 0.5f) * 2f * halfW, (v.y - 0.5f) * 2f * halfH, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            Vector3 origin = orthographic ? ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)) : transform.position;
            return new Ray(origin, orthographic ? transform.forward : far - origin);
        }
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
        public void Render() { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float playStart = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        // Plays for the clip's length (forever when looping).
        public bool isPlaying => playStart >= 0f && isActiveAndEnabled && (loop || clip == null || Time.time - playStart < clip.length);
        public void Play() { playStart = Time.time; }
        public void PlayDelayed(float delay) { playStart = Time.time + delay; }
        /// <summary>
        /// Plays nothing and leaves isPlaying untouched, unlike Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playStart = -1f; }
        /// <summary>
        /// Pause forgets the position, so UnPause counts the clip's full length again from now;
        /// Unity resumes where it paused.
        /// </summary>
        public void Pause() { playStart = -1f; }
        public void UnPause() { playStart = Time.time; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    // Plays for its duration (forever when looping); stopping it ends it at once.
    public class ParticleSystem : Component
    {
        float playStart = -1f;
        bool paused;

        public MainModule main => new MainModule(this);
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        /// <summary>
        /// 1 while playing and 0 otherwise, unlike Unity, which counts live particles.
        /// </summary>
        public int particleCount => isPlaying ? 1 : 0;
        public float time => playStart < 0f ? 0f : Time.time - playStart;

        public bool isPlaying => !paused && playStart >= 0f && (loop || Time.time - playStart < duration);
        public bool isStopped => !paused && !isPlaying;
        public bool isPaused => paused;
        public bool isEmitting => isPlaying;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            if (!paused || playStart < 0f) playStart = Time.time;
            paused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            playStart = -1f;
            paused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false, stopBehavior);
        }
        public void Pause(bool withChildren = true)
        {
            if (isPlaying) paused = true;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Pause(false);
        }
        /// <summary>
        /// Clear and Simulate do nothing here, while in Unity they remove particles and advance the
        /// simulation.
        /// </summary>
        public void Clear(bool withChildren = true) { }
        public void Simulate(float t) { }
        public void Emit(int count) { if (playStart < 0f) playStart = Time.time; }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => isPlaying || paused || (withChildren && Children().Any(p => p.IsAlive(false)));

        ParticleSystem[] Children() => GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this).ToArray();

        public struct MainModule
        {
            readonly ParticleSystem owner;
            internal MainModule(ParticleSystem owner) { this.owner = owner; }
            public float duration { get => owner.duration; set => owner.duration = value; }
            public bool loop { get => owner.loop; set => owner.loop = value; }
            public bool playOnAwake { get => owner.playOnAwake; set => owner.playOnAwake = value; }
            /// <summary>
            /// A plain field on a copy that main builds anew on each read, so a set value is lost
            /// and reads give 0; in Unity it reaches the system and defaults to 1.
            /// </summary>
            public float simulationSpeed { get; set; }
        }
    }
}
