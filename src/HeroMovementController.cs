/*
 * Hero movement stays disabled from Awake until setUnitObject supplies the unit's body, animator,
 * recorder, rotator and ground checker. It then enables itself and gives the body an upward push.
 */
using UnityEngine;

public class HeroMovementController : UnitMovement
{

    public void setHeroSpeed(float speed, float defaultHeroGenotypeSpeed)
    {
        runSpeed = speed;
        // Animation speed is relative to the default: a speed of 6 against a default of 4 plays
        // the run at 1.5x.
        animator.SetFloat("runSpeed", speed / defaultHeroGenotypeSpeed);
    }


    protected virtual void Start(){
    }

    protected override void Awake()
    {
        enabled = false;
    }

    public virtual void setUnitObject(GameObject obj, GroundChecker groundChecker){
        enabled = true;
        this.groundChecker = groundChecker;
        body = obj.GetComponent<Rigidbody2D>();
        animator = obj.GetComponent<Animator>();
        recorder = obj.GetComponent<UnitRecorder>();
        rotator = obj.GetComponent<UnitRotator>();
        body.velocity = new Vector2(body.velocity.x , jumpSpeed * 0.85f);
    }


}
