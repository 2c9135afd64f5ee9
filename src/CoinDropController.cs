using UnityEngine;
using UnityEngine.UI;

public class CoinDropController : Singleton<CoinDropController>
{
    public DroppedCoinController getCoinDropObject()
    {
        DroppedCoinController controller = Instantiate<GameObject>(Resources.Load<GameObject>("prefabs/coinDrop")).transform.GetChild(0).GetComponent<DroppedCoinController>();
        return controller;
    }
}
