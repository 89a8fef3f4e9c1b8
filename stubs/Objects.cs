// Stand-in for the Unity engine: objects, components and the hierarchy of a scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference is false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();

        /// <summary>
        /// Clones the object with its children and components; fields that pointed inside the
        /// original point at the clones.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            foreach (var component in map.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object target && map.TryGetValue(target, out var copy))
                        {
                            field.SetValue(component, copy);
                        }
                    }
                }
            }
            Engine.Refresh(clone);
            return clone;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { tag = original.tag, ActiveSelf = original.ActiveSelf };
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.Components.Skip(1))
            {
                var copy = component.Clone();
                copy.gameObject = clone;
                clone.Components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in original.transform.Children)
            {
                var copy = Copy(child.gameObject, map).transform;
                copy.parent = clone.transform;
                clone.transform.Children.Add(copy);
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when a tag that is not defined is
        /// set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => ActiveSelf;
        public bool activeInHierarchy => ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        public void SetActive(bool value)
        {
            ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();
        public Component GetComponent(string type) => Components.FirstOrDefault(c => c.GetType().Name == type);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Live;
        internal bool Started;

        public static void print(object message) => Debug.Log(message);

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.Awoken = clone.Live = clone.Started = false;
            return clone;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; internal set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var (oldPosition, oldRotation) = (position, rotation);
            parent?.Children.Remove(this);
            parent = newParent;
            newParent?.Children.Add(this);
            if (worldPositionStays)
            {
                (position, rotation) = (oldPosition, oldRotation);
            }
            Engine.Refresh(gameObject);
        }

        /// <summary>
        /// Only a direct child's exact name matches here, while Unity also takes a slash-separated
        /// path.
        /// </summary>
        public Transform Find(string childName) => Children.FirstOrDefault(c => c.name == childName);
    }
}
