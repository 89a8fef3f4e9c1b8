// Stand-in for the Unity engine: the components, assets and attributes that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box at its object's position; rotation and scale are left out.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal abstract Vector3 HalfSize { get; }
        internal Vector3 Center => transform.position + center;

        internal bool Overlaps(Collider other)
        {
            var (a, b, size) = (Center, other.Center, HalfSize + other.HalfSize);
            return Math.Abs(a.x - b.x) < size.x && Math.Abs(a.y - b.y) < size.y && Math.Abs(a.z - b.z) < size.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 HalfSize => size * 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public float height = 2;
        public float radius = 0.5f;

        internal override Vector3 HalfSize => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class Rigidbody : Component
    {
        private float _fallSpeed;

        public void MovePosition(Vector3 position) => transform.position = position;

        internal void Fall(bool falling)
        {
            _fallSpeed = falling ? _fallSpeed + 9.81f * Time.deltaTime : 0;
            transform.position = transform.position - new Vector3(0, _fallSpeed * Time.deltaTime, 0);
        }
    }

    /// <summary>
    /// Empty here, while Unity's Collision carries the other collider, its contacts and the
    /// relative velocity.
    /// </summary>
    public class Collision
    {
    }

    /// <summary>
    /// Holds its parameters. A clip started by a bool parameter ends a frame later by sending its
    /// animation event, by name, to the Animator's GameObject.
    /// </summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, string> _clips = new Dictionary<string, string>();
        private Dictionary<string, int> _playing = new Dictionary<string, int>();

        public Dictionary<string, object> Parameters { get; private set; } = new Dictionary<string, object>();

        public void AddClip(string boolParameter, string endEvent) => _clips[boolParameter] = endEvent;
        public bool GetBool(string parameter) => Parameters.TryGetValue(parameter, out var value) && (bool)value;
        public int GetInteger(string parameter) => Parameters.TryGetValue(parameter, out var value) ? (int)value : 0;
        public void SetInteger(string parameter, int value) => Parameters[parameter] = value;

        public void SetBool(string parameter, bool value)
        {
            if (value && !GetBool(parameter) && _clips.ContainsKey(parameter))
            {
                _playing[parameter] = Engine.Frame + 1;
            }
            Parameters[parameter] = value;
        }

        internal void Tick()
        {
            foreach (var clip in _playing.Where(p => p.Value <= Engine.Frame).ToList())
            {
                _playing.Remove(clip.Key);
                Engine.Send(gameObject, _clips[clip.Key]);
            }
        }

        internal override Component Clone()
        {
            var clone = (Animator)base.Clone();
            clone._clips = new Dictionary<string, string>(_clips);
            clone._playing = new Dictionary<string, int>();
            clone.Parameters = new Dictionary<string, object>(Parameters);
            return clone;
        }
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] points) => positions = points;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Fills the serialized fields of [Serializable] class types, as Unity's serializer does.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var asset = new T { name = typeof(T).Name };
            foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.FieldType.IsDefined(typeof(SerializableAttribute)) && field.GetValue(asset) == null)
                {
                    field.SetValue(asset, Activator.CreateInstance(field.FieldType));
                }
            }
            return asset;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only logs here; in Unity this closes a built player and is ignored in the editor.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string menuName { get; set; }
    }
}
