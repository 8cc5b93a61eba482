using UnityEngine;
using Prime31;

/// <summary>
/// Buys the three coin packs of InAppManager (product 0, 1 and 2) through the billing plug-in.
/// </summary>
public class IAPComboUI {

	static string[] productIds = {"com.slot.coins25000","com.slot.coins75000","com.slot.coins150000"};
	static int[] packCoins = {25000,75000,150000};

	public static void purchaseProductWithId(int productNo)
	{
		Billing.purchaseProduct(productIds[productNo], (bool isPaid, string error) => {
			if(!isPaid){
				InAppManager.Instance.ShowConnectionPopupWithMessage(error);
				return;
			}
			// GLOBAL.totalCredit is only loaded in the game scene, so the pack goes onto the stored
			// balance. The setter unlocks themes.
			GLOBAL.totalCredit = PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING) + packCoins[productNo];
			if(Application.loadedLevel == 1){
				SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
			}
			InAppManager.Instance.moneyPurchasedSuccessfully();
		});
	}
}
