/*
 * Makes the inventor flee once the camera reaches startFleeCameraPosition. He runs left, jumps at
 * jumpPosition and stops at stopPosition. He then turns right, triggers the machine animation, and
 * half a second later asks the prolog controller to start cloning.
 */
using System.Collections;
using UnityEngine;

public class InventorPrologController : MonoBehaviour {

    private Animator animator;

    [SerializeField] private float startFleeCameraPosition;
    [SerializeField] private float jumpPosition;
    [SerializeField] private float stopPosition;

    private bool fled;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        // StartCoroutine runs the coroutine up to its first yield right away, so fled is already
        // true and later FixedUpdates cannot start a second flight.
        if (!fled)
            if (CameraController.instance.gameObject.transform.position.x <= startFleeCameraPosition)
                StartCoroutine(fleeRoutine());
    }

    IEnumerator fleeRoutine()
    {
        fled = true;

        GetComponent<UnitRotator>().setFacingRight(false);
        animator.SetBool("flee", true);
        GetComponent<Rigidbody2D>().velocity = new Vector2(-6.5f, 0);

        while (transform.position.x > jumpPosition)
            yield return null;

        GetComponent<Rigidbody2D>().velocity = new Vector2(-6.0f, 20);
        animator.SetBool("run", true);
        animator.SetBool("flee", false);

        while (transform.position.x > stopPosition)
            yield return null;

        animator.SetBool("run", false);
        // Zeroes both axes, so any remaining jump velocity is cancelled too.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

        yield return new WaitForSeconds(0.25f);

        GetComponent<UnitRotator>().setFacingRight(true);

        animator.SetTrigger("startMachine");

        yield return new WaitForSeconds(0.5f);

        PrologGameController.getInstance().startCloning();
    }

    public void performBeep()
    {
        mSfxManager.Instance.playClip(mSfxClip.BEEP, 0.45f);
    }
}
