// Stand-in for the Unity engine (not the engine): objects, game objects, components and transforms,
// with the lifecycle messages and the "destroyed equals null" rule that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // The root of the object's hierarchy is marked as kept, so calling this on a child
            // keeps its whole root; Unity honours it only for root objects and warns for others.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub searches only components, so asking for GameObject gives an empty array, while
        /// Unity also returns active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.components.Where(c => c && c.gameObject.activeInHierarchy).OfType<T>().ToArray();

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            T copy = Engine.Copy(original, parent);
            if (worldPositionStays) Engine.RootOf(copy).transform.position = Engine.RootOf(original).transform.position;
            Engine.Activate(Engine.RootOf(copy));
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Engine.Copy(original, parent);
            Engine.RootOf(copy).transform.position = position;
            Engine.RootOf(copy).transform.rotation = rotation;
            Engine.Activate(Engine.RootOf(copy));
            return copy;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool keptOnLoad;
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            // Every new object gets a RectTransform here, unlike Unity, where a plain GameObject
            // gets a Transform and only UI objects get a RectTransform.
            AddComponent<RectTransform>();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;
        public SceneManagement.Scene scene => transform.root.gameObject.keptOnLoad ? new SceneManagement.Scene { buildIndex = -1 } : Engine.activeScene;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) Engine.Deactivate(this);
            else if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type) && components.Count > 0) return transform;
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            Engine.components.Add(c);
            if (c is MonoBehaviour && !Engine.building && activeInHierarchy) Engine.Activate(this);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T mine = GetComponent<T>();
            if (mine != null) return mine;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (b) Engine.Call(b, methodName, value);
        }

        /// <summary>
        /// A tag that no object carries gives null in this stub; Unity throws a UnityException when
        /// the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Activate(gameObject);
                    else Engine.Disable(b);
                }
            }
        }

        public bool isActiveAndEnabled => enabled && this && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, value), methodName);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName)) c.stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this)) c.stopped = true;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool stopped;
        internal object waitingFor;
        internal int frame;
        internal float until;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent => parentTransform;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // World position is the parent's position plus the local one, ignoring the parent's
            // rotation and scale, which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
        /// <summary>
        /// relativeTo is ignored and the move is added to the local position as it is; in Unity,
        /// Space.Self first turns it by the transform's rotation.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => localPosition += translation;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void SetAsLastSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Add(this);
        }

        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);
    }
}
