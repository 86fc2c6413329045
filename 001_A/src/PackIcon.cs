/*
 * Drives one pack tile on the pack select screen. SetPackInfo reads the player profile and build
 * settings to set the sprites and to show either the lock chain with grey overlay, the star tally,
 * or the coming-soon overlay, and it starts the chain-break animation when the player has just
 * earned enough stars. OnClick opens level select, shows a modal, or offers an early-unlock
 * purchase whose product id is the theme's unlock prefix plus the pack number. DelayUnlock plays
 * the unlock effects and then calls SetPackInfo again to redraw the tile.
 */
using UnityEngine;
using System.Collections;

public class PackIcon : MonoBehaviour
{
	public ShadowLabel packLabel;
	public string packKey;
	public StarsUnlocked starsUnlocked;
	public UISprite greyedOut;
	public UISprite comingSoon;
	public ShadowLabel starsToUnlock;
	public ShadowLabel toUnlockLabel;
	public GameObject chainParticle;
	public GameObject chainLocked;
	public GameObject chainComingSoon;
	public GameObject cost;
	public ShadowLabel costLabel;
	public UISprite animatedSprite;
	public Animator spriteAnimator;

	/// <summary>
	/// Set by SetPackInfo and read by OnClick, so a click before the first SetPackInfo sees false.
	/// </summary>
	bool comingSoonPack;
	
	void Awake()
	{
		toUnlockLabel.SetText(LocalizationSettings.GetText("Menu_ToUnlock"));
	}

	public void SetPackInfo(string spriteName, RuntimeAnimatorController animatorController)
	{
		// Parsed from the digits after the last underscore of packKey, e.g. "Pack_05" gives 5.
		int packNumber = PackSelect.GetPackNumber(packKey);
		
		// Packs past the released count show as coming soon and skip every profile lookup below;
		// e.g. with 4 released packs, pack 5 and later take the overlay.
		comingSoonPack = packNumber > BuildParameters.instance.totalPacks();
		
		bool unlocked = false;
		bool challengePack = BuildParameters.instance.isChallengePack(packNumber);
		
		animatedSprite.spriteName = spriteName;
		spriteAnimator.runtimeAnimatorController = animatorController;
		
		packLabel.SetText(LocalizationSettings.GetText( ThemeSelect.GetTheme().ToString()+"_"+packKey));
		
		if(!comingSoonPack)
		{
			PlayerProfile playerProfile = ProfileManager.instance.playerProfile;
			
			int maximumStarsNumber = playerProfile.GetPackStars(packNumber, true);
			int totalStars = playerProfile.GetEarnedStarsTotal();
			int packCost = PlayerProfile.GetPackCost(packNumber);
			int latestUnlockedPack = playerProfile.GetSeenStarCount();
			unlocked = playerProfile.IsPackUnlocked(packNumber);
			
			// True only when the star total reaches the cost but the seen star count does not, so
			// the pack became affordable since stars were last marked seen; e.g. cost 30, total 31
			// and seen 25 trigger the unlock animation. PackSelect marks stars seen right after
			// filling its tiles.
			if(totalStars >= packCost && latestUnlockedPack < packCost)
			{	
				// Only the first tile to get here in a pass records its key and raises the flag;
				// PackSelect clears the flag after every tile is filled.
				if(!PackSelect.packUnlocking)
				{
					PackSelect.packKeySelected = packKey;
					PackSelect.packUnlocking = true;
				}
					// The tile is drawn locked for now and opened by DelayUnlock once its
					// transition-in time has passed, so the chain breaks on screen.
					unlocked = false;
					float delay = GetComponent<TransitionTween>().TimeIn();
					StartCoroutine(DelayUnlock(delay));
						
			}
				
		
			starsToUnlock.SetText(PlayerProfile.GetPackCost(packNumber).ToString());
			// The maximum is three stars per level, e.g. 12 levels per pack gives a tally such as
			// "17/36".
			starsUnlocked.SetStars(maximumStarsNumber,3*BuildParameters.instance.levelsPerPack);
		}
		
		string packType = ( challengePack ? "episode_challenge_enabled" : "episode_enabled");
		
		GetComponent<UISprite>().spriteName = packType;
		GetComponent<UIButton>().normalSprite = packType;
			
		// Challenge packs use the enabled art even for the grey overlay, so only the chain sprite
		// marks them as locked.
		greyedOut.spriteName = ( challengePack ? "episode_challenge_enabled" : "episode_disabled");
		chainLocked.GetComponent<UISprite>().spriteName = ( challengePack ? "theme_challenge_lock" : "theme_lock");
			
		// Exactly one of the lock, the star tally and the coming-soon state is visible on a tile;
		// a coming-soon tile hides both the lock and the tally.
		greyedOut.gameObject.SetActive(!unlocked && !comingSoonPack);
		chainLocked.SetActive(!unlocked && !comingSoonPack);
		starsUnlocked.gameObject.SetActive(unlocked && !comingSoonPack);
		comingSoon.gameObject.SetActive(comingSoonPack);

		comingSoon.GetComponent<UISprite>().spriteName = packType;
		chainComingSoon.GetComponent<UISprite>().spriteName = (challengePack ? "theme_challenge_lock" : "theme_lock");
			
		// Cost
		bool costAvailable = false;
		// Pack 1 never gets a store price. For later packs the product id is the theme prefix plus
		// the unpadded number, e.g. prefix + "3", and themes other than Egypt and Aztec find no
		// item.
		if (Unibiller.Initialised && packNumber > 1)
		{
			PurchasableItem item = null;
			if (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Egypt)
				item = Unibiller.GetPurchasableItemById(BuildParameters.instance.idEgyptPackUnlock + packNumber.ToString());
			else if (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Aztec)
				item = Unibiller.GetPurchasableItemById(BuildParameters.instance.idAztecPackUnlock + packNumber.ToString());

			if (item != null)
			{
				// An item without a localized price counts as unavailable.
				if (!string.IsNullOrEmpty(item.localizedPriceString))
				{
					costAvailable = true;
				}
			}
		}
		// The to-unlock caption appears only on a locked tile whose store price is known.
		toUnlockLabel.gameObject.SetActive(!unlocked && costAvailable);
		costAvailable = false;
		cost.SetActive(!unlocked && costAvailable);
		costLabel.gameObject.SetActive(!unlocked && costAvailable);
		costLabel.SetText(LocalizationSettings.GetText("Menu_UnlockEarly"));
	}
	
	void OnClick()
	{
		PlayerProfile playerProfile = ProfileManager.instance.playerProfile;
		
		int packNumber = PackSelect.GetPackNumber(packKey);
		
		// Branch order matters: an unlocked pack opens level select first, then coming-soon is
		// checked, then a locked Aztec theme blocks packs beyond pack 1 before any store offer is
		// made.
		if(playerProfile.IsPackUnlocked(packNumber) && !comingSoonPack)
		{
			PackSelect.packKeySelected = packKey;
			UISwitchManager.instance.SwitchScene(BuildParameters.instance.isChallengePack(packNumber) ? UISwitchManager.Scene.LevelSelectChallengePack : UISwitchManager.Scene.LevelSelect);
		}
		else if(comingSoonPack)
		{
			Globals.instance.notificationManager.ShowModal(LocalizationSettings.GetText("Menu_ComingSoonToAztec"));
		}
		else if (packNumber > 1 && !playerProfile.themeAztecUnlocked && ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Aztec)
		{
			Globals.instance.notificationManager.ShowModal(LocalizationSettings.GetText("Menu_PurchaseToAccess"));
		}
		else if (Unibiller.Initialised)
		{
			PurchasableItem earlyPackItem = null;
			if (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Egypt)
				earlyPackItem = Unibiller.GetPurchasableItemById(BuildParameters.instance.idEgyptPackUnlock + packNumber.ToString());
			else if (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Aztec)
				earlyPackItem = Unibiller.GetPurchasableItemById(BuildParameters.instance.idAztecPackUnlock + packNumber.ToString());

			string unlockTitle = LocalizationSettings.GetText("Unlock_Title");
			string unlockSubTitle = LocalizationSettings.GetText("Unlock_SubTitle");
			string unlockPrompt = LocalizationSettings.GetText("Unlock_Prompt");
			int packCost = PlayerProfile.GetPackCost(packNumber);
			int totalStars = playerProfile.GetEarnedStarsTotal();
			// Stars still missing, shown in the modal; e.g. cost 30 with 22 earned gives 8.
			int starsNeeded = packCost - totalStars;

			// With no store item or no localized price, the click does nothing.
			if (earlyPackItem != null && !string.IsNullOrEmpty(earlyPackItem.localizedPriceString))
			{
				// The prompt text carries a PRICE_STRING placeholder that is replaced by the
				// store's localized price.
				unlockPrompt = unlockPrompt.Replace("PRICE_STRING", earlyPackItem.localizedPriceString);
				Globals.instance.notificationManager.ShowYesNoUnlockModal(unlockTitle, unlockSubTitle, unlockPrompt, starsNeeded, OnEarlyYes, OnEarlyNo);
			}
		}
	}

	public void OnEarlyYes()
	{
		int packNumber = PackSelect.GetPackNumber(packKey);
		string productString;
		// The product id is built the same way as in SetPackInfo and OnClick; for any other theme
		// the method returns without starting a purchase.
		if (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Egypt)
			productString = BuildParameters.instance.idEgyptPackUnlock + packNumber.ToString();
		else if (ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Aztec)
			productString = BuildParameters.instance.idAztecPackUnlock + packNumber.ToString();
		else
			return;

		Unibiller.initiatePurchase(productString, string.Empty);
	}

	public void OnEarlyNo()
	{
	}
	
	public void Unlock()
	{
		// Runs the unlock sequence at once, with no transition wait.
		StartCoroutine(DelayUnlock());
	}

	IEnumerator DelayUnlock(float delay = 0)
	{
		// A zero delay skips the wait, so the effects start on the coroutine's first step.
		if(delay>0)
			yield return new WaitForSeconds(delay);
		AudioManager.instance.PlayOneShot(gameObject,GameParameters.instance.packUnlocked);

		UITweener pauseMenuTweenerComponent = greyedOut.GetComponent<UITweener>();
		pauseMenuTweenerComponent.enabled = true;
		
		// Rewinding before playing forward restarts the fade even if it has already run.
		pauseMenuTweenerComponent.ResetToBeginning();
		pauseMenuTweenerComponent.PlayForward();
		
		chainParticle.SetActive(true);
		chainLocked.SetActive(false);
		
		// The particle plays alone for 0.3 s before the tile is redrawn from the profile, then
		// runs another 0.3 s before it is hidden.
		yield return new WaitForSeconds(0.3f);


		// Reuses the current sprite and animator, so only the profile-driven state changes.
		SetPackInfo(animatedSprite.spriteName, spriteAnimator.runtimeAnimatorController);

		yield return new WaitForSeconds(0.3f);
		
		chainParticle.SetActive(false);


	}


}
