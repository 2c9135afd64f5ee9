/*
 * Pays a coin reward by dropping a coin that adds the amount to the player's money when its
 * callback runs. Nothing is dropped when the reward is zero or the UI doesn't support dropped
 * coins.
 */
using UnityEngine;

public class EnemyRewarder : MonoBehaviour, Rewardable
{
    [SerializeField]
    private int coindReward;

    private int finalAmount;

    /// <summary>
    /// The percentage argument does not change the amount paid.
    /// </summary>
    public void reward(float percentage = 1f)
    {
        if (coindReward > 0)
        {
            finalAmount = coindReward;
            if (BaseUiManager.instance.supportsDroppingBlueCoins())
            { 
                spawnCoin();
            }
        }
    }

    private void rewardPlayer()
    {
        MoneyManager.instance.addMoney(finalAmount);
    }

    private void spawnCoin()
    {
        DroppedCoinController coin = Singleton<CoinDropController>.Instance.getCoinDropObject();
        coin.initialise(rewardPlayer, transform);
    }
}
