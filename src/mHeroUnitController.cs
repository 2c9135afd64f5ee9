/*
 * Sets up a hero unit from its Hero data: initialiseHero builds the body, and Start then turns the
 * hero's totals into health and movement speed.
 */
using UnityEngine;

public class mHeroUnitController : mPlayerCharacter 
{

	// Private fields

	private const float HERO_HEALTH_MODIFIER = 13;
	private const float SPEED_MODIFIER = 0.13f;

	private Hero hero;



	// Methods

	public void initialiseHero(Hero hero)
	{
		this.hero = hero;
		GetComponent<mHeroComposer>().composeHero(hero);
	}

	protected override void Start()
	{
		base.Start();
		// The result is truncated, so a total health of 7.5 gives 97 hit points.
		GetComponent<mHealthCounter>().setNewHealth((int)(hero.getTotalHealth() * HERO_HEALTH_MODIFIER));
		GetComponent<mHeroBodyBridgeController>().setSpeed(hero.getTotalSpeed() * SPEED_MODIFIER);
	}
}
