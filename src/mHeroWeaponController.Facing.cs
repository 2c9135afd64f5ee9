/*
 * Flips a networked hero's weapon by mirroring its local X scale and sends facing changes through
 * mNetworkingController. The base Update runs only while shouldUpdateFlip is set, and the
 * screen-offset hooks are no-ops returning zero.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public partial class mHeroWeaponController : mHeroBodyItemController {
    protected override void setScreenXOffset(float offset){

    }

    protected override float getScreenX(){
        return 0;
    }

    protected override void setFacingLeft(bool facing){
        mNetworkingController.sendHeroweaponFacing(heroInstance, facing);
    }

    protected override void flip(bool facingLeft){
        transform.localScale = new Vector3(facingLeft ? -1 : 1, 1, 1);
    }

    public void flipSymbol(bool facingLeft){
        flip(facingLeft);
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
