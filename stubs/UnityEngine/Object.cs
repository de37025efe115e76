// Stand-in for Unity's engine (UnityEngine): objects, components and the transform hierarchy.
// A plain replacement, not Unity: it holds what the app's scripts and the example host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>False for null and once destroyed, as Unity's own test.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Destroys a game object with its children and components; null is ignored.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && go) Engine.Destroy(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject)?.transform ?? ((Component)target).transform;
            while (t.parent) t = t.parent;
            t.gameObject.kept = true;
        }

        /// <summary>Copies a game object's hierarchy (see Engine.Clone).</summary>
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original as GameObject) as T;
    }

    /// <summary>Components that live on a canvas: their object's transform is a RectTransform.</summary>
    internal interface IRect { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!asset && Engine.deferred == 0) Engine.Say((value ? "show " : "hide ") + name);
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A RectTransform replaces the object's Transform, as in Unity.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) { UseRect(); return transform; }
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is IRect) UseRect();
            Attach(c);
            Engine.Sync(this);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        /// <summary>Swaps the plain Transform for a RectTransform, keeping its place and values.</summary>
        internal void UseRect()
        {
            var old = transform;
            if (old is RectTransform) return;
            var rt = new RectTransform { localPosition = old.localPosition, localScale = old.localScale, localEulerAngles = old.localEulerAngles, localRotation = old.localRotation };
            rt.parentT = old.parentT;
            rt.parentT?.children.Insert(rt.parentT.children.IndexOf(old), rt);
            rt.parentT?.children.Remove(old);
            foreach (var child in old.children) child.parentT = rt;
            rt.children.AddRange(old.children);
            rt.gameObject = this;
            components[components.IndexOf(old)] = rt;
            transform = rt;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<Renderer>();
            return go;
        }
    }

    public enum PrimitiveType { Quad }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>This object's and its descendants' components, depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Engine.Subtree(gameObject).Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    /// <summary>Gets the life cycle calls (Awake, OnEnable, Start, Update, OnDisable) while enabled on an active object.</summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, live, started;
    }

    public class MonoBehaviour : Behaviour
    {

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>Starts the IEnumerator method of that name, private ones too.</summary>
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value); }

        /// <summary>World position: the parent's position plus localPosition.</summary>
        public Vector3 position
        {
            get => (parentT ? parentT.position : Vector3.zero) + localPosition;
            set => localPosition = value - (parentT ? parentT.position : Vector3.zero);
        }

        /// <summary>Moves under a new parent, keeping the world position as Unity does.</summary>
        public void SetParent(Transform p)
        {
            var world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            position = world;
            Engine.Sync(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>Kept as localPosition's x and y.</summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}
