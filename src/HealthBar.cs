/*
 * Sets the contract for health displays: scaleBar receives the remaining health fraction from
 * newHealthCounter, and show turns the display on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class HealthBar : MonoBehaviour {

	public abstract void scaleBar(float percentage);
	
	public abstract void show(bool on);
	
}
