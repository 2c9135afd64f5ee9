/*
 * This boss variant adds camera-shake and jump actions on top of the stage cycling. performJump
 * forwards a jump to enabled Jumpable components. performJumpStomp shakes the camera and fires a
 * pooled explosion at floor height. Dying sets the dead flag and schedules a delayed death shake.
 */
using UnityEngine;

public class mGiantBossController : mBossController
{
    [SerializeField]
    private float stompShakePower;
    [SerializeField]
    private float jumpShakePower = 0.35f;
    [SerializeField]
    private float deathShakePower;
    [SerializeField]
    private Transform jumpShootPlace;
    private BulletPool<mExplosionEnemyBulletController> jumpExplosionPool;
    [SerializeField]
    private mExplosionEnemyBulletController jumpExplosionPrefab;
    [SerializeField]
    private float floorHeight;

    private Jumpable[] jumpCallReceivers;

    protected override void Awake()
    {
        base.Awake();
        jumpCallReceivers = GetComponents<Jumpable>();
        jumpExplosionPool = new BulletPool<mExplosionEnemyBulletController>(jumpExplosionPrefab);
    }

    public void performJump()
    {
        // Only Jumpable components that are currently enabled receive the jump.
        foreach(Jumpable jumper in jumpCallReceivers)
        {
            if(jumper.enabled)
            {
                jumper.jumpUp(true);
            }
        }
    }

    public void performStomp()
    {
        CameraController.instance.cameraShake(stompShakePower, transform.position);
    }

    public void performJumpStomp()
    {
        CameraController.instance.cameraShake(jumpShakePower, transform.position, 1f);
        // The shoot point is pinned to floorHeight with z at 0 before each explosion, so the blast
        // appears on the floor wherever the boss is in x.
        jumpShootPlace.position = new Vector3(jumpShootPlace.position.x, floorHeight, 0f);
        jumpExplosionPool.getBullet().initializeUnfriendlyBullet(jumpShootPlace);
    }

    private void performDeathShake()
    {
        CameraController.instance.cameraShake(deathShakePower, transform.position, 1f);
    }

    public void startMoving()
    {

    }

    public void stopMoving()
    {

    }

    public override void onDie()
    {
        base.onDie();
        // Invoke calls the method by name after 0.4 s, so renaming performDeathShake would
        // silently stop the shake.
        Invoke("performDeathShake", 0.4f);
    }
}
