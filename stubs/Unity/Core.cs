// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, Transform and field attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { HideInHierarchy = 1 }

    public enum Space { World = 0, Self = 1 }

    public class Object
    {
        internal bool _dead;
        public virtual string name { get; set; }
        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b) =>
            a is null ? b is null || b._dead : b is null ? a._dead : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && _dead;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => Host.KeepOnLoad(target);
        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _comps = new List<Component>();
        internal bool _self = true, _keep, _asset;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a plain Transform to
            // objects outside UI.
            transform = new RectTransform { _go = this };
            _comps.Add(transform);
            if (root) Host._roots.Add(this);
        }

        public bool activeSelf => _self;

        public bool activeInHierarchy =>
            _self && !_dead && (transform._parent is null ? !_asset : transform._parent._go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_self == value) return;
            bool was = activeInHierarchy;
            _self = value;
            if (was != activeInHierarchy) Host.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            _comps.Add(c);
            (c as MonoBehaviour)?.Sync();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in _comps)
                if (type.IsInstanceOfType(c)) return c;
            // A missing component is added when Host.MadeOnLookup allows the type, unlike Unity,
            // which returns null when there is no such component.
            return Host.MadeOnLookup(type) ? AddComponent(type) : null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            foreach (var c in _comps)
                if (c is T t) return t;
            foreach (var ch in transform._children)
            {
                var r = ch._go.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0) return Host.Lookup(name, true);
            var q = new Queue<Transform>(Host._roots.Select(r => r.transform));
            while (q.Count > 0)
            {
                var t = q.Dequeue();
                if (!t._go._self) continue;
                if (t._go.name == name) return t._go;
                foreach (var c in t._children) q.Enqueue(c);
            }
            // A name that is not found gives a new root object with that name here, unlike Unity,
            // which returns null.
            return new GameObject(name);
        }
    }

    public class Component : Object
    {
        internal GameObject _go;
        public GameObject gameObject => _go;
        public Transform transform => _go.transform;
        public override string name { get => _go.name; set => _go.name = value; }
        public T GetComponent<T>() => _go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool _off;

        public bool enabled
        {
            get => !_off;
            set
            {
                if (_off != value) return;
                _off = !value;
                (this as MonoBehaviour)?.Sync();
            }
        }

        internal bool isActiveAndEnabled => !_off && _go.activeInHierarchy;
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _lp, _ls = Vector3.one;
        internal Quaternion _lr = Quaternion.identity;

        public Transform parent => _parent;
        public Vector3 localPosition { get => _lp; set => _lp = value; }
        public Quaternion localRotation { get => _lr; set => _lr = value; }
        public Vector3 localScale { get => _ls; set => _ls = value; }

        public Vector3 position
        {
            get => _parent is null ? _lp : _parent.ToWorld(_lp);
            set => _lp = _parent is null ? value : _parent.ToLocal(value);
        }

        public Quaternion rotation
        {
            get => _parent is null ? _lr : _parent.rotation * _lr;
            set => _lr = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        Vector3 Lossy => _parent is null ? _ls : Vector3.Scale(_parent.Lossy, _ls);

        internal Vector3 ToWorld(Vector3 p)
        {
            for (var t = this; t is object; t = t._parent) p = t._lr * Vector3.Scale(t._ls, p) + t._lp;
            return p;
        }

        internal Vector3 ToLocal(Vector3 p)
        {
            if (_parent is object) p = _parent.ToLocal(p);
            p = Quaternion.Inverse(_lr) * (p - _lp);
            return new Vector3(p.x / _ls.x, p.y / _ls.y, p.z / _ls.z);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(eulers), relativeTo);

        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) =>
            Turn(Quaternion.AngleAxis(angle, axis), relativeTo);

        void Turn(Quaternion q, Space s)
        {
            if (s == Space.Self) _lr = _lr * q;
            else rotation = q * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, sc = Lossy;
            Quaternion rot = rotation;
            bool was = _go.activeInHierarchy;
            if (_parent is null) Host._roots.Remove(_go);
            else _parent._children.Remove(this);
            _parent = p;
            if (p is null) Host._roots.Add(_go);
            else p._children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var pl = p is null ? Vector3.one : p.Lossy;
                _ls = new Vector3(sc.x / pl.x, sc.y / pl.y, sc.z / pl.z);
            }
            if (was != _go.activeInHierarchy) Host.Sync(_go);
        }

        internal Transform Child(string n) => _children.FirstOrDefault(c => c._go.name == n);

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var next = t.Child(part);
                if (next is null)
                {
                    // A path segment that does not exist is created as a child here, so Find never
                    // gives null, unlike Unity, which returns null when any segment is absent.
                    next = new GameObject(part, false).transform;
                    next._parent = t;
                    t._children.Add(next);
                }
                t = next;
            }
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector3 anchoredPosition3D { get => _lp; set => _lp = value; }

        internal void CopyFrom(RectTransform o)
        {
            _lp = o._lp;
            _lr = o._lr;
            _ls = o._ls;
            sizeDelta = o.sizeDelta;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip text is dropped here, unlike Unity's TooltipAttribute, which keeps it in its
        /// tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Min and max are dropped here, unlike Unity's RangeAttribute, which keeps them in its min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
