/*
 * Adds jetpack flight to hero movement. Holding jump pushes the body upward each physics step
 * while fuel lasts, and fuel refills while jump is released. The fuel level runs from 0 to 1 and
 * is shown on the unit UI. The running animation depends on ground contact and run input,
 * replacing the base animation check.
 */
using UnityEngine;

public class JetpackHeroMovementController : HeroMovementController
{
	
	[SerializeField]
	private float fuelCapacity;
	[SerializeField]
	private float jetPower;
	[SerializeField]
	private float refuelTime;
	[SerializeField]
	private float gravityScale;

    float currentFuel;

    protected override void Awake()
    {
        base.Awake();
        // Fuel is the fraction of a full tank, and it starts full.
        currentFuel = 1;
    }

    protected override void Start(){
    	base.Start();
    }

    public override void setUnitObject(GameObject obj, GroundChecker groundChecker){
    	base.setUnitObject(obj, groundChecker);
    	body.gravityScale = gravityScale;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        calculateFuel();        
        checkJetpackAnimation();
    }

    void flyUp()
    {
        float jetPowerModified = jetPower * Time.fixedDeltaTime * 30;
        float velocityDim = 1;
        if(body.velocity.y > 0.5f){
            // When rising faster than 5 units/s, thrust is divided by the speed over 5, so at 10
            // units/s the push is halved.
            velocityDim = body.velocity.y/5;
            if(velocityDim < 1){
                velocityDim = 1;
            }
        }
       
        body.AddForce(new Vector2(0, jetPowerModified / velocityDim));
        // Each step uses 30·fixedDeltaTime/(fuelCapacity·60) of the tank; with 0.02 s steps and a
        // capacity of 2 that is 0.005, so a full tank lasts 200 steps, or 4 seconds.
        currentFuel -= jetPowerModified / jetPower / (fuelCapacity * 60);
    }

    /// <summary>
    /// Only stores the flag; calculateFuel applies the thrust on each step.
    /// </summary>
    protected override void startJumping(bool on){
        jumping = on;            
    }

    void calculateFuel()
    {
        if (jumping)
        {
           
            if (currentFuel <= 0)
            {
                startJumping(false);
            }
            else
            {
               

                flyUp();
            }
        }
        else
        {
            // refuelTime is the number of seconds to go from empty to full.
            currentFuel += Time.fixedDeltaTime / refuelTime;
            if (currentFuel > 1)
            {
                currentFuel = 1;
            }
        }

        if(BaseUiManager.instance.getUnitControl() != null){
            BaseUiManager.instance.getUnitControl().showChargeLevel(currentFuel);
        }        
    }

    protected override void checkAnimation()
    {
        
    }
    

    void checkJetpackAnimation()
    {
        if ((runningLeft || runningRight) && !animatingRun && groundChecker.isOnGround())
        {
            changeRunningAnimation(true);
        }
        else
        {
            if (!groundChecker.isOnGround() || (!runningLeft && !runningRight))
            {
                    
                if (animatingRun)
                {
                    changeRunningAnimation(false);
                }
                
            }
        }
    }
}
