/*
 * Holds the player's money in a ProInt and pushes every change to newMoneyTextManager when one
 * exists.
 */
using UnityEngine;

public class MoneyManager : MonoBehaviour {
	public static MoneyManager instance;
	private ProInt money = new ProInt(0);

	private void MissionAwake() {
		instance = this;
	}

	private void RoundStart () {
		// Writes the current value back so the money text is refreshed at the start of a round.
		setMoney (getMoney ());
	}

	public void addMoney(int amount) {
		setMoney(money.getValue() + amount);
	}

	public void setMoney(int amount) {
		money.setValue(amount);
		if (newMoneyTextManager.instance != null) {
			newMoneyTextManager.instance.setMoney(amount);
		}
	}

	public int getMoney() {
		// Reads go through ProtectionUtils rather than the ProInt directly.
		return ProtectionUtils.Instance.fromProInt (money);
	}
}
