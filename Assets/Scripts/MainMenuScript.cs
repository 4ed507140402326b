/*
 * Runs the main menu. Dialogs found by name are hidden at start and shown or closed by button
 * handlers. isMainMenuEnable works as a modal lock: opening a panel clears it, and closing one
 * sets it again. The Race, Help, rate and remove-ads buttons ignore presses while it is false.
 * Start also counts visits to offer the rate-us dialog on every third one, and shows ads unless
 * the saved remove-ads flag is set, which remove_ads writes.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;

public class MainMenuScript : MonoBehaviour {
	GameObject helpScreen, ExitDialog, ModeSelectO;
	bool isMainMenuEnable;
	GameObject RateUs;

	void Start () 
	{
		// GameObject.Find only returns active objects, so each panel must start active in the
		// scene; each is hidden right after it is found.
		ModeSelectO = GameObject.Find ("ModeSelect");
		ModeSelectO.SetActive (false);

		helpScreen = GameObject.Find ("HelpScreen");
		GameManager.Instance.str_rateUs = ConsoliAds.Instance.RateUsURL ();

		
		helpScreen.SetActive (false);
		ExitDialog = GameObject.Find ("ExitDialog");

		RateUs = GameObject.Find ("RateUs");
		isMainMenuEnable = true;
		ExitDialog.SetActive(false);
		RateUs.SetActive(false);

		// The count rises by one per visit. On the third, sixth and later multiples of three, the
		// rate-us dialog opens and the menu is locked.
		int visits =PlayerPrefs.GetInt("rating_dialog",0)+1;
		PlayerPrefs.SetInt("rating_dialog",visits);
		if(PlayerPrefs.GetInt("rating_dialog",0)%3==0)
		{		
			RateUs.SetActive(true);
			isMainMenuEnable=false;
		}

		GameObject.Find ("RestoreBtn").SetActive (false);

		// The banner is hidden first and then shown again only when ads have not been removed.
		ConsoliAds.Instance.HideBanner ();

		if (!PlayerPrefsX.GetBool("towtruck_unlock_remove_ads")) {
			ConsoliAds.Instance.ShowBanner ();
			ConsoliAds.Instance.ShowAd (0);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
		// Escape opens the exit dialog only on Android; Yes quits and No closes it and unlocks the
		// menu.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				ExitDialog.SetActive(true);
				isMainMenuEnable = false;
			}
		}
	}
	
	public void RaceBtnUp()
	{
		if(isMainMenuEnable)
		{
			isMainMenuEnable=false;
			ModeSelectO.SetActive(true);
		}
	}

	/// <summary>
	/// Mode 1 sets selectedMode to 2, turns free mode off and loads scene 3. Mode 2 turns free mode
	/// on and loads scene 2. Any other number only logs the click.
	/// </summary>
	public void ModeSelect(int no)
	{
		if (no == 1) 
		{
			isMainMenuEnable=false;
			GameManager.Instance.selectedMode=2;
			Application.LoadLevel(3);
			GameManager.Instance.FreeModeActive=false;
		}
		else if(no == 2)
		{
			GameManager.Instance.FreeModeActive=true;
			Application.LoadLevel(2);
		}
		
		
		ConsoliAds.Instance.LogEvent ("ButtonClick", "MainMenuScene", "Play", 0);
		
	}

	

		public void SelectMode(int mode)
		{

		}

		/// <summary>
		/// Closes the rate-us dialog, unlocks the menu and opens the more-games link; the click is
		/// logged under the "RateUs" label.
		/// </summary>
		public void MoreFun()
		{
		isMainMenuEnable=true;
			RateUs.SetActive(false);
			Application.OpenURL (ConsoliAds.Instance.MoreFunURL ());
			ConsoliAds.Instance.LogEvent ("ButtonClick", "MainMenuScene", "RateUs", 0);
		}

	public void HelpBtnUp()
	{
		if(isMainMenuEnable)
		{
			isMainMenuEnable=false;
			helpScreen.SetActive(true);
			ConsoliAds.Instance.LogEvent ("ButtonClick", "MainMenuScene", "HelpButtonUp", 0);
		}
	}
	
	public void HideHelpScreen()
	{
		isMainMenuEnable=true;
		helpScreen.SetActive(false);
	}
	
	public void YesButtonUp()
	{
		Application.Quit();
	}
	
	public void NoButtonUp()
	{
		ExitDialog.SetActive(false);
		isMainMenuEnable = true;
	}

	/// <summary>
	/// Slides NewUpdate to local position (-8, 0, 0) over half a second rather than deactivating
	/// it.
	/// </summary>
	public void HideUpdateScreen()
	{
		this.animateDialog(GameObject.Find("NewUpdate"), new Vector3(-8f, 0f, 0.0f));
		isMainMenuEnable = true;
	}

	/// <summary>
	/// Builds a mailto link with the support address and an escaped subject.
	/// </summary>
	public void SendEmail()
	{
		isMainMenuEnable=true;
		RateUs.SetActive(false);
		string email = ConsoliAds.Instance.supportEmail;
		string subject = MyEscapeURL("Feedback: Heavy Tow Truck Simulator | V8 | Android");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	/// <summary>
	/// Saves the current time as RatingDate, closes the dialog and opens the rating link.
	/// </summary>
	public void RateUsBtn()
	{
		isMainMenuEnable=true;
		RateUs.SetActive(false);
		PlayerPrefs.SetString("RatingDate",System.DateTime.Now.ToString());
		Debug.Log(ConsoliAds.Instance.RateUsURL());
		Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
		ConsoliAds.Instance.LogEvent ("ButtonClick", "MainMenuScene", "RateUs", 0);
	}

	/// <summary>
	/// Unlike RateUsBtn, this opens the rating link only while the menu is unlocked and leaves the
	/// dialog state alone.
	/// </summary>
	public void RateUsBtnClick()
	{
		if(isMainMenuEnable)
		{
			PlayerPrefs.SetString("RatingDate",System.DateTime.Now.ToString());
			Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		}
	}
	
	public void hideRateUs()
	{
		isMainMenuEnable=true;
		RateUs.SetActive(false);
	}




	/// <summary>
	/// Starts buying goods[0] only while the menu is unlocked; the click is logged either way.
	/// </summary>
	public void RemoveAdsUp()
	{
		if(isMainMenuEnable)
		{
		StoreInventory.BuyItem(SoomlaTest.goods[0].ItemId);
		Debug.Log("ClickRemoveAd");
		}
		ConsoliAds.Instance.LogEvent ("ButtonClick", "MainMenuScene", "RemoveAdsBtn", 0);
	}

	/// <summary>
	/// Only the first call saves the flag and hides the banner; later calls do nothing.
	/// </summary>
	public void remove_ads()
	{
		if(!PlayerPrefsX.GetBool("towtruck_unlock_remove_ads"))
		{
			PlayerPrefsX.SetBool("towtruck_unlock_remove_ads",true);
			ConsoliAds.Instance.HideBanner();
		}

	}
	void animateDialog(GameObject gameObj, Vector3 points)
	{
		iTween.MoveTo(gameObj, iTween.Hash("position", points, "islocal", true, "easeType", iTween.EaseType.easeInOutSine, "time", 0.5f));
	}
	
	/// <summary>
	/// Asks the store to restore earlier purchases and logs the click.
	/// </summary>
	public void RestoreBtnUp()
	{
		SoomlaStore.RestoreTransactions();

		ConsoliAds.Instance.LogEvent ("ButtonClick", "MainMenuScene", "RestoreBtn", 0);
	}
}
