/*
 * Health logic shared by the player and enemy counters, where each subclass decides in getHit how
 * damage is applied. changeHealth keeps health within 0 to max and updates the bar. Reaching 0
 * starts death: Dieable components get onDie at once and onDieFinal two seconds later, after which
 * this component disables itself.
 */
using UnityEngine;

public abstract class mHealthCounter : mNetworkBehaviour
{
    [SerializeField]
    protected int maxHealth;
    protected int currentHealth;

    private HealthBar healthBar;

    /// <summary>
    /// counting gates damage and healing in the subclasses. It is cleared on death and while
    /// invulnerable.
    /// </summary>
    protected bool dead, counting = true;

    protected virtual void Start()
    {
        currentHealth = maxHealth;
    }

    /// <summary>
    /// changeHealth uses the bar without a null check, so a subclass sets one before any health
    /// change.
    /// </summary>
    protected void setHealthBar(HealthBar bar)
    {
        healthBar = bar;
        bar.show(true);
    }

    public void setCounting(bool on)
    {
        counting = on;
    }

    public void setInvulnerable(bool on)
    {
        counting = !on;
        // Invulnerability also hides the bar's object, and ending it shows the bar again.
        healthBar.gameObject.SetActive(!on);

    }

    protected void changeHealth(int amount)
    {
        currentHealth += amount;
        // For example, health 5 with an amount of -8 drops to -3, is set to 0, and starts death.
        if(currentHealth <= 0)
        {
            currentHealth = 0;
            die();
        }
        else if(currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
        // The bar receives the fraction of max health left, from 0 to 1.
        healthBar.scaleBar((float)currentHealth / (float)maxHealth);
    }

    public void setNewHealth(int amount)
    {
        maxHealth = amount;
        currentHealth = amount;
        if (healthBar != null)
        {
            healthBar.scaleBar(currentHealth / maxHealth);
        }
        counting = true;
        dead = false;
        // Cancels a pending diedFinal from an earlier death so that the counter is not disabled
        // after being given new health.
        CancelInvoke("diedFinal");
        enabled = true;
    }

    protected virtual void die()
    {
        // Stops onDie from firing twice and the final stage from being scheduled twice.
        if (dead)
            return;

        counting = false;
        dead = true;
        Dieable[] dieables = GetComponents<Dieable>();
        foreach (Dieable die in dieables)
        {
            die.onDie();
        }
        Invoke("diedFinal", 2);
    }

    protected virtual void diedFinal()
    {
        Dieable[] dieables = GetComponents<Dieable>();
        foreach (Dieable die in dieables)
        {
            die.onDieFinal();
        }
        enabled = false;
    }

    public abstract void getHit(float damage);
}
