/*
 * Shows the player's money, rereading CurrencyManager every 0.62 real seconds and asking Tapjoy
 * for the balance every 3 seconds. The text and top-bar layout change only when the amount
 * differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyTextManager : MonoBehaviour {
	[SerializeField]
	private TopBarController topBar;
	private Text txt;
	private const float textUpdateInterval = 0.62f;
	private const float tapjoyUpdateInterval = 3f;
	private float lastUpdate;
	private float lastUpdateTapjoy;
	/// <summary>
	/// Starts at -1 so the first read of a non-negative amount writes the text.
	/// </summary>
	private int currentMoney = -1;

	private void Start () {
		txt = GetComponent<Text>();
		setMoney(CurrencyManager.GetCurrentMoney());
	}

	private void Update(){
		if(Time.unscaledTime > lastUpdate + textUpdateInterval){
			setMoney(CurrencyManager.GetCurrentMoney());
		}
		if(Time.unscaledTime > lastUpdateTapjoy + tapjoyUpdateInterval){
			lastUpdateTapjoy = Time.unscaledTime;
			TapjoyUnity.Tapjoy.GetCurrencyBalance();
		}
	}

	private void setMoney(int amount){
		lastUpdate = Time.unscaledTime;
		if(currentMoney != amount){
			currentMoney = amount;
			// Groups thousands by hand. For 1005, the part below 1000 is padded from "5" to "005",
			// giving "1,005". For 1234567, 1234 formats as "1,234" and the result is "1,234,567".
			if(amount > 999){
				string back = string.Empty + amount % 1000;
				while(back.Length < 3){
					back = "0" + back;
				}
				txt.text = (amount / 1000).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture) + "," + back;
			}else{
				txt.text = string.Empty + amount;
			}
			if(topBar != null){
				topBar.refreshLayout();
			}
		}
	}
}
