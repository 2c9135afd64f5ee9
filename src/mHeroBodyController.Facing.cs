/*
 * Mirrors a networked hero's body when its facing changes: the hero root turns 180 degrees about
 * Y, the body's own Z tilt is mirrored, and the Head and Weapon children flip their symbols.
 * Facing changes go out through mNetworkingController rather than being set here. The base Update
 * runs only while shouldUpdateFlip is set.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public partial class mHeroBodyController : mHeroController {
    protected override void flip(bool facingLeft){
        var heroGO = controller.gameObject;
        // The Z angle is mirrored at each flip: a 30 degree tilt becomes 330 when facing left
        // and 30 again when facing right.
        var localBodyTheta = Mathf.Abs(this.transform.eulerAngles.z);

        heroGO.transform.rotation = Quaternion.Euler(0f, !facingLeft ? 0f : 180f, 0f);
        this.transform.rotation = Quaternion.Euler(0f, 0f, 360f - localBodyTheta);

        // get all creatures on the heroGO -> flip them

        var head = heroGO.transform.Find("Head");
        // A missing Head child or head controller is skipped, and the same holds for Weapon below.
        if (head != null){
            var headController = head.GetComponent<HeroHeadController>();
            if (headController != null){
                headController.flipSymbol(facingLeft);
            }
        }

        var weapon = heroGO.transform.Find("Weapon");
        if (weapon != null){
            var weaponController = weapon.GetComponent<mHeroWeaponController>();
            if(weaponController != null){
                weaponController.flipSymbol(facingLeft);
            }
        }
    }

    protected override void setScreenXOffset(float offset){

    }

    protected override float getScreenX(){
        return 0;
    }

    protected override void setFacingLeft(bool facing){
        mNetworkingController.sendHerobodyFacing(heroInstance, facing);
    }


    protected override void Update() {
        if (shouldUpdateFlip){
            base.Update();
        }
    }

    public void destroyThisHero(){
        mHeroManager.Instance().destroyHero(heroInstance);
    }

}
