// Stand-in for Unity's UI parts and events: texts, images and controls whose events the host fires.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float min, max = 1, current;

        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        /// <summary>Clamped to the range; a change fires onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                float v = value < min ? min : value > max ? max : value;
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        /// <summary>
        /// Only onEndEdit exists here; Unity's InputField also raises onValueChanged when text is
        /// set, which this stub never does.
        /// </summary>
        public readonly UnityEvent<string> onEndEdit = new UnityEvent<string>();
        string current = string.Empty;

        public string text
        {
            get { return current; }
            set { current = value ?? string.Empty; }
        }
    }
}
