/*
 * An on-screen control button. Down and Up raise the KeyDown and KeyUp events, and Update drives
 * the animator from the pressed state.
 */
using UnityEngine;
using UnityEngine.Events;

public class UiUnitControlButtonManager : MonoBehaviour {
	
	public UnityEvent KeyDown;
	public UnityEvent KeyUp;

	private Animator animator;
	private bool pressed;
	private bool pressAnim;
	
	public void Awake() {
		animator = GetComponent<Animator>();
	}
	
    private void Update() {
        // Releases a held button once no touch remains, even if the UI never called Up.
        if (pressed && Input.touchCount == 0) {
            Up();
        }
		

        // Triggers fire only when pressed changes, not on every frame.
        if (pressAnim != pressed) {
            if (pressed) {
                animator.SetTrigger("Pressed");
                pressAnim = true;
            } else {
                animator.SetTrigger("Normal");
            }
            pressAnim = pressed;
        }
    }

	public void Down(){
        pressed = true;
		KeyDown.Invoke();
	}

	public void Up() {
        pressed = false;
		KeyUp.Invoke();
	}
}
