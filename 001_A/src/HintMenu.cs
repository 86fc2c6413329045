/*
 * Runs the hint menu, which pauses play by setting Time.timeScale to 0 while enabled and back to 1
 * when disabled. A hint comes from the player's stock, from a rewarded video (OnFree asks, OnYes
 * starts the ad, GiveFreeHint grants it), or is bought through Unibiller on a second buy panel.
 * Both granting paths clear the scene stack, push the playing level without showing it, then push
 * hint select on top. numScreensShown makes Back close the buy panel first, and usedHint decides
 * whether leaving logs a no-action event.
 */
using UnityEngine;

public class HintMenu : MonoBehaviour 
{
	public GameObject hintOptions;
	public GameObject buyOptions;
	public ShadowLabel title;
	
	public UILabel xLabel;
	
	public ShadowLabel remaining;
	
	public ShadowLabel noFreeButtonLabel;
	public ShadowLabel noUseButtonLabel;
	public ShadowLabel noBuyButtonLabel;
	public ShadowLabel freeButtonLabel;
	public ShadowLabel useButtonLabel;
	public ShadowLabel buyButtonLabel;
	
	public ShadowLabel descriptionLabel;
	public ShadowLabel incentivePrompt;
	public ShadowLabel tutorialLabel;
	
	
	public GameObject freeButton;
	public GameObject useButton;
	public GameObject buyButton;
	public GameObject freeDisabledButton;
	public GameObject buyDisabledButton;
	public GameObject backButton;
	
	public GameObject hintFinger;
	
	public ShadowLabel buy3Label;
	public ShadowLabel buy10Label;
	public ShadowLabel buy100Label;
	public ShadowLabel buyUnlimitedLabel;
		
	public ShadowLabel incentiveBuyPrompt;

	public ShadowLabel disabled3Label;
	public ShadowLabel disabled10Label;
	public ShadowLabel disabled100Label;	
	public GameObject buy3Button;
	public GameObject buy10Button;
	public GameObject buy100Button;

	/// <summary>
	/// Raised only by OnBuy and lowered only by OnBack, so it is nonzero exactly while the buy
	/// panel is open.
	/// </summary>
	private int numScreensShown = 0;
	/// <summary>
	/// Reset on each enable; set by using a hint, receiving a video hint or starting any purchase.
	/// </summary>
	private bool usedHint = false;
	
	void Start()
	{
		// Registers this menu in Globals so it can be reached through Globals.instance.hintMenu.
		Globals.instance.hintMenu = this;
		PlayerProfile playerProfileRef = ProfileManager.instance.playerProfile;
		
		// Every Start clears the profile's unlimited flag before any button state is built from
		// it.
		playerProfileRef.unlimitedHints = false;
					
		title.SetText(LocalizationSettings.GetText("Hints_Title"));
		noFreeButtonLabel.SetText(LocalizationSettings.GetText("Hints_No_Free"));
		noUseButtonLabel.SetText(LocalizationSettings.GetText("Hints_No_Use"));
		noBuyButtonLabel.SetText(LocalizationSettings.GetText("Hints_No_Buy"));
		freeButtonLabel.SetText(LocalizationSettings.GetText("Hints_Free"));
		useButtonLabel.SetText(LocalizationSettings.GetText("Hints_Use"));
		buyButtonLabel.SetText(LocalizationSettings.GetText("Hints_Buy"));
		descriptionLabel.SetText(LocalizationSettings.GetText("Hints_Description"));
		incentivePrompt.SetText(LocalizationSettings.GetText("Hints_Incentive"));
		tutorialLabel.SetText(LocalizationSettings.GetText("Hints_Tutorial"));
		RefreshButtons();
		RefreshShopLabels();
	}
	
	void OnEnable()
	{
		// Each showing starts on the options panel with the buy panel closed.
		numScreensShown = 0;
		hintOptions.SetActive(true);
		buyOptions.SetActive(false);
		
		// Pause Timer
		Time.timeScale = 0;
		
		// AdMob
		AdManager.instance.ShowBanner (false);
		
		// Buttons are rebuilt on every enable from the current stock, ad availability and tutorial
		// state.
		RefreshButtons();
		usedHint = false;
	}
	
	void OnDisable()
	{
		// UnPause Timer
		Time.timeScale = 1;
	}
	

	public void OnBack()
	{
		// From the buy panel, Back restores the options panel, title and buttons; only from the
		// options panel does it leave the menu.
		if (numScreensShown > 0)
		{
			hintOptions.SetActive(true);
			buyOptions.SetActive(false);
			title.SetText(LocalizationSettings.GetText("Hints_Title"));
			RefreshButtons();
			numScreensShown--;
		}
		else if (UISwitchManager.instance.currentScene == UISwitchManager.Scene.HintMenu)
		{
			// This runs only when the hint menu is the current scene; otherwise Back does nothing.
			UISwitchManager.instance.PopScene();
			
			if (!usedHint)
			{
				Analytics.LogDesignEvent("hintUsed:noAction");
			}
		}
	}
	
	public void OnBuy()
	{
		// Labels are rebuilt before the buy panel opens, so they take the store's current titles
		// and prices.
		RefreshShopLabels();
		
		numScreensShown++;
		
		backButton.SetActive(true);
		// The tutorial finger is hidden and Back is forced on while the buy panel is open.
		hintFinger.SetActive(false);
		
		hintOptions.SetActive(false);
		buyOptions.SetActive(true);
		
		title.SetText(LocalizationSettings.GetText("Hints_Buy_Title"));
	}
	
	public void OnUse()
	{	
		PlayerProfile playerProfileRef = ProfileManager.instance.playerProfile;
		
		HintManager hintManagerRef = HintManager.instance;
		
		// Check that the player has at least one hint available.
		bool buyOrTutorial = (playerProfileRef.unlimitedHints || hintManagerRef.tutorialHints);
		
		// Unlimited or tutorial hints skip the stock. Otherwise a stock of zero or below returns
		// with nothing changed, and one hint is spent and saved before the hint screen opens.
		if (!buyOrTutorial)
		{
			if (playerProfileRef.availableHints <= 0)
			{
				return;	
			}
			else
			{
				// Take away a hint.
				playerProfileRef.availableHints--;
					
				ProfileManager.instance.SaveAllPlayerProfiles();
			}
		}
		
		// Show Hint Screen.
		UISwitchManager.instance.ClearSceneStack();
		
		// The level is pushed without being displayed, so it sits below hint select on the stack.
		UISwitchManager.instance.PushSceneNoDisplay(UISwitchManager.Scene.PlayingLevel);
		
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.HintSelect);
		
		// Counted on every use here, unlimited and tutorial ones included.
		LevelManager.instance.purchasedHintsUsed++;		
		
		usedHint = true;
			
		System.TimeSpan timeUsedTimeSpan = System.TimeSpan.FromSeconds (LevelManager.instance.levelEndedTime - Time.time);
		
		Analytics.LogDesignEvent("hintUsed:purchased:time", (float)timeUsedTimeSpan.TotalSeconds);
		Analytics.LogDesignEvent("hintUsed:purchased:moves", LevelManager.instance.movesTaken);
		
		// A first-time use is judged by whether the selected level has been played before.
		if (!playerProfileRef.LevelCompleted(LevelSelect.levelSelected))
		{
			Analytics.LogDesignEvent("hintUsed:purchased:firstTime");
		}
	}
	
	public void OnFree()
	{
		// OnYes and OnNo are the confirmation's callbacks; OnNo does nothing.
		Globals.instance.notificationManager.ShowYesNoModal(LocalizationSettings.GetText ("Hints_Watch_Video"), OnYes, OnNo);
	}
	
	public void OnYes()
	{
		UISwitchManager.instance.ClearSceneStack ();
		
		// Shows a loading notice with a duration of 5 while the rewarded video starts.
		Globals.instance.notificationManager.ShowTop(LocalizationSettings.GetText("Menu_loading"),5);
		
		AdManager.instance.PlayVideoAd();
	}
	
	public void OnNo()
	{
		
	}
	
	/// <summary>
	/// Grants a hint without touching the stock. It hides the notification, builds the same
	/// level-then-hint-select stack as OnUse, and counts a video hint.
	/// </summary>
	public void GiveFreeHint()
	{
		Globals.instance.notificationManager.HideTop ();
		
		UISwitchManager.instance.ClearSceneStack ();
		UISwitchManager.instance.PushSceneNoDisplay(UISwitchManager.Scene.PlayingLevel);
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.HintSelect);
		
		LevelManager.instance.videoHintsUsed++;
		
		usedHint = true;
		
		System.TimeSpan timeInTimeSpanFormat = System.TimeSpan.FromSeconds (LevelManager.instance.levelEndedTime - Time.time);
		
		Analytics.LogDesignEvent("hintUsed:video:time", (float)timeInTimeSpanFormat.TotalSeconds);
		Analytics.LogDesignEvent("hintUsed:video:moves", LevelManager.instance.movesTaken);
	}
	
	public void OnThree()
	{
		// purchaseInProcess is set before the refresh, which hides the 3, 10 and 100 buttons until
		// the flag is cleared. usedHint is set as soon as a purchase starts, so leaving does not
		// log a no-action event.
		BillingManager.instance.purchaseInProcess = true;
		Unibiller.initiatePurchase(BuildParameters.instance.idThreeHints,string.Empty);
		RefreshShopButtons();
		
		usedHint = true;
	}
	
	public void OnTen()
	{
		BillingManager.instance.purchaseInProcess = true;
		Unibiller.initiatePurchase(BuildParameters.instance.idTenHints,string.Empty);
		RefreshShopButtons();
		
		usedHint = true;
	}
	
	public void OnHundred()
	{
		BillingManager.instance.purchaseInProcess = true;
		Unibiller.initiatePurchase(BuildParameters.instance.idHundredHints,string.Empty);
		RefreshShopButtons();
		
		usedHint = true;
	}
	
	public void OnUnlimited()
	{
		BillingManager.instance.purchaseInProcess = true;
		// The unlimited button is not among the buttons RefreshShopButtons hides.
		Unibiller.initiatePurchase(BuildParameters.instance.idUnlimitedHints,string.Empty);
		RefreshShopButtons();
		
		usedHint = true;
	}
	
	private void RefreshShopButtons()
	{
		// The three buy buttons show only while no purchase is running.
		buy3Button.SetActive(!BillingManager.instance.purchaseInProcess);
		buy10Button.SetActive(!BillingManager.instance.purchaseInProcess);
		buy100Button.SetActive(!BillingManager.instance.purchaseInProcess);
	}
	
	private void RefreshButtons()
	{		
		PlayerProfile playerProfileRef = ProfileManager.instance.playerProfile;
		
		HintManager hintManagerRef = HintManager.instance;
		
		int probHints = playerProfileRef.availableHints;
			
		int freeHintAmount = hintManagerRef.getHintsUsed();
			
		int useHintAmount = hintManagerRef.getNumHints();
			
		bool unlimitedHints = playerProfileRef.unlimitedHints;
		
		NGUITools.SetActive(incentivePrompt.gameObject, playerProfileRef.hintIncentive);
		NGUITools.SetActive(tutorialLabel.gameObject, hintManagerRef.tutorialHints);
		bool tutorialBypass = hintManagerRef.tutorialHints;		
			
		// Free needs a video hint amount above zero and an ad ready. Use needs that same amount
		// above zero plus stock, unlimited hints or tutorial hints. Buy needs no unlimited hints
		// and an initialised Unibiller.
		freeButton.SetActive((freeHintAmount > 0)? AdManager.instance.IsVideoReady (): false);
		useButton.SetActive(freeHintAmount > 0 && (probHints > 0 || unlimitedHints || tutorialBypass));
		buyButton.SetActive(!unlimitedHints && Unibiller.Initialised);
		// Back hides only when tutorial hints are on, the video and use amounts match, and
		// tutoriaForced is set.
		backButton.SetActive(!(tutorialBypass && freeHintAmount == useHintAmount) || !hintManagerRef.tutoriaForced);
		
		// In tutorial mode everything but Use and Back is hidden, the incentive prompt too;
		// outside it the prompt keeps its hintIncentive setting from above.
		freeButton.SetActive(	freeButton.activeSelf && !tutorialBypass);
		buyButton.SetActive(	buyButton.activeSelf && !tutorialBypass);
		freeDisabledButton.SetActive(!tutorialBypass);
		buyDisabledButton.SetActive(!tutorialBypass);
		remaining.gameObject.SetActive(!tutorialBypass);
		xLabel.gameObject.SetActive(!tutorialBypass);
		incentivePrompt.gameObject.SetActive(incentivePrompt.gameObject.activeSelf && !tutorialBypass);
		
		// The pointing finger shows under the same tutorial condition that can hide Back.
		hintFinger.SetActive(tutorialBypass && freeHintAmount == useHintAmount);
		
		if (tutorialBypass)
		{
			useButtonLabel.SetText(LocalizationSettings.GetText("Hints_Use_Free"));
		}
		else
		{
			useButtonLabel.SetText(LocalizationSettings.GetText("Hints_Use"));
		}
		
		
		// Remaining shows the unlimited text instead of a count when unlimited hints are on.
		if (unlimitedHints)
		{
			remaining.SetText(LocalizationSettings.GetText("Hints_Unlimited"));
		}
		else
		{
			remaining.SetText(playerProfileRef.availableHints.ToString());	
		}
	}
	
	private void RefreshShopLabels()
	{
		// When Unibiller is not initialised, every label falls back to its localized key text.
		if (Unibiller.Initialised)
		{
			// Grab the localized title and price from the store item
			PurchasableItem item;
			string price;
			
			// 3 Hints Item
			item = Unibiller.GetPurchasableItemById(BuildParameters.instance.idThreeHints);
			
			// Each label reads "title: price", using the localized name for a missing title and
			// "?" for a missing price. An empty title with price 0.99 gives the Hints_Buy_3 text
			// followed by ": 0.99".
			if (!string.IsNullOrEmpty(item.localizedTitle))
			{
				price = item.localizedTitle;
			}
			else
			{
				price = LocalizationSettings.GetText ("Hints_Buy_3");	
			}
			
			if (!string.IsNullOrEmpty(item.localizedPriceString))
			{
				price += ": " + item.localizedPriceString;
			}	
			else
			{
				price += ": ?";
			}
			
			buy3Label.SetText(price);
			
			item = Unibiller.GetPurchasableItemById(BuildParameters.instance.idTenHints);
			
			if (!string.IsNullOrEmpty(item.localizedTitle))
			{
				price = item.localizedTitle;
			}
			else
			{
				price = LocalizationSettings.GetText ("Hints_Buy_10");	
			}
			
			if (!string.IsNullOrEmpty(item.localizedPriceString))
			{
				price += ": " + item.localizedPriceString;
			}	
			else
			{
				price += ": ?";
			}
			
			buy10Label.SetText(price);
			
			
			//100 Hints Item
			
			item = Unibiller.GetPurchasableItemById(BuildParameters.instance.idHundredHints);
			
			if (!string.IsNullOrEmpty(item.localizedTitle))
			{
				price = item.localizedTitle;
			}
			else
			{
				price = LocalizationSettings.GetText ("Hints_Buy_100");	
			}
			
			if (!string.IsNullOrEmpty(item.localizedPriceString))
			{
				price += ": " + item.localizedPriceString;
			}	
			else
			{
				price += ": ?";
			}
			
			buy100Label.SetText(price);
			
			
			//Unlimited Item
			item = Unibiller.GetPurchasableItemById(BuildParameters.instance.idUnlimitedHints);
			
			if (!string.IsNullOrEmpty(item.localizedTitle))
			{
				price = item.localizedTitle;
			}
			else
			{
				price = LocalizationSettings.GetText ("Hints_Buy_Unlimited");	
			}
			
			if (!string.IsNullOrEmpty(item.localizedPriceString))
			{
				price += ": " + item.localizedPriceString;
			}	
			else
			{
				price += ": ?";
			}
			
			buyUnlimitedLabel.SetText(price);
		}
		else
		{
			buy3Label.SetText(LocalizationSettings.GetText ("Hints_Buy_3"));
			buy10Label.SetText(LocalizationSettings.GetText ("Hints_Buy_10"));
			buy100Label.SetText(LocalizationSettings.GetText ("Hints_Buy_100"));
			buyUnlimitedLabel.SetText(LocalizationSettings.GetText ("Hints_Buy_Unlimited"));
		}
		
		incentiveBuyPrompt.SetText(LocalizationSettings.GetText("Hints_Incentive"));
		
		
		// The disabled copies read back the text just set on the matching buy labels.
		disabled3Label.SetText(buy3Label.GetComponent<UILabel>().text);
		disabled10Label.SetText(buy10Label.GetComponent<UILabel>().text);
		disabled100Label.SetText(buy100Label.GetComponent<UILabel>().text);
		RefreshShopButtons();
		
		PlayerProfile playerProfileRef = ProfileManager.instance.playerProfile;
		// The buy panel's incentive prompt follows the profile's hintIncentive flag.
		NGUITools.SetActive(incentiveBuyPrompt.gameObject, playerProfileRef.hintIncentive);
	}
}
