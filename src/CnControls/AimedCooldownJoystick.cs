/*
 * Extends the simple joystick so that drags are reshaped by a sensitivity curve and reported as an
 * aim value, and releasing the stick fires one shot callback. Each bind method replaces its single
 * handler, and both handlers must be bound before input arrives.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class AimedCooldownJoystick : SimpleJoystick
    {
        public AnimationCurve SensitivityCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f) });

        private Action onShootOnce;
        private Action<float> onChangeAim;
        
        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);

            float x = this.HorizintalAxis.Value;
            float y = this.VerticalAxis.Value;

            float xSign = Mathf.Sign(x);
            float ySign = Mathf.Sign(y);

            // The curve is applied to each axis magnitude and the sign is put back, which keeps
            // left/right and up/down symmetric.
            this.HorizintalAxis.Value = xSign * this.SensitivityCurve.Evaluate(xSign * x);
            this.VerticalAxis.Value = ySign * this.SensitivityCurve.Evaluate(ySign * y);

            onChangeAim(getAimingAngle(this.HorizintalAxis.Value, this.VerticalAxis.Value));
        }

        private float getAimingAngle(float x, float y)
        {
            // Straight up (0, 1) gives 1, right (1, 0) gives |90 - 180| / 180 = 0.5, and straight
            // down gives 0. When x < 0 the result is made negative.
            float absAngle = (Mathf.Abs(Mathf.Abs(Mathf.Atan2(x, y) * Mathf.Rad2Deg) - 180) / 180);
            return x < 0 ? -absAngle : absAngle;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            onShootOnce();
        }

        public void bindOnShootOnce(Action onShootOnce)
        {
            this.onShootOnce = onShootOnce;
        }

        public void bindOnChangeAim(Action<float> onChangeAim)
        {
            this.onChangeAim = onChangeAim;
        }
    }
}
