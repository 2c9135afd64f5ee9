using UnityEngine;

/// <summary>
/// Controlls clone.
/// Is enabled for second player to have clone, which has
/// visual effects and other updates synced with host.
/// </summary>
[DisallowMultipleComponent]
public class CloneController : MonoBehaviour {

    /// <summary>
    /// Animator component.
    /// </summary>
    protected Animator animator;
    /// <summary>
    /// Rotator component.
    /// </summary>
    protected UnitRotator rotator;

    /// <summary>
    /// Position vector to update transform position faster.
    /// </summary>
    protected Vector3 position;


    protected virtual void Awake() {
        // get animator and rotator
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
    }

    /// <summary>
    /// Set the animator trigger with given name.
    /// Generally accepts code, but not used in current setup
    /// of the game.
    /// </summary>
    /// <param name="name">Trigger name.</param>
    public virtual void setAnimTrigger(string name, byte code = 1) {
        animator.SetTrigger(name);
    }

    /// <summary>
    /// Sets the animator's float value.
    /// Generally accepts code, but not used in current setup
    /// of the game.
    /// </summary>
    /// <param name="name">Parameter name.</param>
    /// <param name="value">Float value.</param>
    public virtual void setAnimFloat(string name, float value, byte code = 1) {
        animator.SetFloat(name, value);
    }

    /// <summary>
    /// Sets the animator's bool value.
    /// Generally accepts code, but not used in current setup
    /// of the game.
    /// </summary>
    /// <param name="name">Parameter name.</param>
    /// <param name="value">Bool value.</param>
    public virtual void setAnimBool(string name, bool value, byte code = 1) {
        animator.SetBool(name, value);
    }

	/// <summary>
	/// Updates the clone's position.
	/// Generally accepts code, but not used in current setup
	/// of the game.
	/// </summary>
	/// <param name="x">X position.</param>
	/// <param name="y">Y position.</param>
	public virtual void updatePosition(float x, float y, byte code = 1) {
		position.x = x;
		position.y = y;
		transform.position = position;
	}

    /// <summary>
    /// Called by host when player respawns (could happen after one second or
    /// on next stage start) to change collider.
    /// </summary>
    public virtual void dieFinal() {
        // just disable collider, very primitive way of doing this
        GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// Starts clone movement
    /// </summary>
    public virtual void startMoving() {}

    /// <summary>
    /// Stops clone movement
    /// </summary>
    public virtual void stopMoving() {}

    /// <summary>
    /// Called when clone charges charged weapon
    /// </summary>
    public virtual void charge() {}

    /// <summary>
    /// Called when clone shoots charged weapon
    /// </summary>
    public virtual void discharge() {}

    /// <summary>
    /// Called when clone dies (not die final)
    /// </summary>
    public virtual void die() {
        Collider2D[] colliders = GetComponents<Collider2D>();
        foreach (Collider2D collider in colliders)
            collider.enabled = false;

        Dieable[] dieables = GetComponents<Dieable>();
        foreach (Dieable dieable in dieables)
            dieable.onDie();
    }

    /// <summary>
    /// Gets the rotator.
    /// </summary>
    /// <returns>The rotator.</returns>
	public virtual UnitRotator getRotator(byte code = 1) {
        return rotator;
    }
}
