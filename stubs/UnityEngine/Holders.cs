// Stand-in for the Unity engine: input (a finger the host puts on an object), physics, rendering, audio, animation, particles, navigation: they hold their values, no more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's input, physics, camera, rendering, audio, animation, particle and
    /// navigation types as holders of their values. Input and Physics share one tap: EngineLoop
    /// puts it on an object, Input.NextFrame steps it one frame at a time, and Physics.Raycast hits
    /// only that tapped object. A camera's ray carries its root, so it hits only objects under that
    /// root.
    /// </summary>
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum KeyCode { None = 0, E = 101, V = 118, F1 = 282, F2 = 283, F3 = 284 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>no key; a finger only as EngineLoop.Tap/Press puts it on an object: pressed for one frame, held (moving) for some, released the next.
    /// The mouse is the first finger (Unity's touches simulate it); a pinch has a second finger beside it.</summary>
    public static class Input
    {
        internal static GameObject tapTarget;
        /// <summary>0 pending, 1 pressed this frame, 4 held, 2 released this frame, 3 over</summary>
        internal static int tapStage = 3;
        internal static int heldFrames;
        internal static Vector2 moveStep;
        internal static float spreadStep;
        static Vector3 lastPosition;
        static float spread, lastSpread;

        public static Vector3 mousePosition { get; set; }
        static bool down { get { return tapStage == 1 || tapStage == 4 || tapStage == 2; } }
        public static int touchCount { get { return !down ? 0 : spreadStep != 0 ? 2 : 1; } }
        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
            Vector2 p = new Vector2(mousePosition.x + index * spread, mousePosition.y), last = new Vector2(lastPosition.x + index * lastSpread, lastPosition.y);
            TouchPhase phase = tapStage == 1 ? TouchPhase.Began : tapStage == 2 ? TouchPhase.Ended : p != last ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = p, deltaPosition = p - last, phase = phase };
        }
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapStage == 1; }
        public static bool GetMouseButton(int button) { return button == 0 && (tapStage == 1 || tapStage == 4); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && tapStage == 2; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        /// <summary>"Mouse X"/"Mouse Y": the pointer's movement this frame times the Input Manager's default sensitivity (0.1); no wheel, no keys</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return (mousePosition.x - lastPosition.x) * 0.1f;
            if (axisName == "Mouse Y") return (mousePosition.y - lastPosition.y) * 0.1f;
            return 0f;
        }

        internal static void NextFrame()
        {
            lastPosition = mousePosition;
            lastSpread = spread;
            if (tapStage == 3) return;
            if (tapStage == 2 || tapTarget == null) { tapStage = 3; tapTarget = null; return; }
            if (tapStage == 0)
            {
                tapStage = 1;
                mousePosition = lastPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                spread = lastSpread = spreadStep == 0 ? 0 : 200f;
                if (tapTarget.GetComponent<Collider>() == null) tapTarget.AddComponent<BoxCollider>();
                EngineLoop.Send(tapTarget, "OnMouseDown", null);
            }
            else if (heldFrames > 0)
            {
                heldFrames--;
                tapStage = 4;
                mousePosition += new Vector3(moveStep.x, moveStep.y, 0f);
                spread += spreadStep;
            }
            else
            {
                tapStage = 2;
                EngineLoop.Send(tapTarget, "OnMouseUp", null);
                EngineLoop.Send(tapTarget, "OnMouseUpAsButton", null);
            }
        }
        internal static void Reset() { tapTarget = null; tapStage = 3; heldFrames = 0; spreadStep = 0; mousePosition = lastPosition = Vector3.zero; spread = lastSpread = 0; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        internal static Transform Root(Transform t) { while (t.parent != null) t = t.parent; return t; }
        /// <summary>hits only the collider of the pressed object, while the finger is on it (a camera's ray: only under that camera's root)</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        /// <summary>
        /// maxDistance and the ray's direction are ignored here, so the tapped object is hit at any
        /// distance, unlike Unity, which reports only colliders along the ray within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            GameObject t = Input.tapTarget;
            if (t == null || Input.touchCount == 0 || (layerMask & (1 << t.layer)) == 0) return false;
            if (ray.viewRoot != null && Root(t.transform) != ray.viewRoot) return false;
            hitInfo.collider = t.GetComponent<Collider>();
            hitInfo.point = t.transform.position;
            hitInfo.distance = Vector3.Distance(ray.origin, hitInfo.point);
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Always a zero-size box at the object's position, unlike Unity, whose bounds enclose the
        /// collider's shape in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>
        /// Moves by the whole motion and reports no contact, unlike Unity, which stops the
        /// controller at colliders and returns the sides it touched.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
    }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>an orthographic view centred on the camera's object: enough for the screen/world conversions the code makes</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;
        public float farClipPlane { get; set; } = 1000f;
        float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            return transform.TransformPoint(new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            float h = orthographicSize, w = h * aspect;
            return new Vector3((l.x / w + 1f) / 2f * Screen.width, (l.y / h + 1f) / 2f * Screen.height, l.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.TransformDirection(Vector3.forward)) { viewRoot = Physics.Root(transform) }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, which gives null for a name it has no
        /// shader for.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        /// <summary>
        /// Only "_Color" is kept and other property names are dropped, unlike Unity, which sets the
        /// named property on the material.
        /// </summary>
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
    }
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material(Shader.Find("Standard"));
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }
    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip.length; } }
        public WrapMode wrapMode { get; set; }
    }
    /// <summary>holds its clips and which one plays; no time passes in them. On a placeholder every clip asked for exists.</summary>
    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = states.FirstOrDefault(x => x.name == name);
                if (s == null && gameObject.placeholder) states.Add(s = new AnimationState { name = name, clip = new AnimationClip { name = name } });
                return s;
            }
        }
        public bool isPlaying { get { return states.Any(s => s.enabled); } }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            Stop();
            s.enabled = true;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
    }

    public class RuntimeAnimatorController : Object { }
    /// <summary>holds its controller, speed, bools and the state last played</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public string playing { get; private set; }
        public void Play(string stateName) { playing = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class AudioClip : Object { }
    /// <summary>holds its clip and settings; isPlaying from Play until Stop</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>holds its settings and whether it plays; emits nothing</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public float duration { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public int maxParticles { get; set; } = 1000;
        public float emissionRate { get; set; } = 10f;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
    public class ParticleSystemRenderer : Renderer
    {
        public float maxParticleSize { get; set; } = 0.5f;
    }

    /// <summary>holds whether it is stopped; moves nothing</summary>
    public class NavMeshAgent : Behaviour
    {
        public bool isStopped { get; set; }
        public void Stop() { isStopped = true; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
