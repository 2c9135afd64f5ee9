/*
 * Shows a charge as the fill of an image; Unity clamps fill amounts to the 0 to 1 range.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChargeIndicatorController : MonoBehaviour {

	[SerializeField]
	private Image image;

	public void setCharge(float charge) {
		image.fillAmount = charge;
	}

}
