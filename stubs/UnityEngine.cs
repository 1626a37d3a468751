// Stand-in for the Unity engine (UnityEngine): a plain object model with nothing drawn and nothing
// heard. It holds only the members the game's scripts call; the host drives it through Loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// False when the object is null or destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
                return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Loop.Clone((GameObject)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj)
                Loop.doomed.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        /// <summary>
        /// A new object of the loaded scene. With RectTransform among the types it is a UI object.
        /// </summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Loop.objects.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        public bool activeSelf => self;

        internal bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (self == value)
                return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy)
                Loop.Activate(this, !was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Includes this object and skips inactive children.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.self)
                    Collect(child.gameObject, found);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && !Loop.loading && activeInHierarchy)
                Loop.Wake(b);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Loop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Loop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is Behaviour b)
                b.awoken = b.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (awoken && !Loop.loading && gameObject.activeInHierarchy)
                    Loop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Calls the named method after the given seconds of scaled time, even on an inactive object.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Loop.invokes.Add(new Loop.Timer { owner = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke() => Loop.invokes.RemoveAll(t => ReferenceEquals(t.owner, this));

        public void CancelInvoke(string methodName)
        {
            Loop.invokes.RemoveAll(t => ReferenceEquals(t.owner, this) && t.method == methodName);
        }

        /// <summary>
        /// Runs the routine to its first yield now; it goes on after each frame's Update.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Loop.Routine { owner = this, body = routine };
            Loop.routines.Add(r);
            Loop.Step(r);
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        /// <summary>
        /// Stored normalised, as the engine does.
        /// </summary>
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set
            {
                Quaternion q = value.Normalised();
                localRotation = parentTransform == null ? q : (Quaternion.Inverse(parentTransform.rotation) * q).Normalised();
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position and rotation; null detaches.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(q.x / s.x, q.y / s.y, q.z / s.z);
        }

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        /// <summary>
        /// Turns by Euler degrees about the object's own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = (localRotation * Quaternion.Euler(xAngle, yAngle, zAngle)).Normalised();
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != new Vector3(0, 0, 0))
                rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void LookAt(Transform target) => LookAt(target.position);
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }
    }
}
