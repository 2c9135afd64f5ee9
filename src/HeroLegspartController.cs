/*
 * Puts the one leg sprite from the chosen legs item on both the left and the right leg renderers.
 */
using UnityEngine;

public class HeroLegspartController : HeroBodypartController
{
	[SerializeField]
	private SpriteRenderer leftLeg;
	[SerializeField]
	private SpriteRenderer rightLeg;
	
	public void composeLegs(LegsItem legs){
		leftLeg.sprite = legs.getLegSprite ();
		rightLeg.sprite = legs.getLegSprite ();
	}
}
