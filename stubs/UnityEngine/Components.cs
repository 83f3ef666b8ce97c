// A plain stand-in for the Unity engine: the built-in components and assets that the game's scripts
// use. There is no rendering, sound, physics contact, animation clip or navmesh; each keeps the
// values it is given so the game and a host can read them back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }
    public enum Space { World, Self }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum KeyCode { None, UpArrow, DownArrow }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>Moves its object by velocity each frame; there are no collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        /// <summary>Changes the angular velocity by the torque, turned by the body's rotation, times deltaTime, capped at maxAngularVelocity.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque * Time.deltaTime;
            float m = angularVelocity.magnitude;
            if (m > maxAngularVelocity) angularVelocity = angularVelocity / m * maxAngularVelocity;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    /// <summary>Keeps the parameters it is set; a trigger reads true until ResetTrigger.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool applyRootMotion { get; set; }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);
    }

    /// <summary>No sound device: it keeps the last clip and volume scale it was given.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in only.</summary>
        public AudioClip lastClip;
        /// <summary>Stand-in only.</summary>
        public float lastVolumeScale;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastClip = clip;
            lastVolumeScale = volumeScale;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Stand-in only: a blank placeholder clip.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Color color;
        public Material(Shader shader) { }
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var v) ? v : 0f;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>Only shaders that the host has added; null for any other name.</summary>
        public static Shader Find(string name) => shaders.TryGetValue(name, out var s) ? s : null;

        /// <summary>Stand-in only: makes a shader that Find returns.</summary>
        public static Shader Add(string name) => shaders[name] = new Shader { name = name };

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight toward the destination at its speed, unless stopped; there is no navmesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        internal bool hasDestination;
        public float speed;
        public bool isStopped;
        public float stoppingDistance;
        public Vector3 destination { get => target; set { target = value; hasDestination = true; } }
        public float remainingDistance => (target - transform.position).magnitude;
    }
}

namespace UnityEngine.PostProcessing
{
    /// <summary>A plain stand-in for the post-processing package's helper.</summary>
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
