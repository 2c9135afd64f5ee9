/*
 * Runs the lifecycle of a reusable bullet. initialize places, shows and enables it at a start
 * transform. impact hides it, freezes its body and deactivates it after deinitTimeout, which lets
 * BulletPool hand it out again. Listener components on the same object are told of each initialize
 * and impact.
 */
using UnityEngine;

[DisallowMultipleComponent]
public abstract class BulletController : MonoBehaviour {

	[SerializeField]
	protected 
	float deinitTimeout = 1f;

	private Rigidbody2D body;

	private SpriteRenderer sRenderer;

	private BulletInitializeListener[] initListeners;

	private BulletImpactListener[] impactListeners;

	/// <summary>
	/// Cleared by initialize and set by impact; subclasses check it so that a bullet acts at most
	/// once per flight.
	/// </summary>
	protected bool impacted = false;

	protected virtual void Awake() {
		sRenderer = GetComponent<SpriteRenderer>();
		// Listeners are gathered only here, so components added later are never notified.
		initListeners = GetComponents<BulletInitializeListener>();
		impactListeners = GetComponents<BulletImpactListener>();
	}

	protected virtual void initialize(Transform start) {
		transform.position = start.position;
		transform.rotation = start.rotation;
		showBulletGraphics(true);
		enableBulletPhysics(true);

		impacted = false;

		foreach (BulletInitializeListener listener in initListeners) {
			listener.initialize();
		}
	}

	protected virtual void deinitialize() {
		gameObject.SetActive(false);
	}

	protected virtual void impact() {
		impacted = true;
		showBulletGraphics(false);
		enableBulletPhysics(false);
		Invoke("deinitialize", deinitTimeout);

		foreach (BulletImpactListener listener in impactListeners) {
			listener.impact();
		}
	}

	protected Rigidbody2D getBody() {
		if (body == null) {
			body = GetComponent<Rigidbody2D>();
		}
		return body;
	}

	protected void showBulletGraphics(bool show) {
		if (sRenderer != null)
			sRenderer.enabled = show;
	}

	protected void enableBulletPhysics(bool enable) {
		if (!enable) {
			// A static body holds still, while a kinematic one moves by the velocity that
			// subclasses set.
			getBody().bodyType = RigidbodyType2D.Static;
		} else {
			getBody().bodyType = RigidbodyType2D.Kinematic;
		}
	}

}
