/*
 * Turns a kill share into a coin drop: the amount is the truncated share of coindReward, and the
 * coin's callback adds it to the player's money.
 */
using UnityEngine;

public class mCoopEnemyRewarder : MonoBehaviour, Rewardable
{
    [SerializeField]
    private int coindReward;
    private int finalAmount;

    public void reward(float percentage)
    {
        // Truncation drops small shares, e.g. 0.3 of 3 gives 0 and spawns no coin.
        int amount = (int)(percentage * coindReward);
        if (amount > 0)
        {
            finalAmount = amount;
            spawnCoin();
        }
    }
    
    private void rewardPlayer()
    {
        MoneyManager.instance.addMoney(finalAmount);
    }

    private void spawnCoin()
    {
        DroppedCoinController coin = CoinDropController.Instance.getCoinDropObject();
        coin.initialise(rewardPlayer, transform);
    }
}
