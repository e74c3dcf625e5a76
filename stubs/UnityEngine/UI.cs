// Stands in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events): the engine
// itself is not rebuilt. Nothing is drawn; the host presses a button by invoking its onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
                listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners.ToArray())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public UnityEvent<float> onValueChanged;
        [SerializeField] float m_Value;

        /// <summary>Kept between 0 and 1; onValueChanged fires when it changes.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                // Always clamps to 0 to 1, unlike Unity, which clamps to the slider's minValue and
                // maxValue.
                value = Mathf.Clamp01(value);
                if (m_Value == value)
                    return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Null until assigned, unlike Unity, where a Button creates its onClick event; nothing
        /// here checks interactable before listeners run.
        /// </summary>
        public UnityEvent onClick;
    }
}
