// Stands in for UnityEngine.UI.Button: its onClick event (listeners added in code and calls wired in the data).
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        // What a tap on the button does, as Unity's Button.Press: its onClick, when active and interactable.
        private void Press()
        {
            if (!IsActive() || !interactable) return;
            m_OnClick.Invoke();
        }
    }
}
