                        /*
                         * Passes the hero root's run, jump, special ability and death calls on to
                         * every matching component of a separately spawned body object.
                         * initialiseBody must run first. It hands the body item and ground checker
                         * to the body controller and collects that object's Runnable, Jumpable,
                         * Speciable and Dieable components. Start then spawns the body item's UI
                         * and caches the recorder.
                         */
                        using System.Collections.Generic;
                        using UnityEngine;

public class HeroBodyBridgeController : MonoBehaviour, Dieable, Jumpable, Runnable, Speciable
{
    [SerializeField]
    private float defaultHeroGenotypeSpeed;
    [SerializeField]
    protected GroundChecker groundChecker;

    private HeroBodyController bodyController;
    private BodyItem bodyItem;
    private bool canAim;
    private bool hasCooldown;
    private UnitRecorder recorder;
    /// <summary>
    /// The four lists are filled by registerInterfaces. Until initialiseBody has run they are
    /// empty, and the dispatch methods do nothing.
    /// </summary>
    private List<Runnable> runnables = new List<Runnable>();
    private List<Jumpable> jumpables = new List<Jumpable>();
    private List<Speciable> speciables = new List<Speciable>();
    private List<Dieable> diebles = new List<Dieable>();

    public void initialiseBody(BodyItem bodyItem, GameObject bodyObject, bool canAim, bool hasCooldown)
    {
        bodyController = bodyObject.GetComponent<HeroBodyController>();
        bodyController.initialiseBody(bodyItem, gameObject, groundChecker);
        this.bodyItem = bodyItem;
        this.canAim = canAim;
        this.hasCooldown = hasCooldown;
        registerInterfaces();
    }

    void Start()
    {
        // Start uses `bodyItem` and the flags stored by initialiseBody, so the body must be
        // initialised before the first frame.
        GetComponent<HeroUiSpawner>().spawnUi(bodyItem.getUiPrefab(), canAim, hasCooldown);
        recorder = GetComponent<UnitRecorder>();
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

    public void onDie ()
    {
        foreach (Dieable dieble in diebles)
        {
            dieble.onDie();
        }
    }

    public void onDieFinal ()
    {
        foreach (Dieable dieble in diebles)
        {
            dieble.onDieFinal();
        }
    }

    public void doSpecialAbility ()
    {
        // The ability is recorded before it is passed on. `recorder` is only set in Start, so this
        // method relies on Start having run.
        recorder.recordSpecialAbility();
        foreach (Speciable speciable in speciables)
        {
            speciable.doSpecialAbility();
        }
    }

    protected void registerInterfaces ()
    {
        // Only components on the body object itself are collected, not those on its children.
        runnables.AddRange(bodyController.gameObject.GetComponents<Runnable>());
        jumpables.AddRange(bodyController.gameObject.GetComponents<Jumpable>());
        speciables.AddRange(bodyController.gameObject.GetComponents<Speciable>());
        diebles.AddRange(bodyController.gameObject.GetComponents<Dieable>());
    }
}
