// Stand-in for the Unity engine's UI (Text, InputField, Button, Dropdown) and events: not the
// engine. Nothing is drawn; the example reads the texts and clicks the buttons.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => this.listeners.Add(call);

        public void Invoke() => System.Array.ForEach(this.listeners.ToArray(), l => l());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => this.listeners.Add(call);

        public void Invoke(T0 arg0) => System.Array.ForEach(this.listeners.ToArray(), l => l(arg0));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Dropdown : Behaviour
    {
        private int current;

        public List<OptionData> options = new List<OptionData>();

        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>
        /// A new value is announced through onValueChanged, as when a user picks it.
        /// </summary>
        public int value
        {
            get => this.current;
            set
            {
                if (this.current != value)
                {
                    this.current = value;
                    this.onValueChanged.Invoke(value);
                }
            }
        }

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only here because SwipeHandler2 imports this namespace; nothing calls it.
    /// </summary>
    public class EventSystem : Behaviour
    {
    }
}
