// Stand-in for Unity's rendering, physics bodies, audio, animation, camera and immediate-mode GUI:
// plain objects that keep the values they are given and draw, play or simulate nothing (a played
// Animation only runs its clip's time over frames).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub, whereas Unity returns null when no shader by
        /// that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [SerializeField] Color m_Color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : "Material"; }
        Material() { }
        public Color color { get => m_Color; set => m_Color = value; }
        public bool SetPass(int pass) => true;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        public Mesh mesh { get => m_Mesh; set => m_Mesh = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = { new Material((Shader)null) };
        public Material material { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
        public Material[] materials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
    }
    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }

    /// <summary>Moves by what it is asked, without collisions.</summary>
    public class CharacterController : Collider
    {
        /// <summary>
        /// No gravity is applied and the result is always true, whereas Unity's SimpleMove adds
        /// gravity and returns whether the controller is grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.LiveObjects())
                    if (g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        /// <summary>
        /// The screen point is ignored, so every ray starts at the camera and points along its
        /// forward axis, whereas Unity projects the point through the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.forward);
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(l.x + Screen.width / 2f, l.y + Screen.height / 2f, l.z);
        }
    }

    public class Canvas : Behaviour { }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time, speed = 1;
        public float length => clip != null ? clip.length : 1;
        public bool enabled;
    }

    /// <summary>Legacy animation: keeps its clips and states; a played state runs over its clip's length
    /// (backwards at a negative speed), then stops at time 0; nothing moves.</summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        [SerializeField] AnimationClip m_Clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;
        public AnimationClip clip { get => m_Clip; set => m_Clip = value; }
        public bool isPlaying { get; private set; }
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, clip = m_Clip != null && m_Clip.name == name ? m_Clip : new AnimationClip { name = name } };
                return s;
            }
        }
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string name) { current = this[name]; current.enabled = true; isPlaying = true; Engine.Play(this); return true; }
        internal override bool Advance(float deltaTime)
        {
            if (!isPlaying) return false;
            current.time += deltaTime * current.speed;
            if (current.time <= 0 || current.time >= current.length) { current.time = 0; current.enabled = isPlaying = false; }
            return isPlaying;
        }
        public System.Collections.IEnumerator GetEnumerator() => states.Values.GetEnumerator();
    }

    /// <summary>Keeps its parameters; there is no state machine.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
    }

    public class AudioClip : Object { }

    /// <summary>Keeps its clip, time and playing flag; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; time = 0; }
    }

    public static class GL
    {
        public const int LINES = 1;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void LoadOrtho() { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
    }

    public sealed class GUILayoutOption { }
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
    public static class GUILayout
    {
        /// <summary>
        /// This is true only when the host has set Engine.GuiPressed to this exact text, whereas
        /// Unity returns true when the button is clicked.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) => text == Engine.GuiPressed;
    }
}
