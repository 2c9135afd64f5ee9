/*
 * Handles enemy death in two stages: onDie plays the death animation, disables the collider, moves
 * the object to layer 24 and reports unitId as killed; onDieFinal hands the body to
 * DeadBodiesManager and disables this component.
 */
using UnityEngine;

public class mEnemyUnitController : mNetworkBehaviour, Dieable
{
    private Animator animator;
    [SerializeField]
    private int unitId;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
    }

    public void onDie()
    {
        animator.SetBool("dead", true);
        GetComponent<Collider2D>().enabled = false;
        gameObject.layer = 24;
        GlobalCallbacksManager.Instance.coopEnemyKilled(unitId);
    }

    public void onDieFinal()
    {
        DeadBodiesManager.instance.buryBody(gameObject);
        enabled = false;
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        
    }
}
