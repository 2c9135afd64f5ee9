/*
 * Clones its own game object under a parent and places the clone at the serialized local offset.
 */
using UnityEngine;

public class HeroBodyItemController : MonoBehaviour
{
	[SerializeField]
	private float offsetX;
	[SerializeField]
	private float offsetY;


	public GameObject createBodyItem(Transform parent){
		GameObject item = Instantiate( gameObject , parent);
		item.transform.localPosition = new Vector3(offsetX ,offsetY);
		return item;
	}
}
