// Stand-in for the Unity engine and its UI and TextMeshPro packages, not those: the events, buttons,
// sliders, texts, dropdowns and input fields that the game's scripts and scenes use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ToList().ForEach(call => call());
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            calls.ToList().ForEach(call => call(arg0));
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent(); // (host)
    }

    /// <summary>
    /// The value is kept between 0 and 1; a change invokes onValueChanged, also when a script sets it.
    /// </summary>
    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get
            {
                return current;
            }
            set
            {
                float clamped = System.Math.Clamp(value, 0f, 1f);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    /// <summary>
    /// A change of value invokes onValueChanged.
    /// </summary>
    public class TMP_Dropdown : Behaviour
    {
        int current;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get
            {
                return current;
            }
            set
            {
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    /// <summary>
    /// (host) A typed character goes through the validator, which edits the text; without one it is
    /// appended.
    /// </summary>
    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public TMP_InputValidator inputValidator;
        int caretPosition;

        public void Append(char input)
        {
            if (inputValidator == null)
            {
                text += input;
                caretPosition++;
            }
            else
            {
                inputValidator.Validate(ref text, ref caretPosition, input);
            }
        }
    }
}
