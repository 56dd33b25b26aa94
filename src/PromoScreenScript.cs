using UnityEngine;
using System.Collections;
using System;

public class PromoScreenScript : MonoBehaviour {
	
	public const int PROMO_DURATION_HOURS = 1;

	public AnimateTweenUsingPositionArray self;
	public AnimateTweenUsingPositionArray confirmDialogue;
	public PocketTrainMainMenu mainmenu;
	public NewStoreScript store;
	
	public TextMesh orignalCost;
	public TextMesh newCost;
	public TextMesh name;
	public TextMesh clip;
	public TextMesh stablitiy;
	public TextMesh damage;
	public TextMesh zoom;
	public GameObject promoButton;
	public GameObject label;
	private int promoTimer = 12 * 60 * 60;
	// Use this for initialization
	void Start () {
		
		if(Constants.discountedWeaponInfo != null && Constants.getIsGunUnLocked((int)Constants.discountedWeaponInfo.id)){
			Constants.shouldShowPromoWeapon = false;
			return;
		} 
		
		if(Constants.hasPlayedWithPromo && Constants.shouldShowPromoWeapon){
            Constants.hasPlayedWithPromo = false;
            Constants.shouldShowPromoWeapon = false;
            Constants.ShouldShowLevelUp = false;
            Constants.retryWithPromoTank = false;
			orignalCost.text = Constants.discountedWeaponInfo.buyingAmount+"";
			newCost.text = Constants.discountedWeaponInfo.discountedbuyingAmount + "";
			name.text = Constants.discountedWeaponInfo.name;
			UpdateGunsStats((int)Constants.discountedWeaponInfo.id-1);
			mainmenu.SetIgnoreInput(true);
			Show ();
			PreferenceManager.setPromoTimer(DateTime.Now.AddHours(PROMO_DURATION_HOURS));
		}

		if(PreferenceManager.getPromoTimer() == DateTime.MinValue){
			return;
		}
		promoTimer = (int)(PreferenceManager.getPromoTimer() - DateTime.Now).TotalSeconds;
		if(promoTimer > 0 && Constants.discountedWeaponInfo != null){
			promoButton.GetComponent<tk2dButton>().targetObject = this.gameObject;
			promoButton.SetActive(true);
			label.SetActive(true);
			StartCoroutine("timer");
		}
	}
	
	IEnumerator timer(){
		while(true){
			yield return new WaitForSeconds(1.0f);
			promoTimer--;
			int secsIn = promoTimer;
			int hours = secsIn/3600;
			secsIn %= 3600;
			int min = secsIn/60;
			int sec = secsIn%60;
			promoButton.GetComponentInChildren<TextMesh>().text = min.ToString("D2") + ":" +sec.ToString("D2");
			if(promoTimer <= 0){
				promoButton.SetActive(false);
				label.SetActive(false);
				break;
			}
		}
	}
	
	public void PromoButtonPressed () {
		orignalCost.text = Constants.discountedWeaponInfo.buyingAmount+"";
		newCost.text = Constants.discountedWeaponInfo.discountedbuyingAmount+"";
		name.text = Constants.discountedWeaponInfo.name;		
		UpdateGunsStats((int)Constants.discountedWeaponInfo.id -1);
		ConfirmDontHide();
		Constants.IAPEventFlowString = "Promo:TryNow:Result";
		Show();
		mainmenu.SetIgnoreInput(true);
	#if UNITY_IPHONE
		Localytics.LogTagEvent("Reached Promo Purchase Screen");
	#endif
	}
	
	public void Show() {
		GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		self.MoveToPostion(0);
	}
	
	public void Hide() {
		confirmDialogue.MoveToPostion(0);
	}
	
	public void ConfirmHide() {
		self.MoveToPostion(1);
		PreferenceManager.setIsPromoShown();
		mainmenu.SetIgnoreInput(false);
	}
	
	public void ConfirmHide(bool fromPurchase) {
		self.MoveToPostion(1);
		PreferenceManager.setIsPromoShown();
		mainmenu.SetIgnoreInput(false);
	}
	
	public void ConfirmDontHide() {
		confirmDialogue.MoveToPostion(1);
		mainmenu.SetIgnoreInput(false);
	}
	
	
	public void OnBuyPressed_Old(){
		GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		int gunIndex = (int)Constants.discountedWeaponInfo.id -1;
	}
	private void UpdateGunsStats(int index){
		stablitiy.text = PreferenceManager.getAirGunStability(index) + "";
		zoom.text = PreferenceManager.getAirGunZoom(index) +"";
		damage.text = PreferenceManager.getAirGunDamage(index) +"";
		clip.text = PreferenceManager.getAirGunCapacity(index) +"";
	}
	
	private void ShowInapp(Action openInapp){
		int gunIndex = (int)Constants.discountedWeaponInfo.id -1;
		int price = Constants.discountedWeaponInfo.discountedbuyingAmount;
		bool priceInCoins = STATCONSTANTS.gunPurchasePriceType[gunIndex] == 2;
		if(priceInCoins)
		{
			Constants.CashSelected = false;
			if( ( PreferenceManager.getPlayerCoins() + 15 ) >= price ){
				store.IAPScreen.SendMessage("Offer1Selected");
			}
			else if( ( PreferenceManager.getPlayerCoins() + 30 ) >= price ){
				store.IAPScreen.SendMessage("Offer2Selected");
			}
			else if(( PreferenceManager.getPlayerCoins() + 80 ) >= price ){
				store.IAPScreen.SendMessage("Offer3Selected");
			}
			else if(( PreferenceManager.getPlayerCoins() + 165 ) >= price ){
				store.IAPScreen.SendMessage("Offer4Selected");
			}
			else if(( PreferenceManager.getPlayerCoins() + 250 ) >= price ){
				store.IAPScreen.SendMessage("Offer5Selected");
			}
			else if(( PreferenceManager.getPlayerCoins() + 520 ) >= price ){
				store.IAPScreen.SendMessage("Offer6Selected");
			}  
			else if(( PreferenceManager.getPlayerCoins() + 900 ) >= price ){
				store.IAPScreen.SendMessage("Offer6aSelected");
			} 
			else  {
				store.IAPScreen.SendMessage("Offer6bSelected");
			}  
		}	
		else  
		{
			Constants.CashSelected = true;
			if( (PreferenceManager.getPlayerCash() + 650) >= price ){
				store.IAPScreen.SendMessage("Offer7Selected");
			}
			else if( (PreferenceManager.getPlayerCash() + 3100) >= price ){
				store.IAPScreen.SendMessage("Offer8Selected");
			}
			else if( (PreferenceManager.getPlayerCash() + 5500) >= price ){
				store.IAPScreen.SendMessage("Offer9Selected");
			}
			else if(( PreferenceManager.getPlayerCash() + 7500) >= price ){
				store.IAPScreen.SendMessage("Offer10Selected");
			}
			else if((PreferenceManager.getPlayerCash() + 12500) >= price ){
				store.IAPScreen.SendMessage("Offer11Selected");
			}
			else if((PreferenceManager.getPlayerCash() + 45000) >= price ){
				store.IAPScreen.SendMessage("Offer12Selected");
			}
			else if((PreferenceManager.getPlayerCash() + 45000) >= price ){
				
				store.IAPScreen.SendMessage("Offer12aSelected");
			}
			else  {
				store.IAPScreen.SendMessage("Offer12bSelected");
			}
		}
		InAppHandler.InAppCanceled += () => {
			openInapp();
		};
	}
}
