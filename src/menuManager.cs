/*
 * Runs the main menu. Start drops any Photon session, hooks up the join and restart buttons,
 * restores the saved player name and counts menu visits toward a rate prompt. The public handlers
 * play the shared click sound and then open or close panels, show a rewarded ad, start a Soomla
 * purchase or restore, or open store pages. Shared state lives in gameInfoController.control, and
 * the purchase results themselves arrive through myShopInit's store events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using Soomla;
using Soomla.Store;




public class menuManager : MonoBehaviour {

	public GameObject joinBTN;
	public GameObject inputNameField;
	public GameObject restartBtn;
	private static UnityEngine.Events.UnityAction mf;
	private static UnityEngine.Events.UnityAction mg;

	public GameObject buyIconsPanel;
	public GameObject basePickerRef;

	public MobileNativeRateUs ratePopUp;



	public string appleId = "https://itunes.apple.com/us/app/id1029876537";
	public string apdroidAppUrl = "https://play.google.com/store/apps/details?id=com.pz.multiplayertankbattles1338";

	public Sprite gamecenterIcon;
	public GameObject signInButtonIcon;
	public GameObject signInButton;
	public GameObject signOutButton;

	/// <summary>
	/// Done in Awake so the ad service is initialized before any button can call clickedWatchAd;
	/// the second argument turns test mode off.
	/// </summary>
	void Awake(){
		if (Advertisement.isSupported)
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}
	public void clickedWatchAd(){

		// Setting the clip and calling Play restarts the shared audio source, cutting off whatever
		// it was playing.
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		// The panel closes even when no ad is ready, in which case nothing else happens.
		buyIconsPanel.SetActive (false);
		Debug.Log ("clicked watch ad");
		if (Advertisement.IsReady(null)){
			ShowOptions so = new ShowOptions();
			// pause asks Unity Ads to pause the game while the ad is shown.
			so.pause = true;
			so.resultCallback = result =>{
				// Compares the result's enum name: only a fully watched ad unlocks an icon, while
				// skipped or failed ads give nothing.
				if(result.ToString() == "Finished")
				{
					basePickerRef.GetComponent<basePicker>().unlockARandomIcon();
				}
				if(result.ToString() == "Skipped")
				{
				}
			};
			Advertisement.Show(null, so);
		}
		
	}



	void Start(){
		// Looked up again on every menu load because scene objects are recreated; SubmitName reads
		// the text from this reference.
		gameInfoController.control.nameInput = GameObject.Find ("InputFieldName");
		// Leaving, disconnecting and turning offline mode off start the menu from a clean online
		// state.
		PhotonNetwork.LeaveRoom ();
		PhotonNetwork.Disconnect ();
		PhotonNetwork.offlineMode = false;
		PhotonHandler.StartFallbackSendAckThread ();
		
		
		// A new popup is made on each Start; Update attaches its close handler.
		ratePopUp = new MobileNativeRateUs ("Cool game?", "Please rate it now!");

		
		if (joinBTN != null) {
			joinBTN.GetComponent<Button>().onClick.AddListener(() => {
				gameInfoController.control.MENUclickJoin();
			});

		}
		if(inputNameField != null && gameInfoController.control.playerNameTemp != null)
		{
			inputNameField.GetComponent<InputField>().text = gameInfoController.control.playerNameTemp;
		}
		if (restartBtn != null) {
			restartBtn.GetComponent<Button>().onClick.AddListener(() => {
				// Index 0 is the first scene in the build settings.
				Application.LoadLevel(0);
			});
			
		}
		if (gameInfoController.control.askedNotToRate == false) {
			
			// Counts menu loads: on the sixth load since the last prompt the counter reaches 6,
			// the popup shows and the counter goes back to 0.
			gameInfoController.control.askToRateTimer ++;
			if(gameInfoController.control.askToRateTimer >= 6)
			{
				askToRate();
				gameInfoController.control.askToRateTimer = 0;
				Debug.Log ("asked to rate");
			}
		}

		
		
	}

	public void clickBuyWithCash(){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		buyIconsPanel.SetActive (false);
		// Only starts the purchase; myShopInit's OnMarketPurchase handler unlocks the icons when
		// the store reports success.
		StoreInventory.BuyItem (myShopAssets.UNLOCK_ALL_LTVG.ItemId);
		
		Debug.Log ("try to buy all icons");
	}
	public void clickRestorePurchases(GameObject obj){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		Debug.Log ("clicked restore");
		SoomlaStore.RestoreTransactions ();
		obj.SetActive (false);
	}
	public void ClickedShowPrivacyPolicy() {
		Application.OpenURL("https://belneto699480564.wordpress.com/privacy-policy/");
	}
	public void closeSettingsWindow(GameObject obj){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		obj.SetActive (false);
	}
	public void openSettingsWindow(GameObject obj){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();
		obj.SetActive (true);
	}
	
	
	public void Update() {
		if (ratePopUp == null)
			return;
		
		// Removing before adding keeps exactly one subscription even though Update runs every
		// frame.
		ratePopUp.OnComplete -= OnRatePopUpClose;
		ratePopUp.OnComplete += OnRatePopUpClose; //when you click any of the 3 buttons, ok/remind/no
	}
	public void askToRate(){
		ratePopUp.SetAndroidAppUrl (apdroidAppUrl);
		ratePopUp.Start ();

	}

	/// <summary>
	/// Only DECLINED stops future prompts; RATED and REMIND just log, so the counter keeps running
	/// and the prompt returns six loads later.
	/// </summary>
	private void OnRatePopUpClose(MNDialogResult result) {
		//parsing result
		switch (result) {
		case MNDialogResult.RATED:
			Debug.Log("Rate Option picked");
			break;
		case MNDialogResult.REMIND:
			Debug.Log("Remind Option picked");
			break;
		case MNDialogResult.DECLINED:
			Debug.Log("Declined Option picked");
			gameInfoController.control.askedNotToRate = true;
			break;
		}
	}

	public void clickedMyOtherGames(int whichGame){
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource>().Play();

		// Any value other than 1 or 2 opens nothing.
		if (whichGame == 1) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.pz.craftyMountain");
		}
		else if(whichGame == 2)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.jalrovik.sttt");
		}
	}
	public void SubmitName(string playerName)
	{
		// Takes the text from the input field found in Start rather than from the playerName
		// argument, then saves it.
		gameInfoController.control.playerNameTemp = gameInfoController.control.nameInput.GetComponent<InputField>().text;
		gameInfoController.control.Save();
	}

}
