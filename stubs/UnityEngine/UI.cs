// Plain stand-in for the Unity engine's UI and events: the state that the scripts set and read,
// and the Toggle's value-changed event.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Scrollbar : Behaviour
    {
        public float value { get; set; }
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }

        bool _isOn;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        /// <summary>A new value is sent to the listeners.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
