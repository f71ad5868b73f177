// Stand-in for the Unity engine, not the engine: objects, components, transforms and behaviours,
// written from what src/ and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed one is false and equals null.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        internal virtual bool Dead => _destroyed;

        static bool IsNull(Object o) => o is null || o.Dead;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Copies the original's object with its children into the scene, under parent, at the
        /// original's local position.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // As with AddComponent, the copy's Awake waits for the next frame here, rather than
            // running inside Instantiate as in Unity.
            var copy = Copy(original, out var root);
            root.transform.SetParent(parent, false);
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Copy(original, out var root);
            root.transform.position = position;
            root.transform.rotation = rotation;
            return copy;
        }

        static T Copy<T>(T original, out GameObject root) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            root = ((original as GameObject) ?? ((Component)(Object)original).gameObject).CopyTree(map, "(Clone)");
            foreach (var component in map.Values.OfType<Component>())
            {
                component.Remap(map);
            }
            return (T)map[original];
        }

        /// <summary>
        /// Destroys a GameObject with its children, or a component, at the end of the frame that
        /// is t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine._destroys.Add((obj, Engine._time + t));

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.SelectMany(g => g._components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal double _activatedAt = Engine._time;
        int _layer;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // The transform is not put in the component list, so GetComponent<Transform>() gives
            // null in this stub, unlike Unity, which returns the transform.
            transform = new Transform { gameObject = this };
            Engine._scene.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf { get; private set; } = true;

        internal bool Active => activeSelf && (transform._parent == null || transform._parent.gameObject.Active);

        public int layer
        {
            get => _layer;
            set => _layer = value >= 0 && value < 32 ? value : throw new ArgumentOutOfRangeException(nameof(layer), value, "A layer is 0 to 31.");
        }

        public void SetActive(bool value)
        {
            if (value && !activeSelf)
            {
                _activatedAt = Engine._time;
            }
            // No OnDisable is sent here, unlike Unity; clearing the flag only lets the next frame
            // send OnEnable after reactivation, where Unity sends it during SetActive(true).
            foreach (var behaviour in _components.OfType<MonoBehaviour>())
            {
                behaviour._enableSent &= value;
            }
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, which runs Awake and OnEnable inside AddComponent on an active object,
            // this stub defers them to the next frame, so fields set right after the call still
            // come before Awake.
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// The first active object in the scene with this name.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

        internal GameObject CopyTree(Dictionary<Object, Object> map, string suffix)
        {
            var copy = new GameObject(name + suffix) { tag = tag, _layer = _layer, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (var component in _components)
            {
                map[component] = component.CopyTo(copy);
            }
            foreach (var child in transform._children)
            {
                child.gameObject.CopyTree(map, "").transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal void DestroyTree()
        {
            _destroyed = true;
            Engine._scene.Remove(this);
            foreach (var child in transform._children.ToList())
            {
                child.gameObject.DestroyTree();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        internal override bool Dead => _destroyed || gameObject.Dead;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour._awake = behaviour._enableSent = behaviour._started = false;
            }
            owner._components.Add(copy);
            return copy;
        }

        /// <summary>
        /// Points the copy's fields that name a part of the copied tree at the same part of the
        /// copy, as the engine does.
        /// </summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object value && map.TryGetValue(value, out var copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Position in world units; a child keeps its offset from its parent, so it moves with it.
    /// Rotation is kept but does not turn the children.
    /// </summary>
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        internal void SetParent(Transform value, bool keepWorldPosition)
        {
            var world = position;
            _parent?._children.Remove(this);
            _parent = value;
            value?._children.Add(this);
            if (keepWorldPosition)
            {
                position = world;
            }
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awake, _enableSent, _started;

        /// <summary>
        /// Runs the coroutine to its first yield now, then on from the frames it waits for.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing in this stub, where Unity returns a Coroutine.
            var timer = new Timer { Owner = this, Routine = routine };
            Engine._timers.Add(timer);
            timer.Step();
        }

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine._timers.Add(new Timer { Owner = this, Method = Engine.Method(GetType(), methodName), Due = Engine._time + time, Rate = repeatRate });
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    /// <summary>
    /// A coroutine or a repeating invoke, due at a game time.
    /// </summary>
    class Timer
    {
        public MonoBehaviour Owner;
        public IEnumerator Routine;
        public System.Reflection.MethodInfo Method;
        public double Due;
        public float Rate;

        public void Step()
        {
            if (Method != null)
            {
                Engine.Call(Owner, Method, null);
                Due += Rate;
            }
            else if (Routine.MoveNext())
            {
                Due = Engine._time + (Routine.Current is WaitForSeconds wait ? wait._seconds : Engine.FrameTime);
            }
            else
            {
                Engine._timers.Remove(this);
            }
        }
    }
}
