/*
 * Enemy sniper shooting with empty minusAmmo and stopShootIfNotShooting methods.
 */
using UnityEngine;

public class SniperEnemyShootingController : EnemyAimedShootingManager
{

  
    public void minusAmmo()
    {
        
    }

    public void stopShootIfNotShooting()
    {
      
    }
}
