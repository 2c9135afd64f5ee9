/*
 * Tracks an enemy's health in co-op, where each player applies its own hits. Each side keeps a
 * running total of the damage it has dealt in a synchronized value that sends 'D' messages. The
 * other side applies only the amount by which a received total exceeds the last one it heard. On
 * death, Rewardable components get the local share of max health, and the victory conditions are
 * told about both spawn and death.
 */
using UnityEngine;

public class mCoopEnemyHealthCounter : mHealthCounter
{

    [SerializeField]
    private HealthBar enemyHealthBar;

    private mSynchronizedValue<int> localDamageTaken;
    private int remoteDamageTaken;

    protected override void Awake()
    {
        base.Awake();
        localDamageTaken = new mSynchronizedValue<int>(0, this, sendDamageTakenRefresh, 1, 2, true);
        setHealthBar(enemyHealthBar);
    }

    protected override void Start()
    {
        base.Start();
        mCoopVictoryConditions.instance.enemyUnitSpawned();
    }    

    protected override void die()
    {
        // Prevents a second death from rewarding again or reporting the unit to the victory
        // conditions twice.
        if (dead)
            return;

        base.die();
        Rewardable[] rewarded = GetComponents<Rewardable>();
        foreach (Rewardable reward in rewarded)
            reward.reward((float)localDamageTaken.getValue() / (float)maxHealth);
        mCoopVictoryConditions.instance.enemyUnitDied();
    }

    public override void getHit(float damage)
    {
        if (enabled && counting)
        {
            // Damage is cut down to a whole number before it is counted. For example, a hit of 7.9
            // counts as 7.
            localDamageTaken.setValue(localDamageTaken.getValue() + (int)damage);
            changeHealth(-(int)damage);
        }
    }

    private void sendDamageTakenRefresh()
    {
        // The total is sent as an unsigned 16-bit value.
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('D').addUShorts((ushort)localDamageTaken.getValue()), false, false);
    }

    private void setRemoteDamageTaken(int damage)
    {
        // Totals only grow, so a repeated or older message changes nothing. For example, received
        // totals of 10 and then 25 remove 10 and then 15 health.
        if(damage > remoteDamageTaken && counting)
        {
            changeHealth(remoteDamageTaken - damage);
            remoteDamageTaken = damage;
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        switch (message.getCategory())
        {
            case 'D':
                setRemoteDamageTaken(message.getNextUShort());
                break;
        }
    }
}
