/*
 * Cooldown display for a joystick rather than a button. It disables the AimedCooldownJoystick on
 * the same object and hides the stick image. It reuses the base FixedUpdate fill and timing, then
 * re-enables both when the cooldown ends.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;


public class JoystickCooldownController : ButtonCooldownController
{
    [SerializeField]
    protected Image stickImage;
    AimedCooldownJoystick joystick;

    private void Awake()
    {
         joystick = gameObject.GetComponent<AimedCooldownJoystick>();
    }
   

    public override void showCooldown(float time)
    {
        joystick.enabled = false;
        stickImage.enabled = false;
        currentCooldownTIme = time;
        cooldownTime = time;
        isOnCooldown = true;
        image.fillAmount = 0;
    }

    protected override void hideCooldown()
    {
        isOnCooldown = false;
        joystick.enabled = true;
        stickImage.enabled = true;
        image.fillAmount = 1;
    }
}
