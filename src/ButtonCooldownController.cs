/*
 * Disables a button for a set time and shows the progress as an image fill. showCooldown starts
 * the countdown, FixedUpdate advances the fill each physics step, and hideCooldown runs when time
 * runs out. Subclasses override both to change what is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCooldownController : MonoBehaviour
{
    [SerializeField]
    private Button button;
    [SerializeField]
    protected Image image;

    protected bool isOnCooldown;
    protected float cooldownTime;
    protected float currentCooldownTIme;


    public virtual void showCooldown(float time)
    {
        button.interactable = false;
        currentCooldownTIme = time;
        cooldownTime = time;
        isOnCooldown = true;
        image.fillAmount = 0;
    }

    protected virtual void hideCooldown()
    {
        button.interactable = true;
        isOnCooldown = false;
        image.fillAmount = 1;
    }


    private void FixedUpdate()
    {
        if (isOnCooldown)
        {
            // Example: with time 2 and 1.5 left, the fill is (2 - 1.5) / 2 = 0.25.
            image.fillAmount = (cooldownTime - currentCooldownTIme) / cooldownTime;
            currentCooldownTIme -= Time.fixedDeltaTime;
            if (currentCooldownTIme <= 0)
            {
                hideCooldown();
            }
        }

    }
}
