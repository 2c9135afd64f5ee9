/*
 * Holds the health logic shared by all counters. Subclasses register a bar, decide in getHit when
 * damage counts, and pass that damage to changeHealth. Reaching 0 marks the counter dead and tells
 * every Dieable on the object; two seconds later it calls their onDieFinal and disables the
 * component. setNewHealth revives the counter and cancels any pending finish.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class newHealthCounter : MonoBehaviour {

    [SerializeField]
    protected float maxHealth;

    protected float currentHealth;

    private HealthBar healthBar;
	
	protected bool counting = true;
	
	protected bool dead = false;
	
    protected virtual void Start() {
        currentHealth = maxHealth;
    }

    /// <summary>
    /// Subclasses call this in Awake; changeHealth, setInvulnerable and setNewHealth all need the
    /// bar to be set.
    /// </summary>
    protected void setHealthBar(HealthBar bar) {
		healthBar = bar;
        bar.show(true);
    }
	
	public void setCounting(bool on) {
        this.counting = on;
	}
	
	public void setInvulnerable(bool on) {
		this.counting = !on;
		healthBar.gameObject.SetActive(!on);
	}
	
	protected void changeHealth(float amount) {
		
		currentHealth += amount;
		
		// With 30 of 100 left, a hit of 50 gives -20, which clamps to 0 and triggers death before
		// the bar drops to 0.
		if (currentHealth <= 0) {
			currentHealth = 0;
			die();
		} else if (currentHealth > maxHealth) {
			currentHealth = maxHealth;
		}
		
		healthBar.scaleBar(currentHealth/maxHealth);
	}
	
	public void setNewHealth(int amount) {
		this.maxHealth = amount;
		this.currentHealth = amount;
		healthBar.scaleBar(currentHealth/maxHealth);
		counting = true;
		dead = false;
		CancelInvoke("diedFinal");
		enabled = true;
	}

	public abstract void getHit(float damage);

	protected virtual void die() {
		if (dead) {
            return;
        }
		
		counting = false;
		dead = true;
		
		Dieable[] dieables = GetComponents<Dieable>();
		foreach (Dieable dieAction in dieables) {
			dieAction.onDie();
		}
		
		Invoke("diedFinal", 2);
	}

	protected virtual void diedFinal() {
		Dieable[] dieables = GetComponents<Dieable>();
		foreach (Dieable dieAction in dieables) {
			dieAction.onDieFinal();
		}
		enabled = false;
	}
}
