/*
 * Continuous shooting for a unit. shoot toggles the animator's "shooting" bool and records the
 * change. performShoot fires a single bullet taken from a pool and initialized at shootplace.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UnitShootingManager : MonoBehaviour, Shootable {
	private Animator animator;
	private UnitRecorder recorder;

	[SerializeField] private Transform shootplace;
	[SerializeField] private UnitBulletController bulletPrefab; //this is a prefab so no set or get ares available
	private BulletPool<UnitBulletController> bulletPool;

	protected virtual void Awake() {
		animator = GetComponent<Animator>();
		recorder = GetComponent<UnitRecorder>();
		bulletPool = new BulletPool<UnitBulletController>(bulletPrefab);
	}

	public virtual void shoot(bool on) {
		animator.SetBool("shooting", on);
		recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTING, on);
	}

	public void performShoot() {
		bulletPool.getBullet().initializeUnitBullet(shootplace);
	}

}
