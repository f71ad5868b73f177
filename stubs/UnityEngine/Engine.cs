// Stand-in for the Unity engine, not the engine: the frame loop and the host's side of it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host calls: it builds the scene, keeps prefabs out of it, feeds input and runs
    /// frames. Messages go by name to the most derived class that declares them.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static double _time;
        internal static readonly List<GameObject> _scene = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> _destroys = new List<(Object, double)>();
        internal static readonly List<Timer> _timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The names of the clips played, in order, until the host clears it.
        /// </summary>
        public static readonly List<string> Sounds = new List<string>();

        /// <summary>
        /// The active objects of the scene, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects => _scene.Where(g => g.Active).ToList();

        /// <summary>
        /// Takes an object and its children out of the scene, to be copied by Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject prefab)
        {
            _scene.Remove(prefab);
            prefab.transform._children.ForEach(child => Prefab(child.gameObject));
            return prefab;
        }

        /// <summary>
        /// Names a project layer, as the project's settings do.
        /// </summary>
        public static void DeclareLayer(int layer, string name) => LayerMask._names[layer] = name;

        /// <summary>
        /// Empties the scene and resets time, input, sounds, layers and the collision settings.
        /// </summary>
        public static void Clear()
        {
            _scene.Clear();
            _destroys.Clear();
            _timers.Clear();
            Sounds.Clear();
            _time = 0;
            Input.Clear();
            Physics2D.Clear();
            LayerMask.Clear();
        }

        /// <summary>
        /// One frame: Awake and OnEnable for what is newly active, Start, FixedUpdate, the physics
        /// step, Update, the coroutines and invokes that are due, then the destroys that are due.
        /// </summary>
        public static void Frame()
        {
            _time += FrameTime;
            foreach (var behaviour in Behaviours())
            {
                if (!behaviour._awake)
                {
                    behaviour._awake = true;
                    Call(behaviour, Method(behaviour.GetType(), "Awake"), null);
                }
                if (!behaviour._enableSent && behaviour.enabled)
                {
                    behaviour._enableSent = true;
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (var behaviour in Behaviours().Where(b => !b._started && b.enabled))
            {
                behaviour._started = true;
                Send(behaviour, "Start");
            }
            Behaviours().Where(b => b._started).ToList().ForEach(b => Send(b, "FixedUpdate"));
            Physics2D.Step();
            Behaviours().Where(b => b._started).ToList().ForEach(b => Send(b, "Update"));
            _timers.RemoveAll(t => !t.Owner);
            foreach (var timer in _timers.Where(t => t.Due <= _time + 1e-6 && t.Owner.gameObject.Active).ToList())
            {
                timer.Step();
            }
            foreach (var due in _destroys.Where(d => d.at <= _time + 1e-6).ToList())
            {
                _destroys.Remove(due);
                if (due.obj is Component component)
                {
                    component._destroyed = true;
                    component.gameObject._components.Remove(component);
                }
                (due.obj as GameObject)?.DestroyTree();
            }
            Input.EndFrame();
        }

        public static void Run(int frames)
        {
            for (var i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            Objects.SelectMany(g => g._components).OfType<MonoBehaviour>().ToList();

        /// <summary>
        /// Sends a message to one behaviour if it is enabled and its object is active.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            if (behaviour.enabled && behaviour.gameObject.Active)
            {
                Call(behaviour, Method(behaviour.GetType(), message), argument);
            }
        }

        internal static void Call(MonoBehaviour behaviour, MethodInfo method, object argument) =>
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { argument }, null);

        internal static MethodInfo Method(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                }
                _methods[(type, name)] = method;
            }
            return method;
        }
    }
}
