/*
 * In-game hero that takes the current hero from user progress at spawn and applies its totals.
 * onSpawn must run before Start. Health becomes total health times 10, truncated, so 12.5 becomes
 * 125. Speed becomes total speed times 0.13.
 */
using UnityEngine;

public class HeroUnitController : PlayerCharacter
{
    private const float speedCoeficient = 0.13f;
    private const float HERO_HEALTH_MODIFIER = 10f;
    private Hero hero;

    public void onSpawn ()
    {
        hero = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero();
        GetComponent<HeroComposer>().composeHero(true);
    }

    protected override void Start()
    {
        base.Start();
        GetComponent<newHealthCounter>().setNewHealth((int)(hero.getTotalHealth() * HERO_HEALTH_MODIFIER));
        GetComponent<HeroBodyBridgeController>().setSpeed(hero.getTotalSpeed() * speedCoeficient);
    }
}
