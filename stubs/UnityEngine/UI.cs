// Stand-in for the Unity engine, not the engine: the UI parts and events that src/ uses.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        public void Invoke(T0 arg0) => _listeners.ToList().ForEach(listener => listener(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float _value;

        public float minValue, maxValue = 1f;

        public float value
        {
            get => _value;
            set => _value = System.Math.Clamp(value, minValue, maxValue);
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// A change of isOn calls the onValueChanged listeners.
    /// </summary>
    public class Toggle : Behaviour
    {
        bool _isOn;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
