using UnityEngine;

/** Class for shooting. Give it a bullet prefab and adjust it. */
[DisallowMultipleComponent]
public class UnitCooldownedShootingManager : MonoBehaviour, Shootable {
	protected Animator animator;
	protected UnitRecorder recorder;
	private bool shooting;
	[SerializeField] protected Transform shootplace;
	[SerializeField] protected UnitBulletController bulletPrefab; //this is a prefab so no set or get ares available
	[SerializeField] protected float cooldown;

	protected BulletPool<UnitBulletController> bulletPool;

	protected virtual void Awake() {
		animator = GetComponent<Animator>();
		bulletPool = new BulletPool<UnitBulletController>(bulletPrefab);
		recorder = GetComponent<UnitRecorder>();
	}

	public virtual void performShoot() {
		bulletPool.getBullet().initializeUnitBullet(shootplace);
	}

	public virtual void shoot(bool on) {
		if(on) {
			shootOnce();
		}
	}

	protected virtual void shootOnce() {
		animator.SetTrigger("shooting");
		recorder.recordTriggerAnimation(UnitTriggerAnimationRecord.SHOOTING);
		BaseUiManager.instance.getUnitControl().showShootCooldown(cooldown);
	}

}
