/*
 * On click, either opens the full game's store page, or starts the theme unlock purchase and
 * pushes the theme select scene. The theme option's button is enabled only when that item is
 * purchasable.
 */
using UnityEngine;

public class BuyFullGameButton : MonoBehaviour 
{
	public enum BuyOptions
	{
		FullGame,
		AztecTheme,
	};
	
	public BuyOptions buyOptions;
		
	void OnClick()
	{
		switch(buyOptions)
		{
			case BuyOptions.FullGame:
				Application.OpenURL ("market://details?id=com.example.game");
				break;
				
			case BuyOptions.AztecTheme:
				Unibiller.initiatePurchase(BuildParameters.instance.idAztecThemeUnlock, string.Empty);
				UISwitchManager.instance.PushScene(UISwitchManager.Scene.ThemeSelect);
				break;
		}
	}
	
	void OnEnable()
	{
		if(buyOptions == BuyOptions.AztecTheme)
		{						
			// enable / disable button based on whether the iteb is purchasable
			bool enabled = false;
			if (Unibiller.Initialised)
			{
				PurchasableItem pi = Unibiller.GetPurchasableItemById(BuildParameters.instance.idAztecThemeUnlock);
				if(pi != null )
				{					
					// A non-empty localized price means the item can be bought. If billing is not
					// initialised or the item is missing, the button stays disabled.
					if (string.IsNullOrEmpty(pi.localizedPriceString) == false)						
						enabled = true;				
				}						
			}
			GetComponent<UIButton>().isEnabled = enabled;
		}
	}
}
