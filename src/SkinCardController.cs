/*
 * Runs one skin card with three states: locked with a price, unlocked but not equipped, and
 * equipped, all recomputed from SkinsManager by Start. A click either buys through the shop
 * confirmation or toggles equipping. Each enable and the global skin callbacks, subscribed while
 * the card is enabled, rerun Start so the card follows any change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SkinCardController : MonoBehaviour
{

    [SerializeField] private int skinId;
	[SerializeField] private int coinPrice;
	[SerializeField] private string skinName;
	
	[SerializeField] private GameObject price;
	[SerializeField] private Text priceText;
	[SerializeField] private GameObject equipText;
	[SerializeField] private GameObject equippedText;

	private void Start ()
	{
		if (!Singleton<SkinsManager>.Instance.isSkinUnlocked(skinId))
		{
			setLocked();
		}
		else if (Singleton<SkinsManager>.Instance.isSkinEquipped(skinId))
		{
			setEquipped();
		}
		else
		{
			setUnequipped();	
		}
	}
	
	private void setLocked()
	{
		price.SetActive(true);
		equipText.SetActive(false);
		equippedText.SetActive(false);
        
		priceText.text = string.Empty + coinPrice;
	}
	
	private void setEquipped()
	{
		price.SetActive(false);
		equipText.SetActive(false);
		equippedText.SetActive(true);
	}
	
	private void setUnequipped()
	{
		price.SetActive(false);
		equipText.SetActive(true);
		equippedText.SetActive(false);
	}
	
	
	public void clicked()
	{
		if (!Singleton<SkinsManager>.Instance.isSkinUnlocked(skinId))
		{
			if (CurrencyManager.GetCurrentMoney() < coinPrice)
			{
				ShopNavigator.instance.showNotEnoughtCoinsDialog(coinPrice - CurrencyManager.GetCurrentMoney());
				return;
			}
			// The spending, unlock and coin sound run only when the player confirms in the dialog.
			ShopNavigator.instance.showItemPurchaseConfirmation(skinName, coinPrice, () =>
			{
				CurrencyManager.SpendMoney(coinPrice);
				Singleton<SkinsManager>.Instance.setSkinUnlocked(skinId);
				Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP, 0.3f);
			});
		}
		else if (Singleton<SkinsManager>.Instance.isSkinEquipped(skinId))
		{
			Singleton<SkinsManager>.Instance.setSkinEquipped(skinId, false);
		}
		else
		{
			Singleton<SkinsManager>.Instance.setSkinEquipped(skinId, true);
		}
	}
	
	private void OnEnable()
	{
		Singleton<GlobalCallbacksManager>.Instance.onSkinEquipped += onSkinEquipped;
		Singleton<GlobalCallbacksManager>.Instance.onSkinPurchased += onSkinPurchased;
		Start();
	}
	
	private void OnDisable()
	{
		Singleton<GlobalCallbacksManager>.Instance.onSkinEquipped -= onSkinEquipped;
		Singleton<GlobalCallbacksManager>.Instance.onSkinPurchased -= onSkinPurchased;
	}

	/// <summary>
	/// The id is ignored: every card recomputes its state whichever skin changed.
	/// </summary>
	private void onSkinPurchased(int id)
	{
		Start();
	}
	
	private void onSkinEquipped(int id, bool equipped)
	{
		Start();
	}
}
