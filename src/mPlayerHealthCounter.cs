/*
 * Player health where only the owning side applies damage and healing, and the other side copies
 * health from 'H' messages. The owner sends its health on a timer whose interval drops to 0.2 s
 * after each change and then grows. Death goes out as a 'D' message, and only its handler runs the
 * base death.
 */
using UnityEngine;

public class mPlayerHealthCounter : mHealthCounter
{
    [SerializeField]
    private HealthBar localPlayerHealthBar, otherPlayerHealthBar;

    /// <summary>
    /// Keeps the fractional part of healing between calls. For example, heals of 0.4 and then 0.7
    /// add 0 and then 1 health, leaving 0.1.
    /// </summary>
    private float healingReceived;

    private float currentRefreshTime, firstRefreshTime = 0.2f, refreshTime = 5;


    protected override void Start()
    {
        base.Start();
        if (hasAuthority())
        {
            setHealthBar(localPlayerHealthBar);
        }
        else
        {
            setHealthBar(otherPlayerHealthBar);
        }
    }

    public override void getHit(float damage)
    {
        if (hasAuthority() && counting)
        {
            changeHealth(-(int)(damage));
            // The next refresh follows soon after a change, because the interval shrinks to 0.2 s.
            refreshTime = firstRefreshTime;
        }
    }

    public void heal(float healing)
    {
        if (hasAuthority() && counting)
        {
            healingReceived += healing;
            int healingAmount = (int)healingReceived;
            changeHealth(healingAmount);
            healingReceived -= healingAmount;
            refreshTime = firstRefreshTime;
        }
    }

    private void sendHealthRefreshMessage()
    {
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('H').addShorts((short)currentHealth), false, false);
    }

    private void setHealth(int amount)
    {
        // Once a copy reaches 0 health it ignores later values, so a late message cannot bring it
        // back to life.
        if (currentHealth <= 0)
            return;

        currentHealth = amount;
        // A change of zero still clamps the copied value, updates the bar, and starts death when
        // the value is 0 or less.
        changeHealth(0);
    }

    protected void FixedUpdate()
    {
        if (hasAuthority())
        {
            currentRefreshTime += Time.fixedDeltaTime;
            if(currentRefreshTime > refreshTime)
            {
                currentRefreshTime = 0;
                // Each send makes the interval 2.5 times longer: 0.2, then 0.5, then 1.25 s, and
                // so on, until the next change resets it.
                refreshTime *= 2.5f;
                sendHealthRefreshMessage();
            }
        }
    }

    protected override void die()
    {
        // Does not run the base death here. Only the owner sends 'D', and the base death runs in
        // the 'D' handler below.
        if (hasAuthority())
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('D'), true, true);
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        switch (message.getCategory())
        {
            case 'H':
                setHealth(message.getNextShort());
                break;
            case 'D':
                base.die();
                break;
        }
    }
}
