/*
 * A per-unit control panel. setPlayerObject collects every component on the player object that
 * implements the run, jump, shoot, aim or special interfaces. Each control method forwards to all
 * components in the matching list. The show methods drive the cooldown and charge widgets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UnitUIManager : MonoBehaviour {
	protected GameObject playerObject;
	[SerializeField] private ButtonCooldownController shootCooldown;
	[SerializeField] private ButtonCooldownController jumpCooldown;
	[SerializeField] private ButtonCooldownController specialCooldown;
	[SerializeField] private ChargeIndicatorController chargeIndicator;
	[SerializeField] private Slider aimSlider;
	/// <summary>
	/// These lists stay empty until setPlayerObject, so controls used before then do nothing.
	/// </summary>
	private List<Runnable> runnables = new List<Runnable>();
	private List<Jumpable> jumpables = new List<Jumpable>();
	private List<Shootable> shootables = new List<Shootable>();
	protected List<Aimable> aimables = new List<Aimable>();
	private List<Speciable> speciables = new List<Speciable>();

	public virtual void setPlayerObject(GameObject player) {
		playerObject = player;
		registerInterfaces();
	}

	public void goLeft(bool on) {
		foreach(Runnable r in runnables) {
			r.runLeft(on);
		}
	}

	public void goRight(bool on) {
		foreach(Runnable r in runnables) {
			r.runRight(on);
		}
	}
	
	public void jumpUp(bool on) {
		foreach(Jumpable j in jumpables) {
			j.jumpUp(on);
		}
	}

	/// <summary>
	/// Sends only a press, with no release, for buttons that act once.
	/// </summary>
	public void jumpOnce() {
		foreach(Jumpable j in jumpables) {
			j.jumpUp(true);
		}
	}

	public void shoot(bool on) {
		foreach(Shootable s in shootables) {
			s.shoot(on);
		}
	}

	/// <summary>
	/// Only a press is sent; holding shooters such as UnitShootingManager stay on until
	/// shoot(false) arrives.
	/// </summary>
	public void shootOnce() {
		foreach(Shootable s in shootables) {
			s.shoot(true);
		}
	}

	/// <summary>
	/// The slider value is read at call time and sent to every aim target.
	/// </summary>
	public void changeAim() {
		foreach(Aimable a in aimables) {
			a.setAim(aimSlider.value);
		}
	}

	public void doSpecialAbility() {
		foreach(Speciable s in speciables) {
			s.doSpecialAbility();
		}
	}

	public virtual void showShootCooldown(float time) {
		shootCooldown.showCooldown(time);
	}

	public void showSpecialCooldown(float time) {
		specialCooldown.showCooldown(time);
	}

	public void showJumpCooldown(float time) {
		jumpCooldown.showCooldown(time);
	}

	/// <summary>
	/// The charge indicator is optional; the other widgets are used without a null check.
	/// </summary>
	public void showChargeLevel(float charge) {
		if(chargeIndicator != null) {
			chargeIndicator.setCharge(charge);
		}
	}

	public void setSpecialButtonEnabled(bool on) {
		specialCooldown.gameObject.SetActive(on);
	}

	/// <summary>
	/// Each list is cleared before filling, so calling setPlayerObject again replaces the old
	/// targets instead of adding to them.
	/// </summary>
	protected void registerInterfaces() {
		runnables.Clear();
		runnables.AddRange(playerObject.GetComponents<Runnable>());
		jumpables.Clear();
		jumpables.AddRange(playerObject.GetComponents<Jumpable>());
		shootables.Clear();
		shootables.AddRange(playerObject.GetComponents<Shootable>());
		aimables.Clear();
		aimables.AddRange(playerObject.GetComponents<Aimable>());
		speciables.Clear();
		speciables.AddRange(playerObject.GetComponents<Speciable>());
	}


}
