// Stands in for the Unity engine's built-in components, assets, physics query and attributes: the
// engine itself is not rebuilt. The components hold what the scripts set; nothing is rendered,
// heard or simulated beyond what is written here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Takes the first Camera that FindObjectOfType finds, whatever its tag; Unity's
        /// Camera.main wants the MainCamera tag.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

        public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
        public void SetTrigger(string name) { parameters[name] = 1; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return GetInteger(name) != 0; }
        public int GetInteger(string name) { int value; parameters.TryGetValue(name, out value); return value; }
    }

    /// <summary>The legacy animation component: clips play for their length, one after another.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly Queue<AnimationState> queued = new Queue<AnimationState>();
        AnimationState playing;

        public AnimationState this[string name] { get { return states[name]; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        public bool IsPlaying(string name) { return playing != null && playing.name == name; }

        /// <summary>
        /// fadeLength is ignored: the new clip replaces the old one at once, where Unity blends
        /// over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            queued.Clear();
            Play(states[animation]);
        }

        public void CrossFadeQueued(string animation, float fadeLength)
        {
            if (playing == null)
                Play(states[animation]);
            else
                queued.Enqueue(states[animation]);
        }

        void Play(AnimationState state)
        {
            playing = state;
            state.time = 0;
        }

        void Update()
        {
            if (playing == null)
                return;
            playing.time += Time.deltaTime * playing.speed;
            if (playing.time >= playing.length)
                playing = null;
            if (playing == null && queued.Count > 0)
                Play(queued.Dequeue());
        }
    }

    public sealed class AnimationState
    {
        public float speed = 1;
        internal string name;
        internal float length, time;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationCurve
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag: nothing is emitted, and isPlaying never drops by itself as Unity's
        /// does when a system ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>The stand-in's shared shape of the capsule colliders: a sphere of radius around center for casts.</summary>
    public class CapsuleShape : Collider
    {
        public float height = 2;
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : CapsuleShape
    {
    }

    public class CharacterController : CapsuleShape
    {
        /// <summary>
        /// Moves straight through everything, with none of the collision handling or CollisionFlags
        /// result that Unity's Move has.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; private set; }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials;
        public bool isPartOfStaticBatch { get; internal set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (var renderer in staticBatchRoot.GetComponentsInChildren<Renderer>(true))
                renderer.isPartOfStaticBatch = true;
        }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        /// <summary>
        /// Does nothing; Unity starts playing the clip.
        /// </summary>
        public void Play() { }
    }

    public struct LayerMask
    {
        static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>
        /// Knows only the built-in layers 0 to 5: a user-defined layer name gives -1, where Unity
        /// returns its index.
        /// </summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(builtinLayers, layerName); }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; private set; }
        public Vector3 direction { get; private set; }
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public static class Physics
    {
        /// <summary>
        /// Casts the sphere along the ray against the enabled, non-trigger capsule shapes on the
        /// mask's layers; the nearest hit's distance comes out.
        /// </summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction)
        {
            float nearest = float.PositiveInfinity;
            foreach (var shape in EngineLoop.ActiveComponents().OfType<CapsuleShape>())
            {
                // Triggers are skipped whatever queryTriggerInteraction says; in Unity, Collide
                // lets triggers be hit.
                if (!shape.enabled || shape.isTrigger || (layerMask & (1 << shape.gameObject.layer)) == 0)
                    continue;
                var offset = ray.origin - (shape.transform.position + shape.transform.rotation * shape.center);
                float reach = radius + shape.radius, b = Vector3.Dot(offset, ray.direction);
                float discriminant = b * b - offset.sqrMagnitude + reach * reach;
                if (discriminant < 0 || -b + Mathf.Sqrt(discriminant) < 0)
                    continue;
                // A shape already overlapping the sphere at the origin is hit at distance 0 here;
                // Unity's SphereCast skips such colliders.
                float distance = Mathf.Max(0, -b - Mathf.Sqrt(discriminant));
                if (distance <= maxDistance)
                    nearest = Mathf.Min(nearest, distance);
            }
            hitInfo = new RaycastHit { distance = nearest };
            return nearest < float.PositiveInfinity;
        }
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        /// <summary>The snapshot last transitioned to, for the host to read.</summary>
        public static AudioMixerSnapshot current { get; private set; }

        /// <summary>
        /// Switches at once; timeToReach is ignored, where Unity blends over that time.
        /// </summary>
        public void TransitionTo(float timeToReach) { current = this; }
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts only name this namespace.
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Advertisements
{
    // Stands for the ad service; the scripts only name this namespace.
    internal static class NamespaceMarker
    {
    }
}
