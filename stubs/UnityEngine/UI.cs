// Stand-in for the Unity engine's UI, event system and events (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events), written for this project. Nothing is laid out or drawn; events are real.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>An event with calls wired in the inspector (persistent) and listeners added by code.</summary>
    public abstract class UnityEventBase
    {
        private readonly List<(Object target, string method, object argument)> persistentCalls = new List<(Object, string, object)>();

        /// <summary>Wires a method of an object, as the inspector does; a clone's calls point at the clone's objects.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) => persistentCalls.Add((target, methodName, argument));

        internal void CopyPersistentFrom(UnityEventBase source, Cloner cloner)
        {
            foreach (var (target, method, argument) in source.persistentCalls)
                persistentCalls.Add((cloner.Remap(target), method, argument));
        }

        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (var (target, method, argument) in persistentCalls.ToArray())
            {
                if (target == null) continue;
                MethodInfo m = null;
                foreach (var candidate in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                    if (candidate.Name == method && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                if (m == null) continue;
                // A call with no stored argument takes the event's own value. Unity decides per
                // call whether the argument is stored or dynamic, and never falls back from one to
                // the other.
                object[] args = m.GetParameters().Length == 0 ? null : new[] { argument ?? (dynamicArgs.Length > 0 ? dynamicArgs[0] : null) };
                PlayerLoop.Guard(() => m.Invoke(target, args));
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            InvokePersistent(Array.Empty<object>());
            foreach (var l in listeners.ToArray()) PlayerLoop.Guard(() => l());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (var l in listeners.ToArray()) PlayerLoop.Guard(() => l(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            interactable = ((Selectable)source).interactable;
        }
    }

    /// <summary>
    /// Nothing here clicks a Button or checks interactable, so onClick runs only when code calls
    /// Invoke. Unity's Button invokes it on a pointer click, and only while the button is active
    /// and interactable.
    /// </summary>
    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            onClick = new ButtonClickedEvent();
            onClick.CopyPersistentFrom(((Button)source).onClick, cloner);
        }
    }

    public class Toggle : Selectable
    {
        private bool on = true;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent : UnityEvent<bool> { }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            var s = (Toggle)source;
            on = s.on;
            onValueChanged = new ToggleEvent();
            onValueChanged.CopyPersistentFrom(s.onValueChanged, cloner);
        }
    }

    public class Slider : Selectable
    {
        private float current;

        /// <summary>
        /// Changing minValue or maxValue does not re-clamp the current value here. Unity's Slider
        /// clamps it again and may raise onValueChanged.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public bool wholeNumbers { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = (float)Math.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public class SliderEvent : UnityEvent<float> { }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            var s = (Slider)source;
            minValue = s.minValue;
            maxValue = s.maxValue;
            wholeNumbers = s.wholeNumbers;
            current = s.current;
            onValueChanged = new SliderEvent();
            onValueChanged.CopyPersistentFrom(s.onValueChanged, cloner);
        }
    }

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            color = ((Graphic)source).color;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        /// <summary>
        /// Any number is stored as given. Unity's Image clamps fillAmount to the range 0 to 1.
        /// </summary>
        public float fillAmount { get; set; } = 1;

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            var s = (Image)source;
            sprite = (Sprite)cloner.Remap(s.sprite);
            fillAmount = s.fillAmount;
        }
    }
}
