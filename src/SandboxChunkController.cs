/*
 * Clones itself at a position and returns its serialized length, which advances the next chunk's
 * position.
 */
using UnityEngine;

public class SandboxChunkController : MonoBehaviour
{
    [SerializeField]
    private float length;

    public float create(Vector3 vector)
    {
        Instantiate(gameObject).transform.position = vector;
        return length;
    }
}
