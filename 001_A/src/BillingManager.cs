/*
 * Keeps one component that hooks Unibiller's callbacks, starts the biller and turns purchase
 * results into player profile changes. The ready and restore callbacks rebuild owned items from
 * Unibiller's purchase counts. A completed purchase raises OnBoughtClassified, which onBought
 * handles by crediting the item and saving every profile.
 */
using UnityEngine;
using System;

public class BillingManager : MonoBehaviour {

	public event Action<string> OnBoughtClassified;

	private static BillingManager m_Instance = null;

	public static BillingManager instance {
		get {
			if ( m_Instance == null ) {
				m_Instance = GeneralUtils.FindOrCreateInstance<BillingManager>();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Each Unibiller callback that ends a purchase or restore clears this flag; nothing in this
	/// class sets it to true.
	/// </summary>
	public bool purchaseInProcess = false;

	protected void Start() {
		// Only the component returned by instance subscribes and initialises Unibiller; any other
		// copy removes this component so the handlers are not subscribed again.
		if ( BillingManager.instance == this ) {
			OnBoughtClassified += onBought;
			Unibiller.onBillerReady += onBillerReady;
			Unibiller.onPurchaseCancelled += onPurchaseCancelled;
			Unibiller.onPurchaseComplete += onPurchaseComplete;
			Unibiller.onPurchaseFailed += onPurchaseFailed;
			Unibiller.onPurchaseRefunded += onPurchaseRefunded;
			Unibiller.onTransactionsRestored += onTransactionsRestored;
			
			// Before you can issue purchase requests through Unibiller, you must call Unibiller.Initalise()
			Unibiller.Initialise();
		} else {
			Destroy( this );
		}
	}

	private void onBillerReady( UnibillState state ) {
		Debug.Log( string.Format( "Unibiller.Initialise reported {0}", state ) );

		// Non-consumable purchases are read back from Unibiller into the player profile.
		PlayerProfile pp = ProfileManager.instance.playerProfile;
		// A purchase count of zero clears the flag, so these lines overwrite whatever the profile
		// held with Unibiller's record; the profile is not saved here.
		pp.unlimitedHints = ( Unibiller.GetPurchaseCount( BuildParameters.instance.idUnlimitedHints ) > 0 ) ? true : false;
		pp.themeAztecUnlocked = ( Unibiller.GetPurchaseCount( BuildParameters.instance.idAztecThemeUnlock ) > 0 ) ? true : false;
		if ( pp.themeAztecUnlocked ) {
			ThemeSelect.profileLoaded = false;
		}

	}
	
	private void onPurchaseCancelled( PurchasableItem item ) {
		purchaseInProcess = false;
		Debug.Log( string.Format( "Purchase of item {0} cancelled", item.Id ) );
	}

	private void onPurchaseComplete( PurchasableItem item ) {
		purchaseInProcess = false;
		// Raising the event runs onBought, which Start subscribed, before the completion is
		// logged.
		OnBoughtClassified( item.Id );
		Debug.Log( string.Format( "Purchase of item {0} completed", item.Id  ) );
	}

	// A completed purchase is credited here: bought hints go into the stock, unlimited hints and the
	// Aztec theme set their flags, and a bought pack is unlocked in the profile and on the pack screen.
	private void onBought( string id ) {
		PlayerProfile pp = ProfileManager.instance.playerProfile;
		BuildParameters bp = BuildParameters.instance;
		if ( id == bp.idThreeHints ) pp.availableHints += 3;
		else if ( id == bp.idTenHints ) pp.availableHints += 10;
		else if ( id == bp.idHundredHints ) pp.availableHints += 100;
		else if ( id == bp.idUnlimitedHints ) pp.unlimitedHints = true;
		else if ( id == bp.idAztecThemeUnlock ) {
			pp.themeAztecUnlocked = true;
			ThemeSelect.profileLoaded = false;
		} else {
			// Any other id is taken as a pack id: a theme prefix followed by only the pack number,
			// so the Egypt prefix then 3 unlocks Egypt pack 3. Ids without the Egypt prefix are
			// cut at the Aztec prefix length.
			bool egypt = id.StartsWith( bp.idEgyptPackUnlock );
			int pack = int.Parse( id.Substring( ( egypt ? bp.idEgyptPackUnlock : bp.idAztecPackUnlock ).Length ) );
			pp.UnlockPack( pack, egypt ? ThemeSelect.ThemeId.Egypt : ThemeSelect.ThemeId.Aztec );
			// The first PackSelect under the pack panel, inactive ones included, is told about the
			// purchase so the pack screen shows the unlock.
			UISwitchManager.instance.packSelectPanel.GetComponentsInChildren<PackSelect>( true )[0].UnlockPurchasedPack( pack );
		}
		// Saving runs for every id, so bought hints and flags persist straight away.
		ProfileManager.instance.SaveAllPlayerProfiles();
	}

	private void onPurchaseFailed( PurchasableItem item ) {
		purchaseInProcess = false;
		Debug.LogWarning( string.Format( "Purchase of item {0} failed", item.Id  ) );
	}

	private void onPurchaseRefunded( PurchasableItem item ) {
		purchaseInProcess = false;
		Debug.Log( string.Format( "Purchase of item {0} refunded", item.Id  ) );
	}

	private void onTransactionsRestored( bool success ) {
		purchaseInProcess = false;
		Debug.Log( string.Format( "On Transactions Restored: {0}", success ) );
		PlayerProfile pp = ProfileManager.instance.playerProfile;
		// As in onBillerReady, the owned flags are rebuilt from purchase counts. Then packs 2 to 5
		// of each theme are unlocked when their prefix-plus-number id has been bought; pack 1 is
		// not checked.
		pp.unlimitedHints = ( Unibiller.GetPurchaseCount( BuildParameters.instance.idUnlimitedHints ) > 0 ) ? true : false;
		pp.themeAztecUnlocked = ( Unibiller.GetPurchaseCount( BuildParameters.instance.idAztecThemeUnlock ) > 0 ) ? true : false;

		if ( Unibiller.GetPurchaseCount(BuildParameters.instance.idEgyptPackUnlock + "2") > 0 ) pp.UnlockPack( 2, ThemeSelect.ThemeId.Egypt );
		if ( Unibiller.GetPurchaseCount(BuildParameters.instance.idEgyptPackUnlock + "3") > 0 ) pp.UnlockPack( 3, ThemeSelect.ThemeId.Egypt );
		if ( Unibiller.GetPurchaseCount(BuildParameters.instance.idEgyptPackUnlock + "4") > 0 ) pp.UnlockPack( 4, ThemeSelect.ThemeId.Egypt );
		if ( Unibiller.GetPurchaseCount(BuildParameters.instance.idEgyptPackUnlock + "5") > 0 ) pp.UnlockPack( 5, ThemeSelect.ThemeId.Egypt );
		if ( Unibiller.GetPurchaseCount( BuildParameters.instance.idAztecPackUnlock + "2" ) > 0 ) pp.UnlockPack( 2, ThemeSelect.ThemeId.Aztec );
		if ( Unibiller.GetPurchaseCount( BuildParameters.instance.idAztecPackUnlock + "3" ) > 0 ) pp.UnlockPack( 3, ThemeSelect.ThemeId.Aztec );
		if ( Unibiller.GetPurchaseCount( BuildParameters.instance.idAztecPackUnlock + "4" ) > 0 ) pp.UnlockPack( 4, ThemeSelect.ThemeId.Aztec );
		if ( Unibiller.GetPurchaseCount( BuildParameters.instance.idAztecPackUnlock + "5" ) > 0 ) pp.UnlockPack( 5, ThemeSelect.ThemeId.Aztec );
	
		// The options panel is told the restore finished only after the profile is updated; the
		// profile itself is not saved here.
		UISwitchManager.instance.optionsMenuAdvancedPanel.GetComponentInChildren<OptionsMenuAdvanced>().OnRestoreComplete();
	}
}
