// Stands in for UnityEngine.UI.InputField: keeps the text the player typed.
using UnityEngine;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
