/*
 * Sits on the hero root and fans input and lifecycle calls out to the spawned body object.
 * initialiseBody must run first: it initialises the body's mHeroBodyController with this object
 * and the ground checker, then collects the body's Runnable, Jumpable, Speciable and Dieable
 * components so that running, jumping, dying and special abilities are forwarded to each of them.
 * On the authoritative instance Start also spawns the body's control UI and fetches the recorder
 * used to log special abilities.
 */
using System.Collections.Generic;
using UnityEngine;

public class mHeroBodyBridgeController : mNetworkBehaviour, Dieable, Jumpable, Runnable, Speciable  
{
    /// <summary>
    /// Passed alongside the requested speed to the body controller on each setSpeed.
    /// </summary>
    [SerializeField]
    private float defaultHeroGenotypeSpeed;
    [SerializeField]
    protected GroundChecker groundChecker;
    private mHeroBodyController bodyController;
    private BodyItem bodyItem;
    private bool canAim;
    private bool hasCooldown;
    /// <summary>
    /// These lists are filled by registerInterfaces from the body object's components.
    /// </summary>
    List<Runnable> runnables = new List<Runnable>();
    List<Jumpable> jumpables = new List<Jumpable>();
    List<Speciable> speciables = new List<Speciable>();
    List<Dieable> diebles = new List<Dieable>();
    private mUnitRecorder recorder;

    public void initialiseBody(BodyItem bodyItem, GameObject bodyObject, bool canAim, bool hasCooldown)
    {
        bodyController = bodyObject.GetComponent<mHeroBodyController>();
        bodyController.initialiseBody(bodyItem, gameObject, groundChecker);
        this.bodyItem = bodyItem;
        this.canAim = canAim;
        this.hasCooldown = hasCooldown;
        registerInterfaces();
    }

    private void Start()
    {
        // Only the authoritative instance gets the UI and a recorder; elsewhere recorder stays
        // null.
        if (hasAuthority())
        {
            GetComponent<mHeroUiSpawner>().spawnUi(bodyItem.getUiPrefab(), canAim, hasCooldown);
            recorder = GetComponent<mUnitRecorder>();
        }
    }

    public void setSpeed(float speed)
    {
        bodyController.setMovementSpeed(speed, defaultHeroGenotypeSpeed);
    }

    public void runLeft(bool on)
    {
        foreach (Runnable runnable in runnables)
        {
            runnable.runLeft(on);
        }
    }

    public void runRight(bool on)
    {
        foreach (Runnable runnable in runnables)
        {
            runnable.runRight(on);
        }
    }

    public void jumpUp(bool on)
    {
        foreach (Jumpable jumpable in jumpables)
        {
            jumpable.jumpUp(on);
        }
    }

    public void onDie()
    {
        foreach (Dieable dieable in diebles)
        {
            dieable.onDie();
        }
    }

    public void onDieFinal()
    {
        foreach (Dieable dieable in diebles)
        {
            dieable.onDieFinal();
        }
    }

    public void doSpecialAbility()
    {
        if (hasAuthority())
        {
            // The ability is recorded before it is forwarded, and only where Start set the
            // recorder.
            recorder.recordSpecialAbility();
        }
        foreach (Speciable speciable in speciables)
        {
            speciable.doSpecialAbility();
        }
    }

    protected void registerInterfaces()
    {
        // GetComponents also returns the body's own mHeroBodyController if it implements these
        // interfaces, so it then receives the calls too.
        runnables.AddRange(bodyController.gameObject.GetComponents<Runnable>());
        jumpables.AddRange(bodyController.gameObject.GetComponents<Jumpable>());
        speciables.AddRange(bodyController.gameObject.GetComponents<Speciable>());
        diebles.AddRange(bodyController.gameObject.GetComponents<Dieable>());
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {

    }
}
