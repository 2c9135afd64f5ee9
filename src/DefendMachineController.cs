/*
 * Plays the defended machine's destruction. On death it shows the destroyed animation, hides its
 * health bar, points the camera at it, and 1.5 seconds later activates its explosion at its own
 * position.
 */
using UnityEngine;

public class DefendMachineController : MonoBehaviour, Dieable {

    [SerializeField] private Animator machineAnimator;
    [SerializeField] private int defendTime;
    [SerializeField] private GameObject healthbar;
    [SerializeField] private ExplosionEnemyBulletController explosion;

    private void Start()
    {
        UiManager.getInstance().showDefendingTime(defendTime);
    }

    public void onDie()
    {
        machineAnimator.SetTrigger("destroyed");

        // Invoke calls by method name, so renaming explode silently stops the explosion.
        Invoke("explode", 1.5f);
        healthbar.SetActive(false);

        CameraController.instance.setSmoothFollowTarget(transform);
    }

    void explode()
    {
        explosion.gameObject.SetActive(true);
        explosion.initializeEnemyBullet(transform);
    }

    public void onDieFinal()
    {
    }
}
