/*
 * Quest asset that counts unit purchases while tracked. Each purchase adds one progress step
 * whatever the unit id or price.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Deal", menuName = "Quest/Unit purchase")]
public class UnitPurchaseQuest : Quest{
	public override void startTracking(System.Action onCompleted){
		base.startTracking(onCompleted);
		Singleton<GlobalCallbacksManager>.Instance.onUnitPurchased += unitBought;
	}

	public override void stopTracking(){
		base.stopTracking();
		Singleton<GlobalCallbacksManager>.Instance.onUnitPurchased -= unitBought;
	}

	private void unitBought(int id, int price){
		incrementProgress();
	}
}
