/*
 * Scrolls this layer right by speed per physics step and wraps x back by repeatSize once it passes
 * that value; for example, 20.3 with repeatSize 20 becomes 0.3, and z is kept at 0.
 */
using UnityEngine;

public class mCloudLayerController : MonoBehaviour
{
    [SerializeField]
    private float repeatSize;

    [SerializeField]
    private float speed;

    void FixedUpdate()
    {
        transform.position = new Vector3(transform.position.x+(speed * Time.fixedDeltaTime), transform.position.y, 0);

        if (transform.position.x > repeatSize)
        {
            transform.position = new Vector3(transform.position.x - repeatSize, transform.position.y, 0);
        }
    }

}
