/*
 * Handles in-app purchases for removing ads and for six unlockable characters through the billing
 * manager singleton. Start registers the products and listeners once per run and connects to the
 * store. The connection callback then requests product details, and their callback saves prices to
 * PlayerPrefs and sets isInited. Successful purchases and RestorePurchases both end in RemoveAds
 * or UnlockCharacter, which store the entitlement in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using UnionAssets.FLE;

public class IAPManager : MonoBehaviour {

	/// <summary>
	/// These IDs are also the switch labels below, and each character ID must end in the single
	/// digit that UnlockCharacter reads.
	/// </summary>
	const string removeAds = "remove.ads";
	
	const string unlockableCharacterOne = "unlockable.character.1";
	const string unlockableCharacterTwo = "unlockable.character.2";
	const string unlockableCharacterThree = "unlockable.character.3";
	const string unlockableCharacterFour = "unlockable.character.4";
	const string unlockableCharacterFive = "unlockable.character.5";
	const string unlockableCharacterSix = "unlockable.character.6";
					
	static bool pricesLoaded = false;
	
	public static bool isInited = false;
	
	static bool created = false;

	/// <summary>
	/// Analytics tracking starts on every Awake, while the store setup in Start runs only once.
	/// </summary>
	void Awake(){
//		 Enable Google Analytics support on Android Plaform.
		// Important: You need to set your GA ID in AndroidNativeSettings.
		AndroidGoogleAnalytics.instance.StartTracking();
		AndroidGoogleAnalytics.instance.SetTrackerID("UA-00000000-0");
	}
	
	//Add SA_Singleton<AndroidInAppPurchaseManager>.instance GameObject to you scene
	void Start() {
		
		// The static flag survives scene loads, so a later IAPManager does not add the products or
		// listeners again.
		if(created == false){
			created = true;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(removeAds);
			
			//Adding our products to the store
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(unlockableCharacterOne);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(unlockableCharacterTwo);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(unlockableCharacterThree);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(unlockableCharacterFour);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(unlockableCharacterFive);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(unlockableCharacterSix);
			
			//Listen for purchase event
	        SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
			
			//Listening billing connection event
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
			
			//Connecting to Google Billing
	        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
		}
	}
	
	public void BuyRemoveAds(){
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(removeAds);
	}
	
	public void BuyCharacter(int characterIndex){
		// Builds the product ID from the index: 3 gives "unlockable.character.3"; an index outside
		// 1 to 6 names a product that was never added.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("unlockable.character." + characterIndex);
	}
	
	public void RestorePurchases(){
	
		// Runs the same handlers as a new purchase for each owned product. Because UnlockCharacter
		// also sets SelectedCharacter, owning characters 2 and 5 leaves 5 selected.
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(removeAds))
		{	
			RemoveAds(removeAds);
		}
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(unlockableCharacterOne))
		{	
			UnlockCharacter(unlockableCharacterOne);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(unlockableCharacterTwo))
		{	
			UnlockCharacter(unlockableCharacterTwo);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(unlockableCharacterThree))
		{	
			UnlockCharacter(unlockableCharacterThree);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(unlockableCharacterFour))
		{	
			UnlockCharacter(unlockableCharacterFour);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(unlockableCharacterFive))
		{	
			UnlockCharacter(unlockableCharacterFive);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(unlockableCharacterSix))
		{	
			UnlockCharacter(unlockableCharacterSix);
		}
	}
																		
	//Event Handlers
	static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase){
		
		// An ID that matches none of the cases has no effect.
		switch (purchase.SKU)
		{
			case removeAds:
				RemoveAds(purchase.SKU);
				break;
			case unlockableCharacterOne:
			case unlockableCharacterTwo:
			case unlockableCharacterThree:
			case unlockableCharacterFour:
			case unlockableCharacterFive:
			case unlockableCharacterSix:
				UnlockCharacter(purchase.SKU);
				break;
		}
	}
	
	static void RemoveAds(string inAppID){
		PlayerPrefs.SetInt("AdsRemoved",1);
		
		// Contains is case-sensitive, so only scenes whose names include a lowercase "level"
		// update the panel; in other scenes only the saved flag changes.
		if(Application.loadedLevelName.Contains("level"))
		{
			// Disables the remove-ads button and fades its text to 0.35 alpha.
			GameObject.Find("RemoveAdsPanelButton").GetComponent<Button>().interactable = false;
			GameObject.Find("RemoveAdsPanelText").GetComponent<Text>().color = new Color(1,1,1,0.35f);
		}
	}
	
	static void UnlockCharacter(string inAppID){
		
		// The last character of the ID picks the character: "unlockable.character.4" writes
		// Unlockedhead_4 = 1 and SelectedCharacter = 4.
		PlayerPrefs.SetInt("Unlockedhead_" + inAppID[inAppID.Length-1],1);
		PlayerPrefs.SetInt("SelectedCharacter",(int)(System.Char.GetNumericValue(inAppID[inAppID.Length-1])));
		
		// Buying a character ends trial use and resets the trial lives to 3.
		PlayerPrefs.SetInt("UsingTrial",0);
		PlayerPrefs.SetInt("TrialLivesRemaining",3);
		
		// If the purchase was made from the game, the flag is cleared, game music restarts and
		// level select loads behind a fully opaque loading popup that blocks input.
		if(PlayerPrefs.GetInt("BoughtInGame") == 1)
		{
			GameObject.Find("AudioManager").GetComponent<AudioManager>().StopAllSounds();
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayGameMusic();
			GameObject.Find("AudioManager").GetComponent<AudioManager>().ChangeScene();
			
			GameObject.Find("AfterGame").GetComponent<AfterUI>().loadingPopUp.SetActive(true);
	GameObject.Find("AfterGame").GetComponent<AfterUI>().loadingPopUp.GetComponent<CanvasGroup>().alpha = 1;
	GameObject.Find("AfterGame").GetComponent<AfterUI>().loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = true;
			
			PlayerPrefs.SetInt("BoughtInGame",0);
			
			Application.LoadLevelAsync("LevelSelect");
		}
	}
	
	static void OnProductPurchased (CEvent e) {
       		
       		BillingResult result  = e.data as BillingResult;
       		if(result.isSuccess) {
       			OnProcessingPurchasedProduct(result.purchase);
       		} else {
				// A failed purchase shows a message with the response code and text.
				AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message); 
       		}
    }
	
	static void OnBillingConnected(CEvent e) {
		
        BillingResult result  = e.data as BillingResult;
		
		// The listener removes itself first, so only one setup result is handled.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		
		if(result.isSuccess) {
			
			//Store connection is Successful. Next we loading product and customer purchasing details
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);	
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			
        } else {
			// If the connection fails, product details are never requested and isInited stays
			// false.
			AndroidMessage.Create("Connection Responce", result.response.ToString() + " " + result.message); 
        }
	}

	public bool IsInited(){
		return isInited;
	}
	
	static void OnRetrieveProductsFinised (CEvent e)  {
		BillingResult result  = e.data as BillingResult;
		// The same run-once pattern; if retrieval fails, the canvas's noInternetPopUp is shown and
		// isInited stays false.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);	
		if(result.isSuccess) {
			UpdateStoreData();
			isInited = true;
		} else {
			GameObject.Find("Canvas").GetComponent<CachedObjects>().noInternetPopUp.SetActive(true);
		}
	}
	
	
	static void UpdateStoreData () {
		
		foreach(GoogleProductTemplate p in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products) {
			Debug.Log("Loaded product: " + p.title);
		}
		
		List<GoogleProductTemplate> tmp_products = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products;
		
		// Saves the prices of the products at list positions 1 to 6 as strings in Character1Price
		// to Character6Price, so the list needs at least seven entries.
		for(int i = 1 ; i < 7 ; i++){
			PlayerPrefs.SetString("Character" + i + "Price",""+tmp_products[i].price);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
