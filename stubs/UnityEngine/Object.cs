// Unity エンジンのスタンドイン：Object, GameObject, Component, MonoBehaviour, Transform
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    public class Object
    {
        internal bool m_destroyed;

        public string name { get; set; }

        // 破棄済みのオブジェクトは null と等しい
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed;
            bool bNull = b is null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object obj ? this == obj : base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) => Host.Destroy(o);

        /// <summary>
        /// A Component argument throws InvalidCastException here, whereas Unity accepts a component
        /// and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).Root.m_persistent = true;

        /// <summary>
        /// A non-GameObject original throws NullReferenceException here, while Unity clones any
        /// Object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            Host.Instantiate(original as GameObject, (original as GameObject).transform.position) as T;

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which applies it.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Host.Instantiate(original as GameObject, position) as T;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_persistent;
        internal bool m_prefab;
        bool m_activeSelf = true;

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives non-UI objects a plain
            // Transform.
            transform = new RectTransform();
            transform.m_gameObject = this;
            m_components.Add(transform);
            Host.m_objects.Add(this);
        }

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        internal bool InScene => !m_destroyed && !Root.m_prefab;

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Host.Activate(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (!Host.m_building && InScene && activeInHierarchy)
            {
                Host.Awaken(c);
            }
            return c;
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

        // 自身は常に、子はアクティブなものだけ探す
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>(m_components.OfType<T>());
            foreach (var child in transform.m_children.Where(t => t.gameObject.activeSelf))
            {
                list.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return list.ToArray();
        }

        public static GameObject Find(string name) =>
            Host.m_objects.FirstOrDefault(o => o.name == name && o.InScene && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public string tag => m_gameObject.tag;

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();

        internal virtual void Awaken()
        {
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                bool was = m_enabled;
                m_enabled = value;
                // Disabling sends no OnDisable here, unlike Unity.
                if (!was && value && m_awoken && gameObject.activeInHierarchy)
                {
                    Host.Send(this as MonoBehaviour, "OnEnable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        public void Invoke(string methodName, float time) => Host.m_invokes.Add((this, methodName, Time.time + time));

        internal override void Awaken()
        {
            Host.Send(this, "Awake");
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        // 回転と拡大率はワールド座標に含めない
        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent == null ? value : value - m_parent.position;
        }

        public Vector3 right => Turn(new Vector3(1, 0, 0));
        public Vector3 up => Turn(new Vector3(0, 1, 0));

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value, true);
        }

        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        /// <summary>
        /// Only a direct child whose name equals the whole string matches. Unity also follows
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string name) => m_children.FirstOrDefault(t => t.gameObject.name == name);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            if (!was && gameObject.activeInHierarchy)
            {
                Host.Activate(gameObject);
            }
        }

        public void Translate(float x, float y, float z)
        {
            position += Turn(new Vector3(x, y, z));
        }

        Vector3 Turn(Vector3 v)
        {
            double rad = localEulerAngles.z * System.Math.PI / 180.0;
            float c = (float)System.Math.Cos(rad);
            float s = (float)System.Math.Sin(rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
