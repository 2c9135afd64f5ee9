/*
 * Gives the coin icon's rect centre in world space and plays its parent's animation, reached
 * through the last-awoken instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinImageManager : MonoBehaviour {
	public static CoinImageManager instance;
	public RectTransform coinsText;
	private RectTransform rct;

	private void Awake(){
		instance = this;
		rct = GetComponent<RectTransform>();
	}

	public Vector3 getWorldPos(){
		return rct.TransformPoint(rct.rect.center);
	}

	public void Grow(){
		transform.parent.GetComponent<Animation>().Play();
	}
}
