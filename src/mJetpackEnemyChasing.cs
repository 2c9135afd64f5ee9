/*
 * Chasing enemy that flies: while far from the target horizontally it climbs toward flightHeight
 * above it, and within descendDistance it sinks toward half a unit above it. A wobble offset
 * swinging between about -1 and 1 is added to each height target, and without a target the unit
 * just drifts by that offset. On death it becomes a dynamic rigidbody with its fall collider
 * enabled before the base death handling.
 */
using UnityEngine;

public class mJetpackEnemyChasing : mEnemyDistanceKeepingUnitChasing
{
    [SerializeField]
    private float flightHeight;
    private float currentWobbleOffset;
    [SerializeField]
    private float ascendSpeed;
    [SerializeField]
    private float descendSpeed;
    [SerializeField]
    private float descendDistance;
    [SerializeField]
    private Collider2D fallCollider;
    private bool wobblingUp;

    protected override void Awake()
    {
        base.Awake();

    }

    protected override void moveToTarget()
    {
        // The base call leaves the new x in positionHolder, which flyUp reuses.
        base.moveToTarget();
        float dist = Mathf.Abs(transform.position.x - target.transform.position.x);
        if (dist > descendDistance)
            flyUp();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Descent runs here rather than in moveToTarget, so it continues after the chase has
        // stopped at the desired distance.
        if (target != null && Mathf.Abs(transform.position.x - target.transform.position.x) < descendDistance)
            flyDown();
        if (target == null)
            wobbleAtPosition();
        wobble();
    }

    private void wobbleAtPosition()
    {
        transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, transform.position.y + currentWobbleOffset, Time.fixedDeltaTime), 0);
    }

    private void flyUp()
    {
        // The Lerp factor fixedDeltaTime*ascendSpeed closes that share of the gap per step, e.g.
        // 0.02*5 closes 10 percent.
        transform.position = new Vector3(positionHolder.x, Mathf.Lerp(transform.position.y, target.transform.position.y + flightHeight + currentWobbleOffset, Time.fixedDeltaTime * ascendSpeed), 0);
    }

    private void flyDown()
    {
        transform.position = new Vector3(positionHolder.x, Mathf.Lerp(transform.position.y, target.transform.position.y + 0.5f + currentWobbleOffset, Time.fixedDeltaTime * descendSpeed), 0);
    }

    private void wobble()
    {
        if (wobblingUp)
        {
            // The offset moves one unit per second, so a full swing from -1 to 1 and back takes
            // about four seconds.
            currentWobbleOffset += Time.fixedDeltaTime;
            if (currentWobbleOffset > 1)
            {
                wobblingUp = false;
            }
        }
        else
        {
            currentWobbleOffset -= Time.fixedDeltaTime;
            if (currentWobbleOffset < -1)
            {
                wobblingUp = true;
            }
        }
    }

    public override void onDie()
    {
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        gameObject.layer = 24;
        fallCollider.enabled = true;
        base.onDie();
    }
}
