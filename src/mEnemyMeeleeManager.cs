/*
 * This melee enemy polls the shared target list for the first active target inside an asymmetric
 * box, with a front and back reach in x and a vertical band. It holds the animator's "shooting"
 * state while that target stays valid. performShoot fires a pooled bullet from shootPlace.
 * Subclasses can change how attacking is signalled through setAttacking.
 */
using UnityEngine;

public class mEnemyMeeleeManager : MonoBehaviour, Dieable
{
    [SerializeField]
    private mEnemyBulletController bulletPrefab;
    private BulletPool<mEnemyBulletController> bulletPool;
    [SerializeField, Range(0, 25)]
    private float frontDistance;
    [SerializeField, Range(0, 20)]
    private float backDistance;
    [SerializeField, Range(1, 20)]
    private float maxYDistance;

    protected Animator animator;
    private UnitRotator rotator;
    private mShootingTarget nearbyEnemy;
    [SerializeField]
    private Transform shootPlace;

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
        bulletPool = new BulletPool<mEnemyBulletController>(bulletPrefab);
    }

    protected virtual void FixedUpdate()
    {
        // A new target is only searched for when none is held. A held target is kept until it
        // becomes inactive or leaves range, even if a closer one appears.
        if (nearbyEnemy == null)
        {
            nearbyEnemy = seekEnemy();
            if (nearbyEnemy != null)
            {
                setAttacking(true);
            }
        } else
        {
            checkEnemyValidness();
        }
    }

    protected virtual void setAttacking(bool on)
    {
        animator.SetBool("shooting", on);
    }

    private mShootingTarget seekEnemy()
    {
        // The list is scanned in order and the first match wins, so targets earlier in the list
        // are preferred.
        for (short i = 0; i < mCoopEnemyTargetsManager.instance.getTargets().Count; i++)
        {
            if (mCoopEnemyTargetsManager.instance.getTargets()[i].isActiveTarget() && checkDistance(mCoopEnemyTargetsManager.instance.getTargets()[i]))
            {
                return mCoopEnemyTargetsManager.instance.getTargets()[i];
            }
        }
        return null;
    }

    private void checkEnemyValidness()
    {
        if (!nearbyEnemy.isActiveTarget() || !checkDistance(nearbyEnemy))
        {
            nearbyEnemy = null;
            setAttacking(false);
        }
    }

    private bool checkDistance(mShootingTarget target)
    {
        // Front and back reach swap with facing. Facing right with a frontDistance of 3 and a
        // backDistance of 1, a target 2.5 ahead passes and one 1.5 behind fails.
        if (!rotator.isFacingRight())
        {
            if (transform.position.x - target.transform.position.x > frontDistance)
            {
                return false;
            }
            if (target.transform.position.x - transform.position.x > backDistance)
            {
                return false;
            }
        }
        else
        {
            if (transform.position.x - target.transform.position.x > backDistance)
            {
                return false;
            }
            if (target.transform.position.x - transform.position.x > frontDistance)
            {
                return false;
            }
        }

        // The target's height is subtracted, which widens the band. With a maxYDistance of 2 and a
        // height of 1, a vertical gap of up to 3 passes.
        if (Mathf.Abs(shootPlace.position.y - target.transform.position.y) - target.height > maxYDistance)
        {
            return false;
        }

        return true;
    }

    public void performShoot()
    {
        bulletPool.getBullet().initializeUnfriendlyBullet(shootPlace);
    }

    public void onDie()
    {
        enabled = false;
    }

    public void onDieFinal()
    {
    }

    public bool hasNearbyEnemy()
    {
        return nearbyEnemy != null;
    }

    /// <summary>
    /// charge and discharge are empty hooks for subclasses.
    /// </summary>
    public virtual void charge()
    {

    }

    public virtual void discharge()
    {

    }
}
