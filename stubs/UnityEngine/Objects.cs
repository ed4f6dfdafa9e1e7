// Stand-in for Unity's objects, components and transforms (old 3.x API), written from the scripts' calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool destroyed, dying;

        public virtual string name { get { return mName; } set { mName = value; } }

        static bool Dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (Dead(a) && Dead(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        /// <summary>The object leaves the world at the end of the frame.</summary>
        public static void Destroy(Object o) { o.dying = true; }

        /// <summary>Clones the object's GameObject with its components and children; references between
        /// them point into the clone. The clone is live and active, as an instantiated prefab is.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(source, null, map);
            foreach (Component part in map.Values.OfType<Component>())
                for (System.Type t = part.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(part) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(part, mapped);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Always activates the clone and all its children; Unity's Instantiate keeps the
            // original's active flags, so an inactive original gives an inactive clone there.
            clone.SetActiveRecursively(true);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, self = false };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and unserialized ones included;
                // Unity's Instantiate copies only serialized fields and leaves the rest as a new
                // instance has them.
                var k = (Component)c.MemberwiseClone();
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                map[c] = go.Add(k);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self = true;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.objects.Add(this);
        }

        /// <summary>The object's own flag, as in Unity 3: a parent's flag does not reach its children.</summary>
        public bool active
        {
            get { return self; }
            set { self = value; if (value) Engine.Wake(this); }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new() { return Add(new T()); }

        internal T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        /// <summary>Calls the method of that name, private or public, on each script of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!self || destroyed) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Step(c);
            return c;
        }
    }

    public class Transform : Component
    {
        Transform mParent;
        internal List<Transform> children = new List<Transform>();
        N.Vector3 local;
        N.Quaternion localRot = N.Quaternion.Identity;

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 position
        {
            // Transforms here have no scale, so parent scale plays no part in the world position;
            // Unity's position also applies each parent's scale.
            get { return mParent is null ? local : (N.Vector3)mParent.position + N.Vector3.Transform(local, mParent.rotation); }
            set { local = mParent is null ? value : N.Vector3.Transform(value - mParent.position, N.Quaternion.Inverse(mParent.rotation)); }
        }

        public Quaternion rotation
        {
            get { return mParent is null ? localRot : (N.Quaternion)mParent.rotation * localRot; }
            set { localRot = mParent is null ? value : N.Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (!(mParent is null)) mParent.children.Remove(this);
                mParent = value;
                if (!(value is null)) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        /// <summary>The old form: turns by angle radians about a world axis through the transform's own position.</summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle) * (N.Quaternion)rotation;
        }
    }
}
