/*
 * A health counter for machines. The authority instance keeps the health, and other instances
 * mirror it from 'H' messages that carry it as a short. Hits apply only on the authority while
 * counting. Each hit broadcasts the new value and resets the refresh interval, which then grows
 * 2.4 times after each periodic resend.
 */
using UnityEngine;
using UnityEngine.UI;

public class mMachineHealthcounter : mHealthCounter {

	private const char HEALTH = 'H';

	[SerializeField]
    private HealthBar machineHealthBar;

	private float currentRefreshTime;
	private float firstRefreshTime = 0.5f;
	private float refreshTime = 15;

	protected override void Awake () {
		base.Awake ();
		setHealthBar (machineHealthBar);
	}

	public override void getHit(float damage) {
		if (hasAuthority() && counting) {
			changeHealth (-(int)damage);
			sendHealthRefreshMessage ();
			// currentRefreshTime is not reset here. Periodic resends follow at gaps of about 0.5,
			// 1.2 and 2.88 seconds, and the first can come on the next FixedUpdate if the
			// accumulated time already exceeds 0.5.
			refreshTime = firstRefreshTime;
        }
	}

	private void sendHealthRefreshMessage () {
        sendNetworkBehaviourMessage(
			getBehaviourMessageBuilder (HEALTH)
			.addShorts(new short[] { (short)currentHealth }), false, false);
	}

    private void setHealth(int amount) {
        // Updates are ignored once local health is at or below zero, so later messages do not
        // change a machine that is down.
        if (currentHealth <= 0) {
            return;
        }
        currentHealth = amount;
        changeHealth(0);
    }

	protected void FixedUpdate () {
		if (hasAuthority()) {
			currentRefreshTime += Time.fixedDeltaTime;
			if (currentRefreshTime > refreshTime) {
				currentRefreshTime = 0;
				refreshTime *= 2.4f;
				sendHealthRefreshMessage ();
			}
		}
	}

	override protected void receiveNetworkMessage(mNetworkBehaviourMessage message) {
		switch (message.getCategory()) {
		case HEALTH:
				setHealth (message.getNextShort ());
			break;
		}
	}
}
