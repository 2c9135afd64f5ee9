/*
 * This component drives a ranged enemy from target notifications. newTarget switches shooting on
 * or off only when the presence of a target changes. While shooting, the enemy faces the target
 * and the animator runs at shootSpeed. performShoot takes a bullet from the pool and fires it from
 * shootPlace.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mEnemyBasicShootingManager : mEnemyShootingManager
{
    [SerializeField]
    private mEnemyBulletController bulletPrefab;
    [SerializeField]
    protected Transform shootPlace;
    protected mShootingTarget currentTarget;
    protected Animator animator;
    protected bool isShooting;
    private BulletPool<mEnemyBulletController> bulletPool;
    private UnitRotator rotator;
    [SerializeField]
    private float shootSpeed = 1f;
    [SerializeField]
    private bool turnToTarget = true;

    protected void Awake()
    {
        animator = GetComponent<Animator>();
        bulletPool = new BulletPool<mEnemyBulletController>(bulletPrefab);
        rotator = GetComponent<UnitRotator>();
    }

    /// <summary>
    /// Replacing one non-null target with another only swaps currentTarget and leaves the shooting
    /// state untouched.
    /// </summary>
    public override void newTarget(mShootingTarget target)
    {
        currentTarget = target;
        if(isShooting && target == null)
        {
            stopShooting();
        } else if(!isShooting && target != null)
        {
            startShooting();
        }
    }

    protected virtual void FixedUpdate()
    {
        if (isShooting)
        {
            adjustRotation();
        }
    }

    private void adjustRotation()
    {
        if (turnToTarget)
        {
            // If the target is exactly level in x, the comparison is false, so the enemy faces
            // left.
            if ((transform.position.x < currentTarget.transform.position.x) != rotator.isFacingRight())
            {
                rotator.setFacingRight(transform.position.x < currentTarget.transform.position.x);
            }
        }
    }

    public void performShoot()
    {
        bulletPool.getBullet().initializeUnfriendlyBullet(shootPlace);
    }

    private void stopShooting()
    {
        isShooting = false;
        animator.SetBool("shooting", false);
        // The animator speed is restored to normal because startShooting scaled it to shootSpeed.
        animator.speed = 1;
    }

    private void startShooting()
    {
        isShooting = true;
        animator.SetBool("shooting", true);
        animator.speed = shootSpeed;
    }

    /// <summary>
    /// Disabling the component stops FixedUpdate, but it leaves the animator's shooting state as it
    /// was.
    /// </summary>
    public virtual void onDie()
    {
        enabled = false;
    }
}
