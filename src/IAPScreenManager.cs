/*
 * Drives the store screen. Start fills each price label from Constants.InApp_PriceList, the cash
 * handlers slide CashPanel into view, and each offer handler logs an analytics event built from
 * Constants.IAPEventFlowString before starting a purchase through InAppHandler. Opening the cash
 * panel with onGetCash appends to that shared flow string, which changes the event names every
 * later offer logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPScreenManager : MonoBehaviour {
	/// <summary>
	/// Set to 1 whenever the cash panel is moved into view.
	/// </summary>
	private int Scene;
	public PocketTrainMainMenu MenuScript;
	/// <summary>
	/// Pairs store product ids with the objects whose TextMesh shows each localized price; filled
	/// in the Unity inspector.
	/// </summary>
	public IAPScreenManager.InappProduct[] inAppPrices;
	public AnimateTweenUsingPositionArray CashPanel;
	public AnimateTweenUsingPositionArray IAPScreen;

	public IAPScreenManager() {}

	void Start() { // Unity IEngine Message - run on Start of script
		getLocalPrices();
	}

	void Update() {

	
	}

	/// <summary>
	/// Moves CashPanel to position 0 over 0.3 seconds and re-enables menu input only when that move
	/// finishes. The Contains check appends ':AddCash' and logs it only the first time, so 'Store'
	/// becomes 'Store:AddCash' once.
	/// </summary>
	void onGetCash() {
		Scene = 1;
		CashPanel.MoveToPostion(0, false, 0.3f, delegate {MenuScript.SetIgnoreInput(false); });

		if (! Constants.IAPEventFlowString.Contains("AddCash"))
		{
			Constants.IAPEventFlowString += ":AddCash";
			GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		}
	}
	/// <summary>
	/// Same panel move as onGetCash, but with no completion callback and no analytics, so menu
	/// input is not re-enabled here.
	/// </summary>
	void onGetCashNoGa() {
		Scene = 1;
		CashPanel.MoveToPostion(0, false, 0.3f );
	}
	void Offer7Selected(){
		// The int is concatenated as text, so a flow of 'Store:AddCash' gives
		// 'Store:AddCash:BuyCash650'. The delegates capture this exact value and append ':Fail' or
		// ':Success' to it.
		string gaString = Constants.IAPEventFlowString + ":BuyCash" + 650;
		GAManager.LogDesignEvent(gaString);

		// These handlers hear only this purchase's end: InAppHandler lets them go once it ends.
		InAppHandler.InAppCanceled += delegate() {
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() {
			GAManager.LogDesignEvent(gaString + ":Success");
		};

		InAppHandler.Purchase_Cash1();
	}
	void Offer8Selected(){
		string gaString = Constants.IAPEventFlowString + ":BuyCash" + 3100;
		GAManager.LogDesignEvent(gaString);

		InAppHandler.InAppCanceled += delegate() {
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() {
			GAManager.LogDesignEvent(gaString + ":Success");
		};

		InAppHandler.Purchase_Cash2();
	}
	void Offer9Selected(){
		string gaString = Constants.IAPEventFlowString + ":BuyCash" + 5500;
		GAManager.LogDesignEvent(gaString);

		InAppHandler.InAppCanceled += delegate() {
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() {
			GAManager.LogDesignEvent(gaString + ":Success");
		};

		InAppHandler.Purchase_Cash3();
	}
	void Offer10Selected(){
		string gaString = Constants.IAPEventFlowString + ":BuyCash" + 7500;
		GAManager.LogDesignEvent(gaString);

		InAppHandler.InAppCanceled += delegate() {
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() {
			GAManager.LogDesignEvent(gaString + ":Success");
		};

		InAppHandler.Purchase_Cash4();
	}
	void Offer11Selected(){
		string gaString = Constants.IAPEventFlowString + ":BuyCash" + 12500;
		GAManager.LogDesignEvent(gaString);

		InAppHandler.InAppCanceled += delegate() {
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() {
			GAManager.LogDesignEvent(gaString + ":Success");
		};

		InAppHandler.Purchase_Cash5();
	}
	void Offer12Selected(){
		string gaString = Constants.IAPEventFlowString + ":BuyCash" + 45000;
		GAManager.LogDesignEvent(gaString);

		InAppHandler.InAppCanceled += delegate() {
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() {
			GAManager.LogDesignEvent(gaString + ":Success");
		};

		InAppHandler.Purchase_Cash6();
	}
	void Offer12aSelected(){
		string gaString = Constants.IAPEventFlowString + ":BuyCash" + 45000;
		GAManager.LogDesignEvent(gaString);

		InAppHandler.InAppCanceled += delegate() {
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() {
			GAManager.LogDesignEvent(gaString + ":Success");
		};

		InAppHandler.Purchase_Cash7();
	}
	void Offer12bSelected(){
	}
	
	void removeAdsSelected(){
		// Names the event after the current level, so level 3 gives 'Level3:Store:RemoveAds'. The
		// event goes straight through GA.API rather than GAManager, and no purchase starts here.
		GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:RemoveAds");
	}

	/// <summary>
	/// Labels whose productId is missing from the price list keep their current text. Each
	/// priceText needs a TextMesh, because GetComponent otherwise returns null and setting text
	/// then throws.
	/// </summary>
	public void getLocalPrices(){
		if(Constants.InApp_PriceList.Count > 0){
			for(int i = 0; i < inAppPrices.Length; i ++){
				if(Constants.InApp_PriceList.ContainsKey(inAppPrices[i].productId)){
					inAppPrices[i].priceText.GetComponent<TextMesh>().text = Constants.InApp_PriceList[inAppPrices[i].productId];
				}
			}
		}

		// Logs every cached id and price pair at error level, whether or not any label matched.
		foreach(KeyValuePair<string,string> entry in Constants.InApp_PriceList){
			Debug.LogError(entry.Key + " _____ " + entry.Value);
		}
	}

	/// <summary>
	/// Serializable so Unity can show and store these pairs inside the inAppPrices array.
	/// </summary>
	[Serializable]
	public class InappProduct
	{
		public string productId;
		public GameObject priceText;
	}
}
