// Stand-in for the Unity engine: objects, components, scripts and the scene's hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject is destroyed here; a component passed in is left in place, whereas
        /// Unity removes it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj is not GameObject go) return;
            if (t > 0) Host.Later(t, null, () => Destroy(go));
            else Host.Remove(go);
        }

        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Host.Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Host.Clone(original, parent, position, rotation);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string method, float time) => Host.Later(time, this, () => Host.Call(this, method));

        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Host.Later(time, this, () => { Host.Call(this, method); InvokeRepeating(method, repeatRate, repeatRate); });

        public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject", params Type[] types) : this(name, true)
        {
            foreach (var type in types) AddComponent(type);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            if (inScene) Host.Add(this);
        }

        internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake();
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Transform t && transform != null)
            {
                components[components.IndexOf(transform)] = t;
                t.localPosition = transform.localPosition;
                transform = t;
                return t;
            }
            components.Add(c);
            if (inScene) Host.Wake();
            return c;
        }

        public static GameObject Find(string name) => Host.Objects().Find(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects().FindAll(o => o.tag == tag).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting parent keeps localPosition here, so the world position moves; Unity's parent
        /// setter keeps the world position instead.
        /// </summary>
        public Transform parent { get; set; }

        Vector3 ToWorld(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? q : parent.ToWorld(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.ToWorld(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        // The world corners of the unit cube in this object's space.
        internal IEnumerable<Vector3> Corners()
        {
            for (int i = 0; i < 8; i++)
                yield return ToWorld(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
        public Rect rect;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
