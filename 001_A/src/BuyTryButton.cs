using UnityEngine;

public class BuyTryButton : MonoBehaviour
{
	public enum Button
	{
		Buy,
		Try
	};
	
	public Button type = Button.Buy;
	
	void Awake()
	{
		string textKey = (type == Button.Buy) ? "Menu_Buy" : "Menu_Try";
		string text = LocalizationSettings.GetText(textKey);
		GetComponentsInChildren<ShadowLabel>()[0].SetText(text);
	
		GetComponent<TweenPosition>().enabled = false;
	}
	
	void OnClick()
	{
		if(type == Button.Buy)
		{
			Debug.Log("Buy Button: Execute transaction");
			
			Unibiller.initiatePurchase(BuildParameters.instance.idAztecThemeUnlock, string.Empty);
		}
		else
		{
			// The only type this can be is Try
			ThemeIcon theme = gameObject.GetComponentsInParent<ThemeIcon>()[0];
			theme.SelectTheme();
		}
	}
	
	void Update()
	{
		// Enable/ disable button depending on whether an item is purchasable
		if(type == Button.Buy)
		{
			// enable / disable button based on whether the iteb is purchasable
			bool enabled = false;
			if (Unibiller.Initialised)
			{
				PurchasableItem pi = Unibiller.GetPurchasableItemById(BuildParameters.instance.idAztecThemeUnlock);
				if(pi != null )
				{					
					if (string.IsNullOrEmpty(pi.localizedPriceString) == false)						
						enabled = true;				
				}						
			}
			GetComponent<UIButton>().isEnabled = enabled;
		}	
	}
}
