/*
 * Drives an enemy's shooting from target changes. As a target listener, it switches the animator's
 * shooting state and speed when a target appears or disappears. Each fixed step the unit turns to
 * face its target, and performShoot takes a pooled bullet and launches it from shootPlace. Dying
 * disables the component, which stops the turning.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class EnemyShootingManager : MonoBehaviour, NewShootTargetListener
{
    [SerializeField]
    private EnemyBulletController bulletPrefab;
    [SerializeField]
    private float shootSpeed = 1f;
    [SerializeField]
    protected Transform shootPlace;
    [SerializeField]
    private bool turnToTarget = true;

    protected ShootableTarget currentTarget;

    protected Animator animator;

    protected bool isShooting;

    /// <summary>
    /// One pool per component, built from bulletPrefab in Awake.
    /// </summary>
    private BulletPool<EnemyBulletController> bulletPool;

    private UnitRotator rotator;


    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        bulletPool = new BulletPool<EnemyBulletController>(bulletPrefab);
        rotator = GetComponent<UnitRotator>();
    }

    public virtual void newTarget(ShootableTarget target)
    {
        currentTarget = target;

        // Acts only on transitions, so repeated targets or repeated nulls leave the shooting state
        // unchanged.
        if (isShooting && target == null)
        {
            stopShooting();
        }
        else if (!isShooting && target != null)
        {
            startShooting();
        }
    }

    protected virtual void FixedUpdate()
    {
        if (currentTarget != null)
        {
            adjustRotation();
        }
    }

    private void adjustRotation()
    {
        if (turnToTarget)
        {
            // Changes facing only when it differs from the side the target is on.
            if ((transform.position.x < currentTarget.transform.position.x) != rotator.isFacingRight())
            {
                rotator.setFacingRight(transform.position.x < currentTarget.transform.position.x);
            }
        }
    }

    public void performShoot()
    {
        bulletPool.getBullet().initializeEnemyBullet(shootPlace);
    }

    private void stopShooting()
    {
        isShooting = false;
        animator.SetBool("shooting", false);
        animator.speed = 1;
    }

    private void startShooting()
    {
        isShooting = true;
        animator.SetBool("shooting", true);
        // While shooting, the animator plays at shootSpeed. Stopping restores speed 1.
        animator.speed = shootSpeed;
    }

    public virtual void onDie()
    {
        enabled = false;
    }

    public void onDieFinal()
    { }
}
