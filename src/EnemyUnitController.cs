/*
 * Reports enemy spawn and death to the global callbacks and runs a two-stage death. onDie makes
 * the body dynamic, plays the dead animation and moves the object to layer 24. onDieFinal freezes
 * the body, turns off its collider, hands it to the dead-bodies manager and disables this
 * component.
 */
using UnityEngine;

public class EnemyUnitController : MonoBehaviour, Dieable
{

    private Animator animator;

    [SerializeField]
    public int unitId;

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
    }

    protected virtual void Start()
    {
        Singleton<GlobalCallbacksManager>.Instance.singleplayerEnemySpawned(unitId);
    }

    public void onDie()
    {
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

        animator.SetBool("dead", true);
        gameObject.layer = 24;
        Singleton<GlobalCallbacksManager>.Instance.singleplayerEnemyKilled(unitId);
    }

    public void onDieFinal()
    {
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        DeadBodiesManager.instance.buryBody(gameObject);
        enabled = false;
    }

}
