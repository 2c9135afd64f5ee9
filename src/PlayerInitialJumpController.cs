/*
 * Gives the body an upward speed at start while keeping its horizontal speed.
 */
using UnityEngine;

public class PlayerInitialJumpController : MonoBehaviour {

	[SerializeField]
	private float speed;

	void Start() {
		GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, speed);
	}
}
