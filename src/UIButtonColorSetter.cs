/*
 * On awake, tints the Image, or else the Text, on this object black at 30% alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonColorSetter : MonoBehaviour {
	private void Awake () {
		Color c = new Color(0f, 0f, 0f);
		c.a = 0.3f;
		if(GetComponent<Image>()){
			GetComponent<Image>().color = c;
		}else if(GetComponent<Text>()){
			GetComponent<Text>().color = c;
		}
	}
}
