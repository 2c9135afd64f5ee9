using UnityEngine;

// Sends a co-op hero's facing: it is set on the hero's rotator, which the hero's
// mNetworkTransformSynchronizer carries to the co-player.
public static class mNetworkingController
{
    public static void sendHerobodyFacing(GameObject hero, bool facingLeft)
    {
        hero.GetComponent<UnitRotator>().setFacingRight(!facingLeft);
    }

    public static void sendHeroweaponFacing(GameObject hero, bool facingLeft)
    {
        hero.GetComponent<UnitRotator>().setFacingRight(!facingLeft);
    }
}
