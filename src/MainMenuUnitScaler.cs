/*
 * Once at Start, scales this object's x position by the aspect ratio relative to 5:3 (16:9 gives
 * ×1.07), and hides the object on screens narrower than 3:2.
 */
using UnityEngine;

public class MainMenuUnitScaler : MonoBehaviour {

	void Start () {
        float x = (float)Screen.width / (float)Screen.height;
        x /= 5f / 3f;

        transform.position = new Vector3(transform.position.x * x, transform.position.y, transform.position.z);

        if((float)Screen.width / (float)Screen.height < 1.5f) {
            gameObject.SetActive(false);
        }
	}
}
