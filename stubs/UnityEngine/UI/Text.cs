// Stands in for UnityEngine.UI.Text (keeps its string, size and colour) and the TextGenerator it caches.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;

        [NonSerialized] private TextGenerator m_TextCache;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (m_TextCache == null) m_TextCache = new TextGenerator();
                m_TextCache.populate(m_Text);
                return m_TextCache;
            }
        }
    }

    // The laid-out characters of a Text; every character counts as visible (no clipping here).
    public class TextGenerator
    {
        private int m_CharacterCountVisible;

        internal void populate(string text)
        {
            m_CharacterCountVisible = text == null ? 0 : text.Length;
        }

        public int characterCountVisible
        {
            get { return m_CharacterCountVisible; }
        }
    }
}
