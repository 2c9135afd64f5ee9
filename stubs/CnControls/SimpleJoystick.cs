// Stands in for the CnControls asset's SimpleJoystick and VirtualAxis: the stick is moved by the axes of the typed command `axis NAME value`.
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class VirtualAxis
    {
        public float Value { get; set; }
    }

    /// <summary>
    /// Each frame the stick reads its two input axes (by name, set by `axis NAME value`): leaving
    /// the centre presses it (OnPointerDown), each change drags it (OnDrag), coming back to the
    /// centre releases it (OnPointerUp), as a finger would.
    /// </summary>
    public class SimpleJoystick : MonoBehaviour
    {
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        protected VirtualAxis HorizintalAxis = new VirtualAxis();
        protected VirtualAxis VerticalAxis = new VirtualAxis();

        private bool pressed;
        private float inputX, inputY;

        private void OnDisable()
        {
            pressed = false;
            HorizintalAxis.Value = 0;
            VerticalAxis.Value = 0;
        }

        private void Update()
        {
            float x = Input.GetAxis(HorizontalAxisName);
            float y = Input.GetAxis(VerticalAxisName);
            bool held = x != 0 || y != 0;
            bool moved = x != inputX || y != inputY;
            inputX = x;
            inputY = y;

            if (held && !pressed)
            {
                pressed = true;
                OnPointerDown(new PointerEventData(null));
                OnDrag(new PointerEventData(null));
            }
            else if (held && moved)
            {
                OnDrag(new PointerEventData(null));
            }
            else if (!held && pressed)
            {
                pressed = false;
                OnPointerUp(new PointerEventData(null));
            }
        }

        /// <summary>The stick follows the input, kept within its round base (length at most 1).</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            float x = Mathf.Clamp(inputX, -1f, 1f);
            float y = Mathf.Clamp(inputY, -1f, 1f);
            float length = Mathf.Sqrt(x * x + y * y);
            if (length > 1f)
            {
                x /= length;
                y /= length;
            }
            HorizintalAxis.Value = x;
            VerticalAxis.Value = y;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            HorizintalAxis.Value = 0;
            VerticalAxis.Value = 0;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }
}
