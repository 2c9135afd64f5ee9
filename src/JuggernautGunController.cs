/*
 * Drives a second gun that sweeps up and down while idle and shoots while a target stays in its
 * trigger. OnTriggerStay2D marks a target on any listed layer and resets a timer. FixedUpdate
 * advances that timer in checkShooting. It sets the shooting2 animator flag on, and sets it off
 * after half a second without contact. Without a target, the gun rotates back and forth between
 * minRotation and maxRotation. Each animation change and rotation is also sent to the recorder
 * when one is assigned.
 */
using UnityEngine;

public class JuggernautGunController : MonoBehaviour
{


    [SerializeField]
    private float minRotation;
    [SerializeField]
    private float maxRotation;
    [SerializeField]
    private float rotationSpeed;
    [SerializeField]
    private Animator animator;


    [SerializeField]
    private int[] targetLayers;

    [SerializeField]
    private JuggernautRecorder recorder;

    private bool hasTarget;
    /// <summary>
    /// Seconds since the last trigger contact with a target; every stay callback resets it to zero.
    /// </summary>
    private float lastTargetedTime;
    private const float TARGET_TIMEOUT = 0.5f;

    private float gunRotation;

    private bool shooting;
    /// <summary>
    /// Sweep direction; it flips when the signed angle passes a limit.
    /// </summary>
    private bool goingUp = true;

    protected virtual void Awake()
    {
        gunRotation = transform.rotation.eulerAngles.z;

    }



    private void FixedUpdate()
    {

        if (hasTarget)
        {
            checkShooting();
        }
        else
        {
            if (goingUp)
            {
                moveUp();
            }
            else
            {
                moveDown();
            }
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (isTarget(other))
        {
            lastTargetedTime = 0;
            hasTarget = true;
        }

    }

    private bool isTarget(Collider2D target)
    {
        foreach (int id in targetLayers)
        {
            if (id == target.gameObject.layer)
            {
                return true;
            }
        }
        return false;
    }

    private void checkShooting()
    {
        lastTargetedTime += Time.fixedDeltaTime;
        // Example: with a 0.02 s fixed step, about 26 steps without contact push the timer past
        // 0.5 and stop shooting.
        if (lastTargetedTime > TARGET_TIMEOUT )
        {
            shooting = false;
            animator.SetBool("shooting2", shooting);
            hasTarget = false;
            if (recorder != null)
            {
                recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTINGTWO, shooting);
            }
        }
        else if (!shooting)
        {
            shooting = true;
            animator.SetBool("shooting2", shooting);
            if (recorder != null)
            {
                recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTINGTWO, shooting);
            }
        }
    }

    public void setGunEnabled(bool enable)
    {
        // Turning the gun off clears the shooting flag and records that. Disabling the component
        // stops FixedUpdate, so neither the timer nor the sweep runs.
        if (!enable)
        {
            shooting = false;
            animator.SetBool("shooting2", false);
            if (recorder != null)
            {
                recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTINGTWO, false);
            }
        }
        this.enabled = enable;
    }

    private void moveUp()
    {
        // The limit is checked before moving, so one step can carry the angle slightly past
        // maxRotation before the direction flips.
        if(getRotation() > maxRotation)
        {
            goingUp = false;
        }
        else
        {
            setGunRotation(transform.localEulerAngles.z + Time.fixedDeltaTime * rotationSpeed);
        }
    }

    private void moveDown()
    {
        if(getRotation() < minRotation)
        {
            goingUp = true;
        }
        else
        {
            setGunRotation(transform.localEulerAngles.z - Time.fixedDeltaTime * rotationSpeed);
        }
    }

    private void setGunRotation(float rotation)
    {
        transform.localRotation = Quaternion.Euler(0, 0, rotation);
        this.gunRotation = rotation;
        if (recorder != null)
        {
            recorder.recordJuggernautGunRotation(rotation);
        }
    }

    /// <summary>
    /// Converts localEulerAngles.z, reported in 0 to 360, to a signed angle. For example, 350
    /// becomes -10, so limits below zero compare correctly.
    /// </summary>
    private float getRotation()
    {
        if (transform.localEulerAngles.z < 180)
        {
            return transform.localEulerAngles.z;
        }
        else
        {
            return transform.localEulerAngles.z - 360;
        }
    }
}
