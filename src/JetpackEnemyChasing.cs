/*
 * Flying enemy moved by setting its transform directly. Without a target it bobs about its start
 * height. With one, each fixed step sets height, facing and then x: near the target it sinks to
 * just above it, farther off it climbs to ascendHeight above it, and along x it closes to
 * desiredDistance, holding until the gap grows 15 percent beyond that.
 */
using UnityEngine;

public class JetpackEnemyChasing : MonoBehaviour, Dieable, NewShootTargetListener {
    
    [SerializeField]
    private float wobbleSpeed;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float descendDistance;
    [SerializeField]
    private float desiredDistance;
    [SerializeField]
    private float ascendHeight;
    [SerializeField]
    private float ascendSpeed;
    [SerializeField]
    private float descendSpeed;

    private ShootableTarget target;
    protected Animator animator;
    protected UnitRotator rotator;
    protected bool targetCaught;
    /// <summary>
    /// Captured in Start, so bobbing is centred on the spawn height.
    /// </summary>
    private float startHeight;
    private bool wobblingUp = true;

    protected virtual void Awake() {
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
    }
    protected virtual void Start() {
        startHeight = transform.position.y;
    }

    private void FixedUpdate() {
        if (hasTarget()) {
            checkHeight();
            checkRotation();
            chase();
        } else {
            wobble();
        }
    }

    private void wobble() {
        if (wobblingUp) {
            // The direction flips once the height leaves the band of ±0.5 units, and that same
            // step still moves one more increment before the reversal takes effect.
            if (transform.position.y > startHeight + 0.5f) {
                wobblingUp = false;
            }
            transform.position = new Vector3(transform.position.x, transform.position.y + wobbleSpeed * Time.fixedDeltaTime, 0);
        } else {
            if (transform.position.y < startHeight - 0.5f) {
                wobblingUp = true;
            }
            transform.position = new Vector3(transform.position.x, transform.position.y - wobbleSpeed * Time.fixedDeltaTime, 0);
        }
    }

    private void chase() {
        if (!targetCaught) {
            moveToTarget();
        } else if (Mathf.Abs(target.transform.position.x - transform.position.x) > desiredDistance * 1.15f) {
            targetCaught = false;
        }
    }

    private void checkHeight() {
        float dift = Mathf.Abs(target.transform.position.x - transform.position.x);

        // Vertical mode depends only on the horizontal gap to the target.
        if (dift < descendDistance) {
            flyDown();
        } else {
            flyUp();
        }
    }

    private void flyDown() {
        // Target band is from target y to 0.3 above it; inside it the height is left alone.
        if (transform.position.y > target.transform.position.y + 0.3f) {
            transform.position = new Vector3(transform.position.x, transform.position.y - descendSpeed * Time.fixedDeltaTime, 0);
        }else if(transform.position.y < target.transform.position.y + 0f) {
            transform.position = new Vector3(transform.position.x, transform.position.y + descendSpeed * Time.fixedDeltaTime, 0);
        }
    }

    private void flyUp() {
        // Only climbs; when already higher than the target plus ascendHeight, the height is left
        // unchanged.
        if (transform.position.y < target.transform.position.y + ascendHeight) {
            transform.position = new Vector3(transform.position.x, transform.position.y + ascendSpeed * Time.fixedDeltaTime, 0);
        }
    }

    private void moveToTarget() {
        float diffX = target.transform.position.x - transform.position.x;
        if (Mathf.Abs(diffX) < desiredDistance) {
            targetCaught = true;
            return;
        }
        // Moves speed units per second toward the target and forces z to 0.
        transform.position = new Vector3(transform.position.x + speed * Time.fixedDeltaTime * (diffX > 0 ? 1 : -1), transform.position.y, 0);
    }

    private void checkRotation() {
        if ((target.transform.position.x > transform.position.x) != rotator.isFacingRight()) {
            rotator.setFacingRight(!rotator.isFacingRight());
        }
    }

    private bool hasTarget() {
        // A destroyed target compares equal to null, so the enemy returns to bobbing.
        if (target == null) {
            return false;
        }
        return true;
    }

    public void newTarget(ShootableTarget target) {
        targetCaught = false;
        this.target = target;
    }

    public void onDie() {
        this.enabled = false;
    }

    public void onDieFinal() {
    }
    
}
