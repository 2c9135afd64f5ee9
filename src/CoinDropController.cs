/*
 * Instantiates the coinDrop prefab from Resources and returns the DroppedCoinController found on
 * its first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDropController : Singleton<CoinDropController>
{
    public DroppedCoinController getCoinDropObject()
    {
        return Instantiate<GameObject>(Resources.Load<GameObject>("prefabs/coinDrop")).transform.GetChild(0).GetComponent<DroppedCoinController>();
    }
}
