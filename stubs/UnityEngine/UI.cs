// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and TextMesh Pro (TMPro): the
// state of the widgets that the game's scripts read and write, and the onValueChanged events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToList()) Host.Run(() => call(arg0));
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public bool IsInteractable() => interactable;

        public void Select()
        {
            if (!gameObject.activeInHierarchy) return;
            Host.focused = this;
            if (this is InputField field) field.selectAll = true;
        }
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
    }

    public class Toggle : Selectable
    {
    }

    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard,
            IntegerNumber,
            Password
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";
        private int caret;
        internal bool selectAll;

        public ContentType contentType;
        public char asteriskChar = '*';
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (contentType == ContentType.IntegerNumber)
                    value = new string(value.Where((c, i) => char.IsDigit(c) || (c == '-' && i == 0)).ToArray());
                if (value == m_Text) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }

        public bool isFocused => Host.focused == this;

        /// <summary>
        /// caretPosition has no setter here, unlike Unity's InputField, where it can be set; only
        /// Enter moves the caret.
        /// </summary>
        public int caretPosition => Math.Min(caret, m_Text.Length);

        /// <summary>
        /// The host's keyboard: one character typed at the caret. The first after focus replaces
        /// the text, which focus selects as a whole.
        /// </summary>
        public void Enter(char c)
        {
            int at = selectAll ? 0 : caretPosition;
            caret = at + 1;
            text = (selectAll ? "" : m_Text).Insert(at, c.ToString());
            selectAll = false;
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text) => this.text = text;
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private int m_Value;

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Math.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(m_Value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }

        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData(t)));
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";

        /// <summary>No renderer: ten units a character.</summary>
        public float preferredWidth => text.Length * 10f;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
